using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test starts the game as the start does, from a fresh engine and fresh static fields, and
/// acts through the same typed commands as a player.
/// </summary>
public abstract class GameTest
{
    private readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        PlayingManager.Playing = PlayingManager.levelWon = false;
        PlayingManager.gravityDown = true;
        PlayerController.ballDestroyed = PlayerController.coinCollected = PlayerController.levelWon = false;
        AudioManager.instance = null;
        AudioManager.FixedSoundTrackisPlaying = false;
        Soundtrack.instance = null;
        SettingsManager.AllSoundsMuted = SettingsManager.SoundtrackIsOn = false;
        Console.SetOut(output);
        Program.Start();
    }

    protected string Output => output.ToString();

    protected static string Scene => SceneManager.GetActiveScene().name;

    protected static void Run(params string[] commands)
    {
        Array.ForEach(commands, Program.Command);
    }

    protected static GameObject Find(string name) => GameObject.Find(name);

    protected static string TextOf(string name) => Find(name).GetComponent<UnityEngine.UI.Text>().text;

    protected static int Stars(int buildIndex) => StarUtil.LoadStarsForLevel(buildIndex);
}
