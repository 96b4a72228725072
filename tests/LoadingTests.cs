/*
 * Checks loading a level from the menu: a new game, continuing after a restart, trying again after
 * a game over, and the blur behind the menu. Each test starts from Saved, which resets the game,
 * writes a checkpoint at world 01, level 03 with its stats into a fresh prefs file and boots on
 * it. The container's position is compared with Scenes.MarkerX for the expected marker, and the
 * loading screen is found by its texture on the drawn screen.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Loading a level: new game, continue after a restart, try again, the blur behind the menu.
public class LoadingTests
{
    static bool LoadingShown() { return GUI.screen.Any(d => d.texture == "Loading"); }
    static float ContainerX() { return MovingContainer.getInstance().gameObject.transform.position.x; }

    // Progress saved at marker 01/03 with 2 hit points, a score of 1234 and 9 enemies eaten.
    static string Saved()
    {
        string prefs = Fresh.Start();
        // worldStats is itself a JSON text kept as an s: value, so its quotes are escaped twice;
        // world 01's stats sit under world00.
        File.WriteAllText(prefs, "{\"world\":\"s:01\",\"level\":\"s:03\",\"waltHitpoints\":\"f:2\",\"worldStats\":\"s:"
            + "{\\\"world00\\\":{\\\"bestHighscore\\\":1234,\\\"highscore\\\":1234,\\\"enemiesEaten\\\":9,\\\"interEnemiesEaten\\\":1,\\\"foodEaten\\\":2,\\\"enabled\\\":1},\\\"world02\\\":{\\\"bestHighscore\\\":0,\\\"highscore\\\":0,\\\"enabled\\\":0}}\"}");
        return Host.Boot(prefs);
    }

    [Fact]
    public void YesOnTheNewGameConfirmationLoadsLevel0000BehindTheLoadingScreen()
    {
        Saved();
        Host.Tap("newGameTex");
        // Press and release run as separate frames, so the loading screen is seen right after the
        // release and is gone three frames later.
        HostSteps.Press("yesTex");
        HostSteps.Release();
        Assert.True(LoadingShown());
        Host.Do("frames 3");
        Assert.False(LoadingShown());
        Assert.Equal("00", PlayerPrefs.GetString("world"));
        // A new game sets hit points back to the maximum and the score to 0, replacing the saved 2
        // and 1234.
        Assert.Equal(Frogo.getMe().maxHitPoints, Frogo.getMe().hitPoints);
        Assert.Equal(0, Globals.getHighscore());
        Assert.Equal(Scenes.MarkerX(0, 0), ContainerX());
        Assert.False(GameObject.Find("LevelMarker_01_02").audio.isPlaying);
    }

    [Fact]
    public void TheNewGamesIntroComesBackFromBlackOverThirtySeconds()
    {
        Saved();
        Host.Tap("newGameTex");
        Host.Tap("yesTex");
        // From black (-256) the picture brightens by 256 in 30 seconds: by about 26 in three.
        Host.Do("frames 90");
        // 30 frames make a second, so 90 frames are three seconds: −256 + 256 × 3 / 30 = −230.4,
        // inside the range.
        Assert.InRange(Globals.getSatEffect().brightness, -235, -225);
    }

    [Fact]
    public void ContinueAfterARestartResumesAtTheSavedCheckpoint()
    {
        Saved();
        Assert.True(Menu.showMainMenu);
        Host.Tap("contGameTex");
        Assert.False(Globals.paused);
        Assert.Equal("01", Globals.currentWorld);
        Assert.Equal(2, Frogo.getMe().health());
        Assert.Equal(1234, Globals.getHighscore());
        Assert.Equal((9, 1, 2), (Globals.enemiesEaten, Globals.interEnemiesEaten, Globals.foodEaten));
        // The container may be up to one unit past marker 01/03.
        Assert.InRange(ContainerX(), Scenes.MarkerX(1, 3), Scenes.MarkerX(1, 3) + 1);
    }

    [Fact]
    public void TryAgainAfterAGameOverReloadsTheLastCheckpoint()
    {
        Saved();
        Host.Tap("contGameTex");
        // 60 frames of play carry the river past the marker, so the reload can be seen moving it
        // back.
        Host.Do("frames 60");
        Assert.True(ContainerX() > Scenes.MarkerX(1, 3));
        Globals.gameOver();
        Host.Do("tap 20 20");
        Host.Tap("tryAgainTex");
        Host.Do("frames 3");
        Assert.False(Globals.paused);
        Assert.Equal(2, Frogo.getMe().health());
        Assert.InRange(ContainerX(), Scenes.MarkerX(1, 3), Scenes.MarkerX(1, 3) + 1);
    }

    [Fact]
    public void PausingBlursTheGameBehindTheMenuAndResumingClearsIt()
    {
        Saved();
        BlurEffect blur = GameObject.Find("Main Camera").GetComponent<BlurEffect>();
        Assert.True(blur.enabled);
        Host.Tap("contGameTex");
        Assert.False(blur.enabled);
    }
}
