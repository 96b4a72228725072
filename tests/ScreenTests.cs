/*
 * Checks the screens shown between plays by booting saved games and tapping through them. Saved
 * writes a prefs file as JSON, with fixed stats for worlds 00 and 02 and optional extra pairs, and
 * boots Host from it. The tests then tap textures through Host and check Menu's show flags,
 * Globals' state, the moving container's x against Scenes.MarkerX, and what GUI.screen lists.
 * Uncovered checks that a button overlaps no label or heading, and HoldWorld scales a map area's
 * centre to screen pixels before holding it.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

// The screens between plays (design.md jobs 12, 15, 16 and the end of 20): game over, world stats,
// world completed, the game's end.
public class ScreenTests
{
    static float ContainerX() { return MovingContainer.getInstance().gameObject.transform.position.x; }
    static bool Drawn(string texture) { return GUI.screen.Any(d => d.texture == texture); }

    // A later run saved at a marker; world 02 (unlocked or not) has stats of an earlier play.
    static string Saved(string world, string level, bool world02 = true, params string[] more)
    {
        string prefs = Fresh.Start();
        string stats = "{\"world00\":{\"bestHighscore\":500,\"highscore\":300,\"enemiesEaten\":12,\"interEnemiesEaten\":1,\"foodEaten\":2,\"enabled\":1},"
            + "\"world02\":{\"bestHighscore\":700,\"highscore\":300,\"enemiesEaten\":30,\"interEnemiesEaten\":2,\"foodEaten\":4,\"enabled\":" + (world02 ? 1 : 0) + "},"
            + "\"world03\":{\"enabled\":0},\"world04\":{\"enabled\":0},\"world05\":{\"enabled\":0}}";
        // Values keep the type-prefixed form that the prefs file uses, as in "f:0.7" for tiltSens.
        var values = new Dictionary<string, string> { { "world", "s:" + world }, { "level", "s:" + level }, { "tiltSens", "f:0.7" }, { "worldStats", "s:" + stats } };
        // more is read in key-value pairs that add or override entries, such as "waltHitpoints",
        // "f:2"; an odd count throws on more[i + 1].
        for (int i = 0; i < more.Length; i += 2) values[more[i]] = more[i + 1];
        File.WriteAllText(prefs, JsonSerializer.Serialize(values));
        return Host.Boot(prefs);
    }

    // The button lies over neither the heading nor a stats line.
    static void Uncovered(string button, string heading)
    {
        Rect b = GUI.screen.First(d => d.texture == button).rect;
        // The overlap test is strict on both axes, so a label that only touches the button's edge
        // (d.rect.x equal to b.xMax) does not count.
        Assert.DoesNotContain(GUI.screen, d => (d.kind == "label" || d.texture == heading) && d.rect.x < b.xMax && b.x < d.rect.xMax && d.rect.y < b.yMax && b.y < d.rect.yMax);
    }

    // Holds a press on a world's first area of the map, as the map wants it held.
    static void HoldWorld(string world)
    {
        Menu m = GameObject.Find("MainContainer").GetComponent<Menu>();
        Rect a = Menu.worldCoordRects[world][0];
        // Scales the area's centre from the original map size to the drawn map: a centre x of 100
        // on a 1024-wide original, drawn 512 wide from x 0, gives 50.
        float x = m.mapRect.x + (a.x + a.width / 2) * m.mapRect.width / m.origMapRect.width;
        float y = m.mapRect.y + (a.y + a.height / 2) * m.mapRect.height / m.origMapRect.height;
        Host.Do("hold " + (int)x + " " + (int)y + " 6");
    }

    [Fact]
    public void GameOverShowsTheScoreTryAgainReloadsTheCheckpointAndTheMenuButtonReturns()
    {
        Saved("01", "03", true, "waltHitpoints", "f:2");
        Host.Tap("contGameTex");
        Host.Do("frames 60");
        // Game over after 60 frames of play; 40 frames on, the heading is found, hs01 is fully
        // opaque and try again is shown.
        Globals.gameOver();
        Host.Do("frames 40");
        Host.Find("gameOverTex");
        Assert.Equal(1f, GameObject.Find("hs01").GetComponent<GUITexture>().color.a);
        Uncovered("tryAgainTex", "gameOverTex");
        // Try again restores the checkpoint: unpaused, the frog upright with the saved health of
        // 2, and the container within one unit of world 01's marker 03.
        Host.Tap("tryAgainTex");
        Host.Do("frames 3");
        Assert.False(Globals.paused || Menu.showGameOver);
        Assert.False(Frogo.getMe().tipped);
        Assert.Equal(2, Frogo.getMe().health());
        Assert.InRange(ContainerX(), Scenes.MarkerX(1, 3), Scenes.MarkerX(1, 3) + 1);

        Globals.gameOver();
        // From game over, a tap at 20,20 reaches the main menu.
        Host.Do("tap 20 20");
        Assert.True(Menu.showMainMenu);
        Assert.False(Menu.showGameOver);
    }

    [Fact]
    public void WithSoundEffectsOffTryAgainStillWaitsASecondAfterTheGameOverScreen()
    {
        Saved("01", "03", true, "music", "i:1", "sfx", "i:0");
        Host.Tap("contGameTex");
        Host.Do("frames 60");
        Globals.gameOver();
        // One frame after gameOver the heading shows without try again; 30 more frames bring it,
        // even with sfx saved as 0.
        Host.Do("frames 1");
        Assert.True(Drawn("gameOverTex") && !Drawn("tryAgainTex"));
        Host.Do("frames 30");
        Assert.True(Drawn("tryAgainTex"));
    }

    [Fact]
    public void AnUnlockedWorldChosenOnTheMapShowsItsStatsAndPlayStartsItAtItsFirstMarker()
    {
        Saved("01", "03");
        Host.Tap("mapTex");
        // World 02 is enabled in Saved's default stats, so holding it opens its stats with their
        // enemiesEaten of 30.
        HoldWorld("02");
        Assert.True(Menu.showWorldStats);
        Assert.Contains(GUI.screen, d => d.text == "enemiesEaten: 30");
        Uncovered("playTex", "worldStatsTex");
        Host.Tap("playTex");
        Host.Do("frames 3");
        Assert.False(Globals.paused || Menu.showWorldStats);
        Assert.Equal("02", Globals.currentWorld);
        // Play starts world 02 at full hitPoints within one unit of its first marker.
        Assert.Equal(Frogo.getMe().maxHitPoints, Frogo.getMe().hitPoints);
        Assert.InRange(ContainerX(), Scenes.MarkerX(2, 1), Scenes.MarkerX(2, 1) + 1);
    }

    [Fact]
    public void ALockedWorldOnTheMapShowsNoStatsAndBackFromStatsReturnsToTheMap()
    {
        // Passing false saves world 02 with enabled 0.
        Saved("01", "03", false);
        Host.Tap("mapTex");
        HoldWorld("02");
        // The locked world opens no stats and the map stays up.
        Assert.False(Menu.showWorldStats);
        Assert.True(Menu.showMap);
        HoldWorld("01");
        Assert.True(Menu.showWorldStats);
        // World 01's stats show world00's entry, whose enemiesEaten is 12.
        Assert.Contains(GUI.screen, d => d.text == "enemiesEaten: 12");
        Host.Tap("backTex");
        Assert.True(Menu.showMap);
        Assert.False(Menu.showWorldStats);
    }

    [Fact]
    public void ReplayingAWorldStartsItsScoreAfreshAndKeepsItsBest()
    {
        Saved("01", "03");
        Host.Tap("mapTex");
        HoldWorld("02");
        Host.Tap("playTex");
        Host.Do("frames 3");
        // Replaying resets world02's running highscore to 0 and keeps its best of 700;
        // getHighscore is then world00's best of 500 plus world 02's running 0, which is 500.
        Assert.Equal("0", Globals.worldStats["world02"]["highscore"].ToString());
        Assert.Equal("700", Globals.worldStats["world02"]["bestHighscore"].ToString());
        Assert.Equal(500, Globals.getHighscore());
    }

    [Fact]
    public void AtTheWorldsLastMarkerTheNextWorldIsUnlockedSavedAndGoingOnStartsIt()
    {
        // Level 07 of world 01 is the world's last marker: continuing there pauses on world
        // completed, showing world00's bestHighscore of 500.
        Saved("01", "07", false);
        Host.Tap("contGameTex");
        Host.Do("frames 3");
        Assert.True(Menu.showWorldCompleted && Globals.paused);
        Assert.Contains(GUI.screen, d => d.text == "bestHighscore: 500");
        Uncovered("playTex", "worldCompletedTex");
        Assert.True(Globals.worldEnabled("02"));
        // The saved world02 entry keeps all its earlier stats and only turns enabled to 1.
        Assert.Contains("\"world02\":{\"bestHighscore\":700,\"highscore\":300,\"enemiesEaten\":30,\"interEnemiesEaten\":2,\"foodEaten\":4,\"enabled\":1}", PlayerPrefs.GetString("worldStats"));
        // Going on starts world 02 within one unit of its first marker.
        Host.Tap("playTex");
        Host.Do("frames 3");
        Assert.False(Globals.paused || Menu.showWorldCompleted);
        Assert.Equal("02", Globals.currentWorld);
        Assert.InRange(ContainerX(), Scenes.MarkerX(2, 1), Scenes.MarkerX(2, 1) + 1);
    }

    [Fact]
    public void WhenTheFireworksAreDoneTheGameEndsWithTheCreditsAndGameComplete()
    {
        Saved("05", "07");
        Host.Tap("contGameTex");
        // At world 05, level 07, fireworksDone and two frames end the game paused on the credits,
        // with achievement 11 saved as 1.
        Observer.getInstance().fireEvent("fireworksDone");
        Host.Do("frames 2");
        Assert.True(Globals.paused && Menu.showCredits && !Menu.showMainMenu);
        Host.Find("creditsTex");
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_11state"));
    }

    [Fact]
    public void TheScreenListsNothingTransparent()
    {
        // After 100 frames at world 05, level 06, the screen text names none of these.
        Host.BootSaved("05", "06");
        Host.Tap("contGameTex");
        Host.Do("frames 100");
        string screen = Program.Screen();
        Assert.DoesNotContain("CheckpointGUI", screen);
        Assert.DoesNotContain("TutorialAnimation", screen);
        Assert.DoesNotContain("laser", screen);
    }
}
