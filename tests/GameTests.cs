/*
 * Plays the game end to end through Host commands and checks which scene is loaded, which objects
 * show, and what SaveLoadController holds and saves. Each test gets a fresh data folder from its
 * own GameTests instance. Calling Start a second time within a test stands for a new run, which
 * reads the save file the first run wrote. Start nulls the controller's static field first,
 * because a new Host clears the objects but not that field.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The engine stand-in and the save controller are static: one test at a time, each in its own data folder.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test saves into a folder of its own.
    /// </summary>
    readonly string dataPath = Directory.CreateTempSubdirectory("game").FullName;
    Host host;

    /// <summary>Starts the game from scene 0, as a new run does, and plays the intro.</summary>
    void Start(RuntimePlatform platform = RuntimePlatform.Android)
    {
        // Left set, the old controller would make the new one destroy itself in Awake, and the
        // save file would not be read.
        SaveLoadController.control = null;
        host = new Host(platform, dataPath);
        // One frame runs Start on scene 0's scripts, which plays the intro and leaves the landing
        // page, scene 32, loaded.
        host.Command("frames 1");
    }

    void Do(string command, int scene)
    {
        host.Command(command);
        // Host loads an asked-for scene before Command returns, so the scene can be checked at
        // once.
        Assert.Equal(scene, Application.loadedLevel);
    }

    static GameObject Find(string name)
    {
        // Single throws unless exactly one object in the whole list has the name, destroyed ones
        // included.
        return GameObject.all.Single(o => o.name == name);
    }

    static bool Shown(string name)
    {
        return Find(name).activeSelf;
    }

    [Fact]
    public void IntroPlaysTheMovieAndLandsOnTheLandingPage()
    {
        TextWriter console = Console.Out;
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        Start();
        Console.SetOut(console);
        Assert.Contains("movie: comix_HD.mp4", output.ToString());
        Assert.Equal(32, Application.loadedLevel);
    }

    [Fact]
    public void ANewGameOpensOnlyTheFirstLevelAtStageOneWithSoundOn()
    {
        Start();
        SaveLoadController game = SaveLoadController.control;
        Assert.Equal(new[] { true }.Concat(Enumerable.Repeat(false, 29)), Enumerable.Range(0, 30).Select(game.levels.GetLevelStatus));
        Assert.Equal(1, game.P_Stage);
        Assert.Equal(new int[6], game.P_keys);
        Assert.True(game.music && game.sfx);
    }

    [Fact]
    public void SettingsButtonsFlipTheSavedStateAndShowItOnTheNextRun()
    {
        Start();
        Do("click Level_01_UIMANAGER.Load_Settings", 33);
        // Loading calls only Awake; this frame runs Start on the settings page's scripts before
        // the buttons are checked.
        host.Command("frames 1");
        Assert.True(Shown("music on") && !Shown("music off"));
        host.Command("click UI_Settings_Page.ChangeMusic");
        host.Command("click UI_Settings_Page.ChangeSFX");
        Assert.True(!Shown("music on") && Shown("music off") && Shown("sfx off"));
        Do("click UI_Settings_Page.BackMainMenu", 32);

        Start();
        Assert.False(SaveLoadController.control.music || SaveLoadController.control.sfx);
        Do("click Level_01_UIMANAGER.Load_Settings", 33);
        host.Command("frames 1");
        Assert.True(Shown("music off") && !Shown("music on") && Shown("sfx off") && !Shown("sfx on"));
    }

    [Fact]
    public void BackToSceneZeroKeepsTheFirstControllerAndDropsTheNewOne()
    {
        Start();
        SaveLoadController first = SaveLoadController.control;
        // Scene 0 makes a second GameControl; its Awake finds the first still in control and
        // destroys its own object.
        Do("click Level_01_UIMANAGER.PlayVideo", 0);
        Assert.Same(first, SaveLoadController.control);
        Assert.Single(GameObject.all, o => o.name == "GameControl" && !o.destroyed);
        // A frame replays the intro and lands on scene 32 again.
        Do("frames 1", 32);
    }

    [Fact]
    public void ResetAllClosesAllButTheFirstLevelKeepsKeysAndSaves()
    {
        Start();
        SaveLoadController game = SaveLoadController.control;
        // These changes are made in memory only. ResetAll's save writes them out along with the
        // reset, which is why the keys are still there on the next run.
        for (int i = 0; i < 10; i++)
        {
            game.levels.SetLevelStatus(i, true);
            game.levels.SetLevelHearts(i, 3);
        }
        game.levels.SetLevelKey(4);
        game.P_Stage = 2;
        game.P_keys[0] = 4;
        game.score = 90;
        Do("click Level_01_UIMANAGER.Load_Settings", 33);
        host.Command("click UI_Settings_Page.ResetAll");

        Start();
        game = SaveLoadController.control;
        Assert.Equal(1, Enumerable.Range(0, 30).Count(game.levels.GetLevelStatus));
        Assert.True(game.levels.GetLevelStatus(0));
        Assert.Equal(0, game.levels.GetLevelHearts(1));
        Assert.True(game.levels.GetLevelKey(4));
        Assert.Equal(new[] { 1, 0, 4 }, new[] { game.P_Stage, game.score, game.P_keys[0] });
    }

    [Fact]
    public void MenuButtonsLoadTheirScenesAndRestartReloadsTheLevel()
    {
        Start();
        Do("click Level_01_UIMANAGER.Load_Credits", 34);
        Do("click Level_01_UIMANAGER.Load_Landing_Page", 32);
        Do("click Level_01_UIMANAGER.MainMenu", 31);
        Do("click UI_Manager.Load_Landing_Page", 32);
        Do("click Level_01_UIMANAGER.MainMenu", 31);
        // A map index opens the scene one above it: level 0 is scene 1.
        Do("click UI_Manager.LoadLevel 0", 1);
        GameObject shooter = Find("shooter");
        Do("click Level_01_UIMANAGER.RestartTheLevel", 1);
        Assert.NotSame(shooter, Find("shooter"));
        Do("click Level_01_UIMANAGER.PlayVideo", 0);
        Do("frames 1", 32);
        Do("click Level_01_UIMANAGER.Load_Settings", 33);
    }

    [Fact]
    public void LevelSelectOpensAnOpenLevelAndIgnoresALockedOne()
    {
        Start();
        SaveLoadController.control.levels.SetLevelStatus(4, true);
        Do("click Level_01_UIMANAGER.MainMenu", 31);
        // Level 3 is closed, so nothing loads; level 4 was opened in memory and loads scene 5.
        Do("click UI_Manager.LoadLevel 3", 31);
        Do("click UI_Manager.LoadLevel 4", 5);
    }

    /// <summary>Saves a progress with the first levels open but the gap, then starts a new run and opens the map.</summary>
    void MapWithOpenLevels(int open, int gap = -1, RuntimePlatform platform = RuntimePlatform.Android)
    {
        Start();
        SaveLoadController game = SaveLoadController.control;
        for (int i = 0; i < open; i++)
            game.levels.SetLevelStatus(i, i != gap);
        // Only the ChangeMusicSettings call below saves, and it writes all of these fields to the
        // file that the second run reads.
        game.levels.SetLevelHearts(3, 2);
        game.levels.SetLevelHearts(4, 1);
        game.levels.SetLevelHearts(5, 3);
        game.levels.SetLevelKey(2);
        game.P_keys = new[] { 4, 3, 2, 1, 0, 0 };
        game.P_Stage = 3;
        game.score = 120;
        game.ChangeMusicSettings(true);

        Start(platform);
        Do("click Level_01_UIMANAGER.MainMenu", 31);
        // This frame runs Start on the map's scripts before the map is checked.
        host.Command("frames 1");
    }

    [Fact]
    public void TheMapDrawsTheSavedProgress()
    {
        MapWithOpenLevels(8, 4);
        Assert.Equal("120", Find("score").GetComponent<Text>().text);
        // Level 2 has its key, so the key shows in place of its mouse; level 3 has no key, so its
        // mouse shows.
        Assert.True(Shown("level key 2") && !Shown("mouse 2") && !Shown("level key 3") && Shown("mouse 3"));
        // Level 3 has two hearts; level 4 is closed, so its one is not shown; level 5 has three.
        Assert.Equal(new[] { true, true, false, false, false, false, true, true, true },
            Enumerable.Range(9, 9).Select(k => Shown("heart " + k)));
        host.Command("frames 1");
        Assert.True(Find("flower 7").transform.up.y < 0.99f);
        Assert.Equal(1f, Find("flower 6").transform.up.y);
        Assert.Equal(4 + 3 + 2 + 1, Enumerable.Range(0, 24).Count(k => Shown("stage key " + k)));
        Assert.True(Shown("stage key 8") && !Shown("stage key 11"));
        Assert.Equal(new[] { false, false, true, true, true }, Enumerable.Range(0, 5).Select(k => Shown("lock " + k)));
        // Eight open levels leave the final pose hidden; the second map below, with all 30 open,
        // shows it.
        Assert.False(Shown("final pose"));

        MapWithOpenLevels(30);
        Assert.True(Shown("final pose"));
    }

    /// <summary>Drags from one x to another, lets the camera settle, and tells where it is.</summary>
    float Swipe(float from, float to)
    {
        // Screen x is in pixels, at height 200. Press and release each run a frame, and 200 more
        // let the camera finish moving.
        host.Command("press " + from + " 200");
        host.Command("release " + to + " 200");
        host.Command("frames 200");
        return Find("Main Camera").transform.position.x;
    }

    [Fact]
    public void TouchSwipesPastTheThresholdTurnThePageWithinItsRange()
    {
        MapWithOpenLevels(8);
        Assert.Equal(44.411f, Swipe(500, 300), 2);
        Assert.Equal(28.731f, Swipe(300, 500), 2);
        // A 130-pixel drag (300 to 430) leaves the camera on its page, where a 200-pixel drag
        // turns it; dragging left moves the camera right.
        Assert.Equal(28.731f, Swipe(300, 430), 2);
        for (int i = 0; i < 3; i++)
            Swipe(500, 300);
        // Four more left drags stop at 76.602 with eight levels open; right drags bring the camera
        // back to -4.0842, where the map's camera starts.
        Assert.Equal(76.602f, Swipe(500, 300), 2);
        for (int i = 0; i < 5; i++)
            Swipe(300, 500);
        Assert.Equal(-4.0842f, Swipe(300, 500), 2);
        Assert.True(Shown("score"));

        MapWithOpenLevels(30);
        for (int i = 0; i < 3; i++)
            Swipe(500, 300);
        // With all 30 open the camera goes on to 92.934, the final pose's x, and the score is
        // hidden there.
        Assert.Equal(92.934f, Swipe(500, 300), 2);
        Assert.False(Shown("score"));
    }

    [Fact]
    public void OnWindowsTheMouseTurnsThePageAtAShorterDrag()
    {
        MapWithOpenLevels(8, -1, RuntimePlatform.WindowsPlayer);
        // A 120-pixel mouse drag turns the page, where the 130-pixel touch drag above did not.
        Assert.Equal(44.411f, Swipe(420, 300), 2);
    }

    [Fact]
    public void InALevelTheTargetFollowsTheFingerAndWinShowsTheButtons()
    {
        Start();
        Do("click Level_01_UIMANAGER.MainMenu", 31);
        Do("click UI_Manager.LoadLevel 0", 1);
        // This frame is the first of the four counted at the end; the press and the move each run
        // one more, and clicks run none.
        host.Command("frames 1");
        Assert.False(Shown("target"));
        host.Command("click LisserScript.ShowTarget");
        // The press is the middle of the Camera's fixed 800 by 480 pixels; the move to (640, 360)
        // is 240 and 120 pixels off it.
        host.Command("press 400 240");
        host.Command("move 640 360");
        host.Command("frames 1");

        Transform target = Find("target").transform;
        LineRenderer line = target.GetComponent<LineRenderer>();
        // orthographicSize 5 over 480 pixels gives 1/48 unit a pixel, so (640, 360) maps to
        // (240/48, 120/48) = (5, 2.5) from the camera at the origin. The line runs from the
        // shooter at (0, -4) to that point.
        Assert.Equal(new[] { 5f, 2.5f, 0f, -4f, 5f, 2.5f }, new[] { target.position.x, target.position.y, line.positions[0].x, line.positions[0].y, line.positions[1].x, line.positions[1].y });
        Assert.Equal(("Target", 4, 4), (line.sortingLayerName, line.sortingOrder, Find("sparkles").GetComponent<Renderer>().sortingOrder));
        host.Command("click LisserScript.Shoot");
        Assert.False(Shown("target"));
        host.Command("click Canvas_Script.Win");
        Assert.True(Shown("next button") && Shown("replay button"));

        // Four frames: the key has turned 20 degrees about its up, the flower was never told to spin,
        // and the movers have eased 0.04% of their way each frame.
        Assert.Equal(Math.Sin(Math.PI / 9), Find("key").transform.forward.x, 4);
        Assert.Equal(1f, Find("flower").transform.up.y);
        // Each frame moves 0.02 × deltaTime 0.02 = 0.0004 of the remaining way. From 10 toward
        // -30, a distance of 40, four frames leave -30 + 40 × 0.9996^4.
        float eased = -30 + 40 * (float)Math.Pow(1 - 0.02 * 0.02, 4);
        Assert.Equal(eased, Find("moving down").transform.position.y, 4);
        Assert.Equal(eased, Find("moving right").transform.position.x, 4);
    }
}
