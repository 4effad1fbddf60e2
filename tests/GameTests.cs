/*
 * Runs the game's scripts through the example host: the constructor clears PlayerPrefs, sets
 * timeScale back to 1 and loads Level1.1 with one frame, then each test sends the command strings
 * a user would type. Do fails a test on any "can't" reply, and Output captures what the stubs
 * write to the console, such as the ad and share lines. A run of N frames lasts N/60 s of scaled
 * time, so at timeScale 1 the bike moves one unit along z per frame. Build does not reset static
 * game state such as GameMenu's flags and fuelgenerate.fuelrecord, so some tests set it directly.
 */
using System;
using System.IO;
using System.Linq;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// Each test loads a level through the example's own scene and drives it with the example's commands.
// The game keeps static state, so the tests stay in one class (run one at a time), each from clean
// PlayerPrefs.
public class GameTests
{
    /// <summary>
    /// timeScale is static, and pause, completion and game over leave it at 0, so it is reset here;
    /// prefs are cleared before the load so the scripts' Start reads none.
    /// </summary>
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        Load("1.1");
    }

    static GameMenu Menu { get { return Program.menu; } }
    static Vector3 Bike { get { return Program.bike.transform.position; } }
    static string Scene { get { return SceneManager.GetActiveScene().name; } }
    static int Pref(string key) { return PlayerPrefs.GetInt(key); }

    static void Load(string level)
    {
        Program.Start(level);
        // The load only takes effect on a frame: this one builds the scene and gives every script
        // its Start and one Update.
        Do("run 1");
    }

    static void Do(params string[] commands)
    {
        // Command answers "can't" when it finds no menu, no click of that name or no live object
        // to hit.
        foreach (var c in commands) Assert.DoesNotContain("can't", Program.Command(c));
    }

    static string Output(params string[] commands)
    {
        var console = Console.Out;
        var output = new StringWriter();
        // The ad and share stubs write with Console.WriteLine, so swapping Console.Out catches
        // their lines; finally restores it even when an assertion fails.
        Console.SetOut(output);
        try { Do(commands); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    static GameObject[] Tagged(string tag)
    {
        // Sorted by z, so index 0 is the one nearest the start; prefabs and inactive objects are
        // left out.
        return GameObject.FindGameObjectsWithTag(tag).OrderBy(o => o.transform.position.z).ToArray();
    }

    static bool[] Panels()
    {
        // Order: gameplay, pause, complete, over.
        return new[] { Menu.GamePlay.activeSelf, Menu.PausePanel.activeSelf, Menu.CompletePanel.activeSelf, Menu.OverPanel.activeSelf };
    }

    [Fact]
    public void ALevelRunsOneSecondOfFrames()
    {
        // With the constructor's frame this makes sixty: the gauge is expected at 99.8 − 59 × 0.2
        // = 88.0 and the timer at "59.0".
        Do("run 59");
        Assert.Equal(99.8f - 59 * 0.2f, Program.fuel.value, 3);
        Assert.Equal("59.0", Program.timer.text);
    }

    [Fact]
    public void RaceStartResetsTheScoreAndReadsControlAndChup()
    {
        PlayerPrefs.SetInt("Score", 30);
        PlayerPrefs.SetInt("Control", 1);
        PlayerPrefs.SetInt("chup", 1);
        // Reloading runs the scripts' Start again, now with these prefs.
        Load("1.1");
        Assert.Equal(0, Pref("Score"));
        Assert.Equal(new[] { true, false, false, false }, Panels());
        Assert.True(Menu.controlbtns.activeSelf);
        Assert.Equal(0, AudioListener.volume);
        PlayerPrefs.SetInt("Control", 0);
        PlayerPrefs.SetInt("chup", 0);
        Load("1.1");
        Assert.False(Menu.controlbtns.activeSelf);
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void EscapePausesOnceAndResumeBringsTheRaceBack()
    {
        // Each escape gets a frame of its own, since a press reaches Input.GetKeyDown on the next
        // frame only; exactly one ad line must come out.
        var output = Output("key escape", "run 1", "key escape", "run 1");
        Assert.Single(output.Split('\n'), l => l.StartsWith("ad:"));
        Assert.Equal(new[] { false, true, false, false }, Panels());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Program.bike.GetComponent<AudioSource>().enabled);
        Do("click resume");
        Assert.Equal(new[] { true, false, false, false }, Panels());
        Assert.Equal(1, Time.timeScale);
        Assert.Equal(1, AudioListener.volume);
        Assert.True(Program.bike.GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void RestartHomeAndLevelsLoadTheirScenes()
    {
        Load("1.2");
        var menu = Menu;
        // NotSame shows that the restart built a new GameMenu.
        Do("run 30", "click pause", "click restart", "run 1");
        Assert.Equal("Level1.2", Scene);
        Assert.NotSame(menu, Menu);
        Assert.Equal(1, Time.timeScale);
        Do("click home", "run 1");
        Assert.Equal("Main Menu", Scene);
        Load("1.1");
        Do("click levels", "run 1");
        Assert.Equal("World1", Scene);
    }

    [Fact]
    public void NextLoadsTheFollowingLevel()
    {
        Do("click complete", "click next", "run 1");
        Assert.Equal("Level1.2", Scene);
        Assert.Equal("1.2", PlayerPrefs.GetString("PlayLevel"));
        Assert.Equal(1, Time.timeScale);
        Do("click next", "run 1");
        Assert.Equal("Level1.3", Scene);
        Assert.Equal("1.3", PlayerPrefs.GetString("PlayLevel"));
        // German culture writes decimals with a comma; the third Next must still give "1.4" and
        // Level1.4.
        var culture = Thread.CurrentThread.CurrentCulture;
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        try { Do("click next", "run 1"); }
        finally { Thread.CurrentThread.CurrentCulture = culture; }
        Assert.Equal("Level1.4", Scene);
        Assert.Equal("1.4", PlayerPrefs.GetString("PlayLevel"));
    }

    [Fact]
    public void CompletingALevelUnlocksTheNextButTheLastUnlocksNothing()
    {
        Do("click complete");
        Assert.Equal(new[] { false, false, true, false }, Panels());
        Assert.Equal(0, Time.timeScale);
        // The next level is unlocked under the key "Level1:2".
        Assert.Equal(1, Pref("Level1:2"));
        Time.timeScale = 1;
        Load("1.9");
        // Level1.9 is the last of nine: setting the flag and running a frame shows the complete
        // panel but unlocks no Level1:10.
        GameMenu.GameComplete = true;
        Do("run 1");
        Assert.True(Menu.CompletePanel.activeSelf);
        Assert.Equal(0, Pref("Level1:10"));
    }

    [Fact]
    public void GameOverOpensTheOverPanelTwoSecondsLaterAndKeepsTheScores()
    {
        PlayerPrefs.SetInt("BestScore", 100);
        // After a second the bike scores a checkpoint (5), then hits traffic; 119 frames later the
        // panel is still shut, and two more frames, just past two seconds, open it.
        Do("run 60", "hit car", "hit car1", "run 119");
        Assert.False(Menu.OverPanel.activeSelf);
        Do("run 2");
        Assert.Equal(new[] { false, false, false, true }, Panels());
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(100, Pref("BestScore"));
        Assert.Equal(5, Pref("TotalScore"));
        // A checkpoint after game over adds nothing to Score.
        Do("hit car");
        Assert.Equal(5, Pref("Score"));
        // A best score of 3, below the new 5, is replaced by it.
        PlayerPrefs.SetInt("BestScore", 3);
        Time.timeScale = 1;
        Load("1.1");
        Do("run 60", "hit car", "hit car1", "run 1");
        Assert.Equal(5, Pref("BestScore"));
    }

    [Fact]
    public void GameOverCameraFollowsTheBikeUntilRestart()
    {
        Do("run 60", "hit car1", "run 180");
        Assert.True(Program.camBike.activeSelf);
        Assert.False(Program.camChild.activeSelf);
        // The over camera sits 5 above and 10 behind the bike.
        Assert.Equal(new Vector3(Bike.x, Bike.y + 5, Bike.z - 10), Program.camBike.transform.position);
        Do("click restart", "run 1");
        Assert.False(Program.camBike.activeSelf);
    }

    [Fact]
    public void ScoreTextsShowTheStoredScores()
    {
        PlayerPrefs.SetInt("BestScore", 42);
        // One frame after a checkpoint worth 5, the score texts show 5 and the best score 42.
        Do("hit car", "run 1");
        Assert.Equal("5", Menu.Showcore.text);
        Assert.Equal("5", Menu.GOscore.text);
        Assert.Equal("42", Menu.ShowBestScore.text);
    }

    [Fact]
    public void SteeringButtonsSetAndClearTheFlags()
    {
        Do("click race");
        Assert.True(GameMenu.pressrace);
        Do("click release");
        Assert.False(GameMenu.pressrace);
        Do("click right");
        // Each array is right, left, stop: pressing left clears right, and stop sets its flag
        // while left stays set.
        Assert.Equal(new[] { true, false, false }, new[] { GameMenu.rightpress, GameMenu.leftpress, GameMenu.steerstop });
        Do("click left");
        Assert.Equal(new[] { false, true, false }, new[] { GameMenu.rightpress, GameMenu.leftpress, GameMenu.steerstop });
        Do("click stop");
        Assert.Equal(new[] { false, true, true }, new[] { GameMenu.rightpress, GameMenu.leftpress, GameMenu.steerstop });
    }

    [Fact]
    public void ShareHoldsTheBestScoreAndTheStoreAddress()
    {
        PlayerPrefs.SetInt("BestScore", 42);
        var shared = Output("click share");
        Assert.Contains("My Best Score Is ' 42 '", shared);
        Assert.Contains("store/apps/details?id=", shared);
    }

    [Fact]
    public void CheckpointScoresRingsShowsPointsForASecondAndGoes()
    {
        var scorer = Program.bike.GetComponent<CheckpointScorer>();
        // Counted before the hit, which takes away the checkpoint nearest the bike.
        var checkpoints = Tagged("car").Length;
        Do("hit car");
        Assert.Equal(5, Pref("Score"));
        Assert.Equal(5, Pref("TotalScore"));
        Assert.True(scorer.pointbell.isPlaying);
        Assert.Equal(checkpoints - 1, Tagged("car").Length);
        // The points stay shown after 59 frames and are gone after 61, about one second after the
        // hit.
        Do("run 59");
        Assert.True(scorer.points.activeSelf);
        Do("run 2");
        Assert.False(scorer.points.activeSelf);
    }

    [Fact]
    public void TrafficEndsTheGameAndWallsStraightenTheBike()
    {
        Do("run 60", "hit car1");
        Assert.True(GameMenu.Gameover);
        foreach (var wall in new[] { "leftcol", "rightcol" })
        {
            // Each wall, sent straight to KillZone, must turn the rotated bike back to identity.
            Program.bike.transform.localRotation = new Quaternion(0, 1, 0, 0);
            Program.bike.GetComponent<KillZone>().OnCollisionEnter(new Collision(Tagged(wall)[0]));
            Assert.Equal(Quaternion.identity, Program.bike.transform.localRotation);
        }
    }

    [Fact]
    public void TouchingAWallEndsTheGame()
    {
        foreach (var wall in new[] { "leftcol", "rightcol" })
        {
            Load("1.1");
            // 121 frames clear the two-second wait before the over panel.
            Do("hit " + wall, "run 121");
            Assert.True(Menu.OverPanel.activeSelf);
            Assert.Equal(0, Time.timeScale);
            Time.timeScale = 1;
        }
    }

    [Fact]
    public void FuelTanksSpawnAheadInTheLaneCycle()
    {
        for (int i = 0; i < 5; i++)
        {
            // Resetting the fuel each pass keeps it from running out; five passes of 205 frames
            // give five tanks, and the fifth x repeats the first, a cycle of four lanes.
            fuelgenerate.fuelrecord = 100;
            Do("run 205");
        }
        var tanks = Tagged("FuelTank");
        Assert.Equal(new[] { -32.63f, -23.46f, -29.48f, -26.54f, -32.63f }, tanks.Select(t => t.transform.position.x));
        Assert.Equal(511, tanks[0].transform.position.z, 0);
    }

    [Fact]
    public void FuelTankAddsSixtyAndAnEmptyTankEndsTheGameOnce()
    {
        // After a checkpoint and 350 frames a tank brings the gauge to about 89.8; a second tank
        // 61 frames later gives 99.9.
        Do("hit car", "run 349", "hit FuelTank", "run 1");
        Assert.Equal(89.8f, Program.fuel.value, 1);
        Assert.True(Program.bike.GetComponent<fuelcoll>().fuelbell.isPlaying);
        Do("run 60", "hit FuelTank", "run 1");
        Assert.Equal(99.9f, Program.fuel.value);
        // 640 frames empty the gauge to 0 and open the over panel; a further second leaves
        // TotalScore at the checkpoint's 5.
        Do("run 640");
        Assert.Equal(0, Program.fuel.value);
        Assert.True(Menu.OverPanel.activeSelf);
        Do("run 60");
        Assert.Equal(5, Pref("TotalScore"));
    }

    [Fact]
    public void TimePickupResetsTheTimerAndTimeOutEndsTheGameOnce()
    {
        var clock = Program.bike.GetComponent<timecoll>();
        // The bike's z before the pick-up: the tank must move to 2100 beyond it.
        var z = Bike.z;
        Do("hit TimeTank", "run 1");
        Assert.Equal("45.0", Program.timer.text);
        Assert.True(clock.timebell.isPlaying);
        Assert.Equal(z + 2100, Tagged("TimeTank").Single().transform.position.z, 3);
        Do("hit car");
        // With 0.5 s left the timer reaches 0.0 within 40 frames, and a pick-up after that leaves
        // it at 0.0.
        clock.timer = 0.5f;
        Do("run 40");
        Assert.Equal("0.0", Program.timer.text);
        Do("hit TimeTank", "run 150");
        Assert.Equal("0.0", Program.timer.text);
        Assert.True(Menu.OverPanel.activeSelf);
        Assert.Equal(5, Pref("TotalScore"));
    }

    [Fact]
    public void TrackPieceJumpsAheadOnceTheBikeHasPassedIt()
    {
        // With the constructor's frame the bike has gone 176 frames, about 176 units, and the
        // first piece stays at 0; two frames on it jumps 2552.5, five pieces of 510.5, to the end
        // of the row.
        Do("run 175");
        Assert.Equal(0, Tagged("track")[0].transform.position.z);
        Do("run 2");
        Assert.Equal(new[] { 510.5f, 1021f, 1531.5f, 2042f, 2552.5f }, Tagged("track").Select(t => t.transform.position.z));
    }

    [Fact]
    public void TrafficSpawnsAheadInALaneAndGoesTwentyFiveSecondsLater()
    {
        Do("hit cube", "hit deathFish");
        Assert.Empty(Tagged("cube"));
        Assert.Empty(Tagged("deathFish"));
        fuelgenerate.fuelcheck = false;
        // Traffic first appears on the fiftieth frame in all, at z 300 in one of ten lanes, and a
        // second car 50 frames later; the first goes after 1500 frames, 25 s from its spawn.
        Do("run 48");
        Assert.Empty(Tagged("car1"));
        Do("run 1");
        var car = Tagged("car1").Single();
        Assert.Contains(car.transform.position.x, new[] { -21.54f, -25f, -28.01f, -30.91f, -34.14f, -23.31f, -26.57f, -29.42f, -32.35f, -34.85f });
        Assert.Equal(300, car.transform.position.z, 0);
        Do("run 50");
        Assert.Equal(2, Tagged("car1").Length);
        Do("run 1449");
        Assert.Contains(car, Tagged("car1"));
        Do("run 1");
        Assert.DoesNotContain(car, Tagged("car1"));
    }

    [Fact]
    public void SoundComesBackOneSecondAfterSoundOn()
    {
        var sound = Program.bike.GetComponent<AudioSource>();
        sound.enabled = false;
        // The sound comes back between 59 and 61 frames after the click, about one second.
        Do("click soundon", "run 59");
        Assert.False(sound.enabled);
        Do("run 2");
        Assert.True(sound.enabled);
    }
}
