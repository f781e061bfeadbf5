/*
 * Drives the main menu and level selection scenes through clicks, key presses and waits. Each test
 * then checks which objects are shown, what PlayerPrefs hold, the listener volume and the lines
 * the engine printed. PlayerPrefs start cleared, so values such as Sound or UnlockedLevel are set
 * before Play loads the scene that reads them.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void MainMenuOpensWithTheStoredSoundAndTheIntro()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Play("MainMenu", "wait 0.4");
        Assert.DoesNotContain("MainMenuButtons4 plays Logo", Engine.Printed);

        // At 0.4 s the logo has not started. After 3.1 s more, 3.5 s in all, the logo and sound
        // animations have played.
        Run("wait 3.1");
        Assert.Contains("MainMenuButtons4 plays Logo", Engine.Printed);
        Assert.Contains("MainMenuButtons3 plays soundon", Engine.Printed);
        Assert.True(Find("MainMenuButtons4").GetComponent<Animator>().enabled);
        Assert.True(Shown("soundOffButton"));
        Assert.False(Shown("soundOnButton"));
        // A stored Sound of 1 mutes the listener and shows the soundOff button.
        Assert.Equal(0, AudioListener.volume);
        Assert.Contains("analytics: screen MainMenu", Engine.Printed);
        Assert.Contains("ad: interstitial loaded", Engine.Printed);
    }

    [Fact]
    public void SoundToggleIsStoredAndHonoured()
    {
        // TurnSoundOff stores 0 and sets full volume, and TurnSoundon stores 1 and mutes. A fresh
        // load then reads the stored 1 back into the buttons.
        Play("MainMenu", "click mainMenuScript TurnSoundOff");
        Assert.Equal(0, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(1, AudioListener.volume);
        Assert.Contains("sound click", Engine.Printed);

        Run("click mainMenuScript TurnSoundon");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.Equal(0, AudioListener.volume);

        Play("MainMenu");
        Assert.True(Shown("soundOffButton"));
        Assert.False(Shown("soundOnButton"));
    }

    [Fact]
    public void EscapeShowsTheExitDialog()
    {
        Play("MainMenu", "key Escape");
        Assert.True(Shown("exitDialog"));
        Assert.True(Shown("exit_dialoude"));

        Run("click mainMenuScript ExitDialogNoButton");
        Assert.False(Shown("exitDialog"));
        Run("click mainMenuScript ExitDialogYesButton");
        // Quitting is checked through its printed line.
        Assert.Contains("quit", Engine.Printed);
    }

    [Fact]
    public void LinksOpenTheirAddresses()
    {
        Play("MainMenu", "click mainMenuScript RateUsButton", "click mainMenuScript MoreAppsButton",
            "click mainMenuScript FeedbackButton", "click mainMenuScript faceBookButton", "click Level_Manager More_Games");

        // Each click prints one open line, in click order; the last comes from the Level_Manager
        // object.
        Assert.Equal(new[]
        {
            "open https://play.google.com/store/apps/details?id=com.example.dinoracing",
            "open https://play.google.com/store/apps/developer?id=JalbeRex",
            "open market://details?id=com.example.dinoracing",
            "open https://www.facebook.com/exampledinogames",
            "open https://play.google.com/store/apps/developer?id=Example+Games",
        }, Engine.Printed.Where(line => line.StartsWith("open ")));
    }

    [Fact]
    public void PlayShowsTheVehicleSelectionAfterFourSeconds()
    {
        // The vehicle selection appears between 3.9 s and 4.1 s after Play. Until then only the
        // loading screen is up.
        Play("MainMenu", "click mainMenuScript PlayButton", "wait 3.9");
        Assert.True(Shown("Loading"));
        Assert.False(Find("vehicleSelectionPanel").activeSelf);

        Run("wait 0.2");
        Assert.Contains("ad: interstitial shown", Engine.Printed);
        Assert.True(Find("vehicleSelectionPanel").activeSelf);
        Assert.True(Find("freecash").activeSelf);
        Assert.False(Find("mainMenuPanel").activeSelf);
        Assert.False(Find("Loading").activeSelf);
    }

    [Fact]
    public void MultiresScalesTheSpriteToTheScreen()
    {
        Play("MainMenu");
        // 480 / 800 × 1280 / 720 ≈ 1.0667. The sprite's x scale equals it, and its x position is
        // twice it, about 2.1333, both to four places.
        float factor = 480f / 800 * 1280 / 720;
        Assert.Equal(factor, Find("Background").transform.localScale.x, 4);
        Assert.Equal(2 * factor, Position("Background").x, 4);
    }

    [Fact]
    public void LevelSelectionOpensWithLevelOneUnlocked()
    {
        // A stored Level of 5 is reset to 1 on load. With no stored unlock, only the first button
        // keeps full red.
        PlayerPrefs.SetInt("Level", 5);
        Play("Level Selection");

        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(1, PlayerPrefs.GetInt("Level"));
        Assert.Equal(1f, Find("Level1").GetComponent<Image>().color.r);
        Assert.NotEqual(1f, Find("Level2").GetComponent<Image>().color.r);
    }

    // One- and two-digit button names; an unlocked level loads GamePlay, a locked one shows the lock.
    [Theory]
    [InlineData("Level3", 3, 3)]
    [InlineData("Level12", 12, 15)]
    [InlineData("Level12", 12, 11)]
    public void PickALevel(string button, int level, int unlocked)
    {
        PlayerPrefs.SetInt("UnlockedLevel", unlocked);
        // Level12 checks that a two-digit name parses to 12. The level is stored even when it is
        // locked, and the lock dialog shows when it exceeds UnlockedLevel.
        Play("Level Selection", "click " + button + " GetName");
        Assert.Equal(level, PlayerPrefs.GetInt("Level"));
        Assert.Equal(level > unlocked, Shown("lockDialog"));

        // OkButtonClick loads GamePlay for an unlocked level and leaves a locked one on the
        // selection scene, with the lock dialog closed either way.
        Run("click Main Camera OkButtonClick", "wait 0.02");
        Assert.Equal(level > unlocked ? "Level Selection" : "GamePlay", Application.loadedLevelName);
        Assert.DoesNotContain(Engine.Objects, o => o.name == "lockDialog" && o.activeSelf);
    }

    [Fact]
    public void BackReturnsToTheVehicleSelection()
    {
        Play("Level Selection", "click Main Camera BackButton");
        Assert.True(Shown("loading"));

        Run("wait 1");
        Assert.True(Shown("vehicleSelectionPanel"));
        Assert.True(Shown("freecash"));
        Assert.False(Shown("levelSelectionPanel"));
        Assert.False(Shown("loading"));
    }

    [Fact]
    public void AnAdUnlocksOneMoreLevel()
    {
        Play("Level Selection", "click Main Camera unlocklevelbutton");
        // Watching the video raises the unlock from the default 1 to 2 and tints Level2 white.
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Contains("ad: video shown", Engine.Printed);
        Assert.Contains("Level2 tinted RGBA(1.00, 1.00, 1.00, 1.00)", Engine.Printed);
    }
}
