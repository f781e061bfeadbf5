/*
 * Drives scripted sessions through the GameTest helpers and checks scoring, the game-over panel,
 * the level manager buttons, the enemy car's waypoint path, checkpoint counting and the ground
 * mesh. Each test starts a scene with Play, then feeds wait, touch, click and move commands
 * through Run. It reads results back from shown objects, texts, positions, PlayerPrefs and the
 * lines in Engine.Printed. Where a test seeds PlayerPrefs, it does so before Play.
 */
using UnityEngine;
using Xunit;

public class SmashTests : GameTest
{
    [Fact]
    public void SmashingScoresUpToTheMission()
    {
        // The canvas is still hidden at 1.4 seconds and shown 0.1 seconds later, which pins when
        // it appears.
        Play("Level1", "wait 1.4");
        Assert.False(Shown("canvas"));
        Run("wait 0.1");
        Assert.True(Shown("canvas"));

        // The same car is touched twice, yet the score is 10 and exactly one blast sound is
        // printed, so the repeat adds nothing.
        Run("touch Horse Car1", "touch Horse Car1", "wait 0.02");
        Assert.Equal("10", Text("score_text"));
        Assert.Equal(10, PlayerPrefs.GetInt("earn"));
        Assert.Single(Engine.Printed, "sound blast");
        Assert.Equal("Free", Find("Car1").tag);
        Assert.False(Find("Car1").GetComponent<Rigidbody>().isKinematic);

        // Two wood pieces and a second car bring the earned total to 30 and set cond to 2, which
        // GameOverPanel treats as level cleared.
        Run("touch Horse Wood1", "touch Horse Wood2", "touch Horse Car2", "wait 0.02");
        Assert.Contains("sound wood", Engine.Printed);
        Assert.Equal(2, PlayerPrefs.GetInt("cond"));
        Assert.True(Shown("gameOverPanel"));
        Assert.Equal("30", Text("earn"));
        Assert.False(Shown("Controls"));

        // By the end Car1 is gone from the scene, and touching the wall sets cond to 1, the
        // times-up value.
        Run("wait 7", "touch Horse Wall", "touch Horse fankari");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Car1");
        Assert.Contains("sound wall", Engine.Printed);
        Assert.Equal(1, PlayerPrefs.GetInt("cond"));
    }

    // Cleared or times up by cond; the highest level cleared unlocks the next, up to 15; no Next on
    // level 15, nor once after Level20.
    [Theory]
    [InlineData("Level3", 3, 2, 4, true)]
    [InlineData("Level3", 3, 1, 3, true)]
    [InlineData("Level15", 15, 2, 15, false)]
    [InlineData("Level20", 14, 2, 15, false)]
    public void GameOverPanel(string scene, int level, int cond, int unlocked, bool next)
    {
        // Level and UnlockedLevel start equal. With cond 2, Level3 unlocks 4 and Level14 unlocks
        // 15, while Level15 stays at 15. With cond 1, the unlock stays at 3.
        PlayerPrefs.SetInt("Level", level);
        PlayerPrefs.SetInt("UnlockedLevel", level);
        PlayerPrefs.SetInt("cond", cond);
        Play(scene, "wait 1.5");
        // The panel is switched on directly rather than reached through play, so only its
        // activation behaviour is tested.
        Find("gameOverPanel").SetActive(true);
        Run("wait 0.02");

        Assert.Equal(cond == 2, Shown("levelCleared"));
        Assert.Equal(cond == 1, Shown("timesup"));
        Assert.Equal(unlocked, PlayerPrefs.GetInt("UnlockedLevel"));
        Assert.Equal(next, Find("nextButton").activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("next"));
        Assert.Equal("0 Sec", Text("time"));
    }

    [Fact]
    public void LevelManagerButtons()
    {
        PlayerPrefs.SetInt("Level", 3);
        // Pause sets timeScale to 0, and Resume must restore it to 1 before Next is clicked.
        Play("Level3", "wait 1.5", "click Level_Manager Pause");
        Assert.True(Shown("pause_panel"));
        Assert.Equal(0, Time.timeScale);

        Run("click Level_Manager Resume", "click Level_Manager Next", "wait 0.02");
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Level4", Application.loadedLevelName);
        Assert.Equal(4, PlayerPrefs.GetInt("Level"));

        Run("click Level_Manager Restart", "wait 0.02", "click Level_Manager Restart_GameOver", "wait 0.02");
        // Three loads of Level4 are expected, one from Next and one from each restart button.
        Assert.Equal(3, Engine.Printed.FindAll(line => line == "scene Level4").Count);

        Run("click Level_Manager More_Games", "click Level_Manager Play", "wait 0.02");
        Assert.Contains("open https://play.google.com/store/apps/developer?id=Example+Games", Engine.Printed);
        Assert.Equal("Level Selection", Application.loadedLevelName);

        // Leaving Level20 for the menu sets next to 1, while the game-over panel leaves it at 0.
        Play("Level20", "click Level_Manager Menu", "wait 0.02");
        Assert.Equal(1, PlayerPrefs.GetInt("next"));
        Assert.Equal("MainMenu", Application.loadedLevelName);
    }

    [Fact]
    public void EnemyCarFollowsItsWaypoints()
    {
        Play("Level1", "wait 1");
        // The positions are compared as strings, so ToString's rounding absorbs small float drift.
        Assert.Equal(new Vector3(-10, 0, 5).ToString(), Position("EnemyCar").ToString());

        Run("touch EnemyCar waypoint1", "wait 1");
        Assert.True(Position("EnemyCar").x > -10);
        Assert.NotEqual(Quaternion.identity, Find("wheel0").transform.rotation);

        // stop_s holds the car in place for a full second, and move_m sets it moving again.
        Run("click EnemyCar stop_s");
        Vector3 stopped = Position("EnemyCar");
        Run("wait 1");
        Assert.Equal(stopped, Position("EnemyCar"));

        Run("click EnemyCar move_m", "wait 1");
        Assert.NotEqual(stopped, Position("EnemyCar"));

        // After the third waypoint the car no longer moves.
        Run("touch EnemyCar waypoint2", "touch EnemyCar waypoint3", "wait 0.02");
        Vector3 last = Position("EnemyCar");
        Run("wait 1");
        Assert.Equal(last, Position("EnemyCar"));
    }

    [Fact]
    public void CheckpointsCountInChainOrder()
    {
        // Touching Checkpoint2 before Checkpoint1 counts nothing, because checkpoints count only
        // in chain order.
        Play("Level1", "wait 1.5", "touch Horse Checkpoint2");
        CarRaceControl race = Find("Horse").GetComponent<CarRaceControl>();
        Assert.Equal(0, race.waypointsPassed);

        // Once Checkpoint1 counts, z 25 shows the wrong-way image and z 15 hides it again.
        Run("touch Horse Checkpoint1", "move Horse 0 0 25", "wait 0.02");
        Assert.Equal(1, race.waypointsPassed);
        Assert.True(Shown("wrongwayimg"));

        Run("move Horse 0 0 15", "wait 0.02");
        Assert.False(Shown("wrongwayimg"));

        // Checkpoint2 and then StartFinish raise the count to 3 and finish the race.
        Run("touch Horse Checkpoint2", "touch Horse StartFinish", "move Horse 0 0 50", "wait 0.02");
        Assert.Equal(3, race.waypointsPassed);
        Assert.Equal(RaceState.FINISHED, race.state);
        Assert.False(Shown("wrongwayimg"));
    }

    [Fact]
    public void ReverseNormalsFlipsTheMesh()
    {
        // The first normal points straight down, and submesh 0 holds the single triangle 1, 0, 2.
        Play("Level1");
        Mesh mesh = Find("Ground").GetComponent<MeshCollider>().sharedMesh;
        Assert.Equal(-1, mesh.normals[0].y);
        Assert.Equal(new[] { 1, 0, 2 }, mesh.GetTriangles(0));
    }
}
