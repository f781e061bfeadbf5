/*
 * Drives the GamePlay scene at a chosen level through waits, HUD and Controls handlers, and host
 * commands that move an object or fire a touch against a named trigger. Tests read HUD texts,
 * shown dialogs, PlayerPrefs and printed lines. Race stores the level before loading. The short
 * 0.02 s waits give the scene time to react to moves and touches before the asserts.
 */
using System.Linq;
using SWS;
using UnityEngine;
using Xunit;

public class RaceTests : GameTest
{
    [Fact]
    public void RaceStartsAfterTheCountdown()
    {
        PlayerPrefs.SetInt("Vehicle", 2);
        PlayerPrefs.SetInt("TotalEarning", 300);
        PlayerPrefs.SetInt("Earning", 150);
        // The stored Earning of 150 is added to TotalEarning 300 when the race loads, giving 450.
        // Vehicle 2 hides Truck1 and puts Truck2 on spawnPoint2, and level 2 shows parkingPoint2.
        Race(2);
        Assert.Equal("0", Text("countdowntext"));
        Assert.Equal(450, PlayerPrefs.GetInt("TotalEarning"));
        Assert.Equal(200, Find("HUD").GetComponent<HudCameraScript>().totalTime);
        Assert.False(Find("Truck1").activeSelf);
        Assert.Equal(Position("spawnPoint2"), Position("Truck2"));
        Assert.True(Shown("parkingPoint2"));
        Assert.False(Shown("parkingPoint1"));
        Assert.False(Shown("Help"));

        // The countdown reads GO after 5 s, and the controls show only at 6.4 s in all.
        Run("wait 5");
        Assert.Equal("GO", Text("countdowntext"));
        Assert.False(Shown("Controls"));

        Run("wait 1.4");
        Assert.True(Shown("Controls"));
        Assert.True(Shown("skipBtn"));
        Assert.True(Find("Opponent3").GetComponent<splineMove>().enabled);

        // A restart reloads the race while TotalEarning stays 450, so the earning is not added a
        // second time.
        Run("click HUD RestartFun", "wait 2");
        Assert.Equal(450, PlayerPrefs.GetInt("TotalEarning"));
    }

    [Fact]
    public void ClockCountsDownUnlessPaused()
    {
        Race(1, "wait 1.5");
        Assert.True(Shown("Help"));
        // 1:38 is 98 seconds. A 1 s pause leaves it unchanged, and 50 s after resuming it reads
        // 48, shown as plain seconds.
        Assert.Equal(" 1:38", Text("timeText"));

        Run("click HUD PauseBtnFun", "wait 1");
        Assert.Equal(" 1:38", Text("timeText"));

        Run("click HUD ResumeFun", "wait 50");
        Assert.Equal(" 48 Sec", Text("timeText"));
    }

    [Fact]
    public void HeldButtonsDriveTheDino()
    {
        // With Down then Up held from 6.4 s, the dino covers about 10 units along z in one second
        // and plays run. Holding Left then Right turns it to face +x, and it plays walk.
        Race(1, "wait 6.4", "click Controls OnPointerDown_Down", "click Controls OnPointerDown_Up", "wait 1");
        Assert.Equal(10, Position("Truck1").z, 1);
        Assert.Contains("Truck1 plays run", Engine.Printed);

        Run("click Controls OnPointerUp_Up", "click Controls OnPointerDown_Left", "click Controls OnPointerDown_Right", "wait 1");
        Assert.Equal(1, Find("Truck1").transform.forward.x, 2);
        Assert.Contains("Truck1 plays walk", Engine.Printed);
    }

    [Fact]
    public void AttackKnocksOutTheOpponentInRange()
    {
        // Moving Opponent2 to z 2 brings it within range, so the attack button shows.
        Race(1, "wait 6.4", "move Opponent2 0 0 2", "wait 0.02");
        Assert.True(Shown("AttackButton"));

        Run("click Controls OnPoointerDown_Attack", "wait 0.02");
        Assert.Contains("Opponent2 plays death", Engine.Printed);
        // The knocked-out opponent stops following its path but stays visible until about 1.5 s
        // later, while Opponent1 is untouched.
        Assert.False(Find("Opponent2").GetComponent<splineMove>().enabled);
        Assert.True(Shown("Opponent2"));
        Run("wait 1.5");
        Assert.False(Shown("Opponent2"));
        Assert.True(Shown("Opponent1"));
        Run("move Truck1 0 0 99", "wait 0.02");
        Assert.Equal("1", Text("posText"));
    }

    // The place is the rank of the distance to the last checkpoint, whichever opponents are ahead.
    [Theory]
    [InlineData(10, 3, 1)]
    [InlineData(4, 3, 2)]
    [InlineData(0, 3, 3)]
    [InlineData(-10, 3, 4)]
    [InlineData(10, 50, 2)]
    public void PlaceFromDistances(int z, int opponent2Z, int place)
    {
        Race(1, "wait 0.02", "move Truck1 0 0 " + z, "move Opponent2 4 0 " + opponent2Z, "wait 0.02");
        // At z 10 the dino is first against Opponent2 at z 3, but Opponent2 at z 50 pushes it to
        // second.
        Assert.Equal(place.ToString(), Text("posText"));
        Assert.Equal(place, PlayerPrefs.GetInt("PlayerPosition"));
        // Exactly one place image is active, numbered from zero, so place 3 shows Orderimages2.
        Assert.Equal(new[] { "Orderimages" + (place - 1) }, Engine.Objects.Where(o => o.name.StartsWith("Orderimages") && o.activeSelf).Select(o => o.name));
    }

    [Fact]
    public void FinishingFirstCompletesTheLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 3);
        Race(3, "wait 1", "move Truck1 0 0 10", "wait 0.02", "touch Truck1 EndPoint", "wait 0.1");
        Assert.True(Shown("levelcompletedialog"));
        Assert.True(Shown("nextbuttongameover"));
        Assert.True(Shown("rateusdialog"));
        Assert.Equal("1", Text("PositionTextgameover"));
        // About 1.04 s have passed, so 198 whole seconds remain. That is above the 100-second tier
        // and earns 150, and UnlockedLevel moves from 3 to 4.
        Assert.Equal(" 198 Sec", Text("timeTxtgameover"));
        Assert.Equal(" $ 150", Text("earningTxtgameover"));
        Assert.Equal(150, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(4, PlayerPrefs.GetInt("UnlockedLevel"));

        // Another 200 s neither brings the time-up dialog nor changes the earning.
        Run("wait 200");
        Assert.False(Shown("leveltimeupdialog"));
        Assert.Equal(150, PlayerPrefs.GetInt("Earning"));
    }

    // The earning tier at the boundaries of the time left: half gives 120, three tenths 90.
    [Theory]
    [InlineData(100, 120)]
    [InlineData(60, 90)]
    public void EarningTiers(float timeLeft, int earning)
    {
        Race(3);
        // Freezing time keeps the clock at the set value, so the tier is taken at exactly 100 or
        // 60 seconds left.
        Time.timeScale = 0;
        Find("HUD").GetComponent<HudCameraScript>().mytime = timeLeft;
        Run("wait 0.02", "touch Truck1 EndPoint", "wait 0.02");
        Assert.Equal(earning, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(" $ " + earning, Text("earningTxtgameover"));
    }

    // Level 15 has no skip, no Next and no following level; every third level asks for a rating.
    [Theory]
    [InlineData(14)]
    [InlineData(15)]
    public void LastLevel(int level)
    {
        Race(level, "wait 6.4");
        Assert.Equal(level < 15, Shown("skipBtn"));

        Run("touch Truck1 EndPoint", "wait 0.02");
        Assert.Equal(level < 15, Shown("nextbuttongameover"));
        // 14 % 3 is 2 and 15 % 3 is 0, so only level 15 asks for a rating here. Next from 15 keeps
        // Level at 15.
        Assert.Equal(level % 3 == 0, Shown("rateusdialog"));

        Run("click HUD gameoverskipnextbutton");
        Assert.Equal(level < 15 ? level + 1 : 15, PlayerPrefs.GetInt("Level"));
    }

    [Fact]
    public void OpponentFirstFailsTheLevel()
    {
        // The opponent's touch comes first, so the dino's own touch ends in the failed dialog,
        // which reports place 3.
        Race(1, "wait 0.02", "touch Opponent1 EndPoint", "touch Truck1 EndPoint", "wait 0.02");
        Assert.True(Shown("levelfaileddialog"));
        Assert.False(Shown("levelcompletedialog"));
        Assert.Equal("3", Text("gameoverfailedpos"));
    }

    [Fact]
    public void TimeUpShowsThePlace()
    {
        // Level 1's clock has run out by 101 s. The time-up line is logged exactly once, and
        // Earning and Time are stored as 0.
        Race(1, "wait 101");
        Assert.True(Shown("leveltimeupdialog"));
        Assert.Equal(" 3", Text("gameovertimeuppos"));
        Assert.Single(Engine.Printed, "analytics: screen TimeUp = 1");
        Assert.Equal(0, PlayerPrefs.GetInt("Earning"));
        Assert.Equal(0, PlayerPrefs.GetInt("Time"));
    }

    [Fact]
    public void PauseResumeRestartAndMenu()
    {
        Race(1, "wait 1", "click HUD PauseBtnFun");
        Assert.True(Shown("pauseMenu"));
        Assert.Equal(0, Time.timeScale);

        Run("click HUD ResumeFun");
        Assert.False(Shown("pauseMenu"));
        Assert.Equal(1, Time.timeScale);

        Run("click HUD RestartFun", "wait 2");
        Assert.Contains("ad: interstitial shown", Engine.Printed);
        // The first load and the restart each print a scene line, hence two.
        Assert.Equal(2, Engine.Printed.Count(line => line == "scene GamePlay"));

        Run("click HUD MainMenuFun", "wait 0.02");
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void SkipLevel()
    {
        PlayerPrefs.SetInt("UnlockedLevel", 2);
        Race(2, "wait 6.4", "click HUD skipLevelButtonClick");
        Assert.True(Shown("SkipLevelDialog"));
        // The skip dialog freezes time and No restores it. Yes unlocks level 3 after the video,
        // and Next loads it with its parking point.
        Assert.Equal(0, Time.timeScale);

        Run("click HUD skipLevelNoButton");
        Assert.False(Shown("SkipLevelDialog"));
        Assert.Equal(1, Time.timeScale);

        Run("click HUD skipLevelButtonClick", "click HUD skipLevelyesButton");
        Assert.Equal("You Have Skipped Level No 2", Text("skiptextgameover"));
        Assert.Equal(3, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Contains("ad: video shown", Engine.Printed);

        Run("click HUD gameoverskipnextbutton", "wait 2");
        Assert.Equal(3, PlayerPrefs.GetInt("Level"));
        Assert.True(Shown("parkingPoint3"));
    }

    [Fact]
    public void RateUsDialogs()
    {
        Race(3, "wait 0.02", "touch Truck1 EndPoint", "wait 0.02", "click HUD rateusdialogyesbuttonfn");
        Assert.True(Shown("rateusdialognew"));
        Assert.False(Shown("rateusdialog"));

        Run("click HUD ratedialoglaterbuttonfn");
        Assert.False(Shown("rateusdialognew"));
        Run("wait 0.02", "click HUD rateusdialognonewbuttonfn");
        Assert.False(Shown("rateusdialog"));

        // Rating now opens the store page, stores RateUs as 1 and closes the new dialog.
        Run("click HUD rateusdialogyesbuttonfn", "click HUD rateusdialognowbuttonfn");
        Assert.Contains("open https://play.google.com/store/apps/details?id=com.example.dinoracing", Engine.Printed);
        Assert.Equal(1, PlayerPrefs.GetInt("RateUs"));
        Assert.False(Shown("rateusdialognew"));
    }

    [Fact]
    public void WrongWayAfterACheckpoint()
    {
        Race(1, "wait 0.02", "move Truck1 0 0 110", "wait 0.02");
        // At z 110 no wrong-way sign shows until the Checkpoint touch. Moving back to z 50 hides
        // it again.
        Assert.False(Shown("wrongwayimg"));

        Run("touch Truck1 Checkpoint", "wait 0.02");
        Assert.True(Shown("wrongwayimg"));

        Run("move Truck1 0 0 50", "wait 0.02");
        Assert.False(Shown("wrongwayimg"));
    }
}
