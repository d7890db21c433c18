using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.IO;

public class SettingsManager : MonoBehaviour
{
    public Sprite AllMuted;
    public Sprite AllLoud;
    public Sprite SoundtrackMuted;
    public Sprite SoundtrackLoud;

    public static bool AllSoundsMuted;
    public static bool SoundtrackIsOn;

    //number of stars (0-150)
    private int starsTotal;
    public Text starsProgress;
    public GameObject Soundtrack;
    public GameObject AllSounds;
    public GameObject Reset;

    void Awake()
    {
        //at the beginning the Soundtrack should only be playing, when the audiomanager plays it
        if (AudioManager.FixedSoundTrackisPlaying)
        {
            // SoundtrackIsOn is static, so it is taken from the AudioManager again on every scene
            // load.
            SoundtrackIsOn = true;
            return;
        }
        if (!AudioManager.FixedSoundTrackisPlaying)
        {
            SoundtrackIsOn = false;
            return;
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        countAndDisplayStars();
        //changes the Soundtrack button
        if (!SoundtrackIsOn) { Soundtrack.GetComponent<Image>().sprite = SoundtrackMuted; }
        else if (SoundtrackIsOn) { Soundtrack.GetComponent<Image>().sprite = SoundtrackLoud; }

        //changes the AllSounds button
        if (AudioListener.volume == 1) { AllSounds.GetComponent<Image>().sprite = AllMuted; }
        else if (AudioListener.volume == 0) { AllSounds.GetComponent<Image>().sprite = AllLoud; }
    }

    /// <summary>
    /// Appends the count and "/150" to the existing text; only call it once after the text has been
    /// reset.
    /// </summary>
    public void countAndDisplayStars()
    {
        //reset the starsTotal
        starsTotal = 0;
        //count the number of stars from the ScoreFiles
        for (int i = 1; i < 51; i++)
        {
            // Levels are build indices 1 to 50; 50 levels at 3 stars each make the 150 maximum.
            starsTotal += StarUtil.LoadStarsForLevel(i);
        }

        //Display the actual number of stars
        starsProgress.text += starsTotal;
        starsProgress.text += "/150";
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OpenWebsite()
    {
        Application.OpenURL("http://www.gamestudio.example/aktuelle-version/");
    }

    /// <summary>
    /// Only a volume of exactly 0 or 1 is toggled; any other value just plays the click.
    /// </summary>
    public void MuteSoundsClicked() //mute / start all sounds
    {
        //activate buttonClicked sound
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        //start sounds (set audiolistener volume to 1)
        if (AudioListener.volume == 0)
        {
            AudioListener.volume = 1;
            // The icon shows what the next click does, so the mute icon appears while sound is on.
            AllSounds.GetComponent<Image>().sprite = AllMuted;
            // Without this return the next check would see volume 1 and mute again at once.
            return;
        }
        //mute all sounds (set audiolistener volume to 0)
        if (AudioListener.volume == 1)
        {
            AudioListener.volume = 0;
            AllSounds.GetComponent<Image>().sprite = AllLoud;
            return;
        }
    }
    public void SoundtrackClicked() //mute / start Soundtrack
    {
        //activate buttonClicked sound
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        //mute Soundtrack if it is not muted
        if (SoundtrackIsOn) //when true -> change to false
        {
            SoundtrackIsOn = false;
            FindObjectOfType<AudioManager>().StopSoundtrack();
            Soundtrack.GetComponent<Image>().sprite = SoundtrackMuted;
        }
        //start Soundtrack because is it muted
        else if (SoundtrackIsOn == false) //when false -> change to true
        {
            SoundtrackIsOn = true;
            FindObjectOfType<AudioManager>().PlaySoundtrack();
            Soundtrack.GetComponent<Image>().sprite = SoundtrackLoud;
        }
    }
    public void ResetGame()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        //Not really resets the game, but all levelsstars are set to 0 because starsTotal counts all stars, which are still saved
        for (int i = 1; i < 51; i++)
        {
            // Stars are saved under the scene's file name, taken from its build path.
            StarUtil.SaveStarsForLevel(Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i)), 0);
        }
        // countAndDisplayStars appends to this text, so it must be reset first or the old count
        // stays in front of the new one.
        starsProgress.text = "Fortschritt: ";
        countAndDisplayStars();
    }

    //Clicked Home -> back to startscreen
    public void HomeClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(0);
    }

    public void LevelMenuClicked()
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");
        SceneManager.LoadScene(52);
    }

    //Cheat code to open all levels
    public void FinishedEveryLevelClicked(int n)
    {
        FindObjectOfType<AudioManager>().Play("ButtonClicked");

        for (int i = 1; i < 51; i++)
        {
            StarUtil.SaveStarsForLevel(Path.GetFileNameWithoutExtension(SceneUtility.GetScenePathByBuildIndex(i)), 3);
        }
    }

}
