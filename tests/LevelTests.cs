/*
 * Tests one level through the typed commands, starting from the base constructor's fresh start
 * plus the command that loads build index 7. Results are read back from scene objects, PlayerPrefs
 * and the Sound lines in the captured console. Each test body therefore begins in edit mode, with
 * the ball inactive at its start point.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>A level: edit mode, the run, contacts, winning and the pieces.</summary>
public class LevelTests : GameTest
{
    public LevelTests()
    {
        Run("load 7");
    }

    /// <summary>
    /// Read through a Portal's Ball field, so the tests can reach the ball while it is inactive in
    /// edit mode as well as during the run.
    /// </summary>
    private static GameObject Ball => Object.FindObjectOfType<Portal>().Ball;

    /// <summary>
    /// Compares x and y to three decimal places and ignores z, so small float drift does not fail a
    /// check.
    /// </summary>
    private static void AssertAt(float x, float y, GameObject o)
    {
        Assert.Equal(x, o.transform.position.x, 3);
        Assert.Equal(y, o.transform.position.y, 3);
    }

    [Fact]
    public void LevelLoadsInEditMode()
    {
        Assert.Equal("7", TextOf("LevelNumberText"));
        Assert.False(Ball.activeSelf);
        AssertAt(0, 4, Ball);
        Assert.NotNull(Find("StartPortal"));
        Assert.All(new[] { "Replay", "Continue", "Home", "Star1", "Star2", "Star3" }, name => Assert.Null(Find(name)));
        Assert.True(Find("Plank").GetComponent<Collider2D>().isTrigger);
        Assert.NotNull(Find("Handle"));
        Assert.Equal(-9.81f, Physics2D.gravity.y);
    }

    [Fact]
    public void PlayStartsTheRun()
    {
        Run("key space", "wait 0.1");
        Assert.True(Ball.activeSelf);
        Assert.Equal(1, Ball.GetComponent<Rigidbody2D>().gravityScale);
        Assert.Null(Find("StartPortal"));
        Assert.False(Find("Plank").GetComponent<Collider2D>().isTrigger);
        Assert.Null(Find("Handle"));
        Assert.Contains("Sound: LevelStart", Output);
    }

    [Fact]
    public void PiecesCannotBeTakenOrMovedWhilePlaying()
    {
        // The Play button starts the run here. The drag from the inventory must create no clone,
        // and pressing at the origin and moving to (3,3) must leave the plank in place.
        Run("click Play", "drag 1 5 5", "mouse 0 0", "press", "mouse 3 3", "release");
        Assert.Null(Find("Plank(Clone)"));
        AssertAt(0, 0, Find("Plank"));
    }

    [Fact]
    public void GravitySwitchesWithKeyAndButtons()
    {
        Run("key a");
        Assert.Equal(9.81f, Physics2D.gravity.y);
        Run("key a");
        Assert.Equal(-9.81f, Physics2D.gravity.y);
        Run("click GravityUp");
        Assert.Equal(9.81f, Physics2D.gravity.y);
        Run("click GravityDown");
        Assert.Equal(-9.81f, Physics2D.gravity.y);
        Assert.Contains("Sound: GravityUp", Output);
        Assert.Contains("Sound: GravityDown", Output);
    }

    [Fact]
    public void BallPicksUpCoinsAndSoundsOnPlanks()
    {
        Run("key space", "hit Ball Coin", "hit Ball Crystal", "hit Ball Plank", "hit Ball Plank", "hit Ball Platform", "hit Ball BouncingPlank");
        Assert.Null(Find("Coin"));
        Assert.Null(Find("Crystal"));
        Assert.True(PlayerController.coinCollected);
        // Collects every sound name in output order. EndsWith allows earlier lines. No entry sits
        // between the second PlankHit and BouncyPlankHit, so hitting the platform must add no
        // sound.
        string sounds = string.Join(",", System.Text.RegularExpressions.Regex.Matches(Output, "Sound: (\\w+)").Select(m => m.Groups[1].Value));
        Assert.EndsWith("LevelStart,CoinCollected,Crystal,PlankHit,PlankHit,BouncyPlankHit", sounds);
    }

    [Fact]
    public void KillerSendsTheLevelBackToEditMode()
    {
        // The ball is moved to (4,-2) before the killer hit, so the later (0,4) check shows it is
        // put back at the start. It stays active until the 0.1 s wait passes.
        Run("drag 1 5 6", "key space", "key space", "hit Ball Coin");
        Ball.transform.position = new Vector3(4, -2, 0);
        Run("hit Ball Killer");
        Assert.True(Ball.activeSelf);
        Run("wait 0.1");
        Assert.False(Ball.activeSelf);
        AssertAt(0, 4, Ball);
        Assert.NotNull(Find("StartPortal"));
        // After the reset, the collected coin is back at (2,2), the dragged clone is a trigger
        // again, and two Handle-tagged objects exist.
        AssertAt(2, 2, Find("Coin"));
        Assert.True(Find("Plank(Clone)").GetComponent<Collider2D>().isTrigger);
        Assert.Equal(2, GameObject.FindGameObjectsWithTag("Handle").Length);
        Assert.Contains("Sound: KillerHit", Output);
    }

    [Fact]
    public void ReachingTheGoalShowsAndSavesStars()
    {
        // With the coin on the first try, 3 stars are saved at once. The star images then appear
        // one per second, and the buttons only with the third.
        Run("key space", "hit Ball Coin", "hit Ball GoalPortal");
        Assert.NotNull(Find("Star1"));
        Assert.Null(Find("Star2"));
        Assert.Equal(3, PlayerPrefs.GetInt("Level 7"));
        Run("wait 1");
        Assert.NotNull(Find("Star2"));
        Assert.Null(Find("Star3"));
        Run("wait 1");
        Assert.NotNull(Find("Star3"));
        Assert.All(new[] { "Replay", "Continue", "Home" }, name => Assert.NotNull(Find(name)));
        Assert.False(Ball.activeSelf);
    }

    [Fact]
    public void StarsCountFirstTryAndCoin()
    {
        // First try without the coin saves 2. After Replay, the coin is taken but the ball leaves
        // bounds, so the next win is expected to save 1 in place of 2.
        Run("key space", "hit Ball GoalPortal");
        Assert.Equal(2, Stars(7));
        Run("click Replay", "key space", "hit Ball Coin", "hit Ball OutOfBounds", "key space", "hit Ball GoalPortal");
        Assert.Equal(1, Stars(7));
    }

    [Fact]
    public void WinButtonsReplayContinueAndGoHome()
    {
        Run("key space", "hit Ball GoalPortal", "click Replay");
        Assert.Equal("Level 7", Scene);
        Assert.Null(Find("Star1"));
        Run("key space", "hit Ball GoalPortal", "click Continue");
        Assert.Equal("Level 8", Scene);
        Run("key space", "hit Ball GoalPortal", "click Home");
        Assert.Equal("LevelSelection 1", Scene);
    }

    [Fact]
    public void InventoryHandsOutPiecesUnderThePointer()
    {
        // Each slot's count text is child 0's child 1. Slot 1 holds 2 planks, so one drag places
        // Plank(Clone) at (5,6) and leaves 1.
        Assert.Equal(new[] { "2", "1" }, Find("Inventory").transform.Cast<Transform>().Select(slot => slot.GetChild(0).GetChild(1).GetComponent<Text>().text));
        Run("drag 1 5 6");
        AssertAt(5, 6, Find("Plank(Clone)"));
        Assert.Equal("1", TextOf("Count"));
    }

    [Fact]
    public void InventorySlotRunsOut()
    {
        // Slot 2 holds one long plank. The first drag takes it, so the second finds the slot
        // empty: the image is disabled, the text blank, and only one LongPlank(Clone) exists.
        Run("drag 2 5 6", "drag 2 -5 -6");
        Transform slot = Find("Inventory").transform.GetChild(1).GetChild(0);
        Assert.False(slot.GetChild(0).GetComponent<Image>().enabled);
        Assert.Equal("", slot.GetChild(1).GetComponent<Text>().text);
        Assert.Single(GameObject.FindGameObjectsWithTag("MovableObject"), o => o.name == "LongPlank(Clone)");
    }

    [Fact]
    public void PieceFollowsTheMouseWhilePressed()
    {
        // Pressing at (0,-1) grabs the plank at the origin. It follows the mouse to (3,2) and
        // ignores the move to (6,6) after release.
        Run("mouse 0 -1", "press", "mouse 3 2", "release", "mouse 6 6");
        AssertAt(3, 2, Find("Plank"));
    }

    [Fact]
    public void HandleTurnsItsPieceTowardsTheMouse()
    {
        // The handle starts at (0,1.5), 90 degrees from the plank's centre. Dragging it to (2,0)
        // turns the piece by -90, read as 270 after the +360 % 360 wrap, and the handle keeps its
        // 1.5 distance.
        Run("mouse 0 1.5", "press", "mouse 2 0", "release", "mouse -5 0");
        Assert.Equal(270, (Find("Plank").transform.rotation.eulerAngles.z + 360) % 360, 3);
        AssertAt(1.5f, 0, Find("Handle"));
    }

    [Fact]
    public void PortalSendsBallBelowItsExit()
    {
        Run("key space", "hit Ball PortalIn");
        AssertAt(4, 2, Ball);
        Assert.Contains("Sound: HatPortal", Output);
    }

    [Fact]
    public void WindmillTurnsAtItsSpeed()
    {
        // One second of waiting should turn the windmill 90 degrees, checked to two decimal
        // places.
        float start = Find("Windmill").transform.rotation.eulerAngles.z;
        Run("wait 1");
        Assert.Equal(90, Find("Windmill").transform.rotation.eulerAngles.z - start, 2);
    }

    [Fact]
    public void LeftClickPlaysParticles()
    {
        Run("press");
        Assert.True(Find("Sparkles").GetComponent<ParticleSystem>().isPlaying);
    }
}
