/*
 * Tests the menu, level selection, settings, game end and audio by loading scenes by build index
 * and clicking as a player would. Scene names, PlayerPrefs star counts, button icons and console
 * output are then checked. The base constructor clears the sound statics, and PlayerPrefs set at a
 * test's top seed saved progress.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>The menu, level selection, settings, game end and sound.</summary>
public class MenuTests : GameTest
{
    [Fact]
    public void PlayOpensFirstLevelWithoutStars()
    {
        // Levels 1 and 2 have stars, so Play skips to Level 3, the first without any.
        PlayerPrefs.SetInt("Level 1", 3);
        PlayerPrefs.SetInt("Level 2", 1);
        Run("load 0", "click Play");
        Assert.Equal("Level 3", Scene);
    }

    [Fact]
    public void PlayOpensFirstLevelWhenEveryLevelHasStars()
    {
        // When every level has stars, Play falls back to Level 1.
        Run("click FinishAll", "load 0", "click Play");
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void MenuOpensLevelSelectionAndSettings()
    {
        Run("click LevelSelection");
        Assert.Equal("LevelSelection 1", Scene);
        Run("load 0", "click Settings");
        Assert.Equal("Settings", Scene);
    }

    [Fact]
    public void MenuFinishesAndResetsEveryLevel()
    {
        // FinishAll saves 3 stars for each of levels 1 to 50, and Reset sets each back to 0.
        Run("click FinishAll");
        Assert.All(Enumerable.Range(1, 50), level => Assert.Equal(3, Stars(level)));
        Run("click Reset");
        Assert.All(Enumerable.Range(1, 50), level => Assert.Equal(0, Stars(level)));
    }

    [Fact]
    public void QuitEndsTheProgram()
    {
        // Main reads its commands from standard input. No Scene: text is expected, so the show
        // after Quit must produce nothing.
        Console.SetIn(new StringReader("click Quit\nshow\n"));
        Program.Main();
        Assert.True(Application.quitRequested);
        Assert.DoesNotContain("Scene:", Output);
    }

    [Fact]
    public void LevelSelectionShowsSavedStarsAndOpensLevels()
    {
        PlayerPrefs.SetInt("Level 2", 1);
        PlayerPrefs.SetInt("Level 3", 3);
        // A level's active star children match its saved count. Next reaches the page holding
        // level 26, and Previous returns to page 1.
        Run("load 52");
        GameObject[] stars(string level) => Find(level).transform.Cast<Transform>().Where(t => t.name.StartsWith("Star") && t.gameObject.activeSelf).Select(t => t.gameObject).ToArray();
        Assert.Empty(stars("Level 1"));
        Assert.Equal(new[] { "Star1" }, stars("Level 2").Select(s => s.name));
        Assert.Equal(3, stars("Level 3").Length);
        Run("click Level 3");
        Assert.Equal("Level 3", Scene);
        Run("load 52", "click Next");
        Assert.Equal("LevelSelection 2", Scene);
        Run("click Level 26");
        Assert.Equal("Level 26", Scene);
        Run("load 53", "click Previous");
        Assert.Equal("LevelSelection 1", Scene);
        Run("click Home");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void SettingsShowProgressAndResetOrFinishIt()
    {
        PlayerPrefs.SetInt("Level 1", 3);
        PlayerPrefs.SetInt("Level 50", 2);
        Run("load 51");
        // 3 stars for level 1 plus 2 for level 50 give 5 of 150, that is 50 levels at 3 stars
        // each.
        Assert.Equal("Fortschritt: 5/150", TextOf("Progress"));
        Run("click Reset");
        Assert.Equal("Fortschritt: 0/150", TextOf("Progress"));
        Assert.Equal(0, Stars(1));
        Run("click FinishAll");
        Assert.All(Enumerable.Range(1, 50), level => Assert.Equal(3, Stars(level)));
    }

    /// <summary>
    /// Reads the sprite name on the AllSounds or Soundtrack button image.
    /// </summary>
    private static string Icon(bool allSounds)
    {
        SettingsManager settings = UnityEngine.Object.FindObjectOfType<SettingsManager>();
        return (allSounds ? settings.AllSounds : settings.Soundtrack).GetComponent<Image>().sprite.name;
    }

    [Fact]
    public void SettingsToggleAllSoundsAndSoundtrackBothWays()
    {
        Run("load 51");
        // The AllSounds icon reads AllMuted while the volume is 1 and AllLoud while it is 0. The
        // Soundtrack icon reads Loud while playing and Muted while stopped.
        Assert.Equal("AllMuted", Icon(true));
        Assert.Equal("SoundtrackLoud", Icon(false));
        Run("click AllSounds");
        Assert.Equal(0, AudioListener.volume);
        Assert.Equal("AllLoud", Icon(true));
        Run("click AllSounds");
        Assert.Equal(1, AudioListener.volume);
        Assert.Equal("AllMuted", Icon(true));
        Run("click Soundtrack");
        Assert.False(AudioManager.instance.FixedSoundtrack.isPlaying);
        Assert.Equal("SoundtrackMuted", Icon(false));
        Run("click Soundtrack");
        Assert.True(AudioManager.instance.FixedSoundtrack.isPlaying);
        Assert.Equal("SoundtrackLoud", Icon(false));
    }

    [Fact]
    public void SettingsTakeSoundStateFromEarlierChoices()
    {
        // Choices made before leaving settings must show again when settings reopen.
        Run("load 51", "click Soundtrack", "click AllSounds", "click Home", "click Settings");
        Assert.Equal("SoundtrackMuted", Icon(false));
        Assert.Equal("AllLoud", Icon(true));
    }

    [Fact]
    public void SettingsOpenWebsiteMenuAndLevelSelection()
    {
        Run("load 51", "click Website");
        Assert.Contains("Open http://", Output);
        Run("click LevelMenu");
        Assert.Equal("LevelSelection 1", Scene);
        Run("load 51", "click Home");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void GameEndShowsTotalStars()
    {
        PlayerPrefs.SetInt("Level 1", 3);
        PlayerPrefs.SetInt("Level 10", 1);
        Run("load 54");
        // 3 + 1 saved stars give the 4 in the end text.
        Assert.EndsWith(" 4 von 150 Sternen beendet!", TextOf("Gratulation"));
    }

    [Fact]
    public void GameEndOpensFirstLevelOnLevelEnd()
    {
        Run("load 54", "hit Cube LevelEnd");
        Assert.Equal("Level 1", Scene);
    }

    [Fact]
    public void OneAudioManagerAndSoundtrackLiveAcrossScenes()
    {
        // After a scene change, exactly one AudioManager and one Soundtrack stay active, and the
        // first instance survives. Distinct sources equal to the sound count mean each sound has
        // its own source. An unknown name writes an Error line rather than a Sound line.
        AudioManager first = AudioManager.instance;
        Run("click Settings", "show");
        Assert.Single(Engine.Active(), o => o.GetComponent<AudioManager>() != null);
        Assert.Single(Engine.Active(), o => o.GetComponent<Soundtrack>() != null);
        Assert.Same(first, UnityEngine.Object.FindObjectOfType<AudioManager>());
        Assert.Equal(first.sounds.Length, first.sounds.Select(s => s.source).Distinct().Count());
        Assert.True(AudioManager.FixedSoundTrackisPlaying);
        first.Play("HatPortal");
        first.Play("Unknown");
        Assert.EndsWith("Sound: HatPortal" + Environment.NewLine + "Error: Unable to play sound Unknown" + Environment.NewLine, Output);
    }
}
