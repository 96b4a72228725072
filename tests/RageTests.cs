/*
 * Drives a booted game through Host to check the rage bar and its buttons. Each test calls Play,
 * which boots, counts "rageUsed" and "enrageWalt" events into static counters, and adds score
 * points toward the bar's maxAmount; the test then reads GUI.screen for what was drawn. Buttons
 * and BarDrawn find drawings by texture path prefix, and At turns a drawn rect into the point that
 * a "hold" command presses. The tests then check the frog's flags, the rage aura and fire light,
 * and the counters after pauses, deaths, loads, new games and checkpoint saves.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Rage: the score fills the bar; full, the rage buttons show; touching both at once enrages the frog.
public class RageTests
{
    /// <summary>
    /// Play sets both to zero before registering the listeners that increment them, so a count
    /// covers only the current test's play.
    /// </summary>
    static int used, full;
    // The buttons as drawn: the frames of their animation.
    static List<Rect> Buttons() { return GUI.screen.Where(d => d.texture != null && d.texture.StartsWith("Textures/ragebutton")).Select(d => d.rect).ToList(); }
    static bool BarDrawn() { return GUI.screen.Any(d => d.texture != null && d.texture.StartsWith("Textures/ragebar")); }
    /// <summary>
    /// A rect's centre as text with a leading space, truncated to ints, so that two can be appended
    /// to one "hold" command; a rect at 0,352 sized 128 gives " 64 416".
    /// </summary>
    static string At(Rect r) { return " " + (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2); }

    // A first run's play, the score counted up to `left` short of a full bar; a full bar's buttons
    // show their first frame three frames on.
    static void Play(int left = 0)
    {
        Host.Boot();
        used = full = 0;
        Observer.getInstance().registerListener("rageUsed", typeof(RageTests), () => used++);
        Observer.getInstance().registerListener("enrageWalt", typeof(RageTests), () => full++);
        // Adds maxAmount minus left single points, so Play(1) leaves the bar one point short and
        // Play() fills it.
        for (int i = left; i < RageThing.getInstance().maxAmount; i++) Globals.addToHighscore(1);
        Host.Do("frames 3");
    }

    /// <summary>
    /// Holds the centres of the first two drawn buttons together, with a trailing 2; b[1] throws if
    /// fewer than two buttons are drawn, so call this only once the bar is full.
    /// </summary>
    static void TouchBoth() { List<Rect> b = Buttons(); Host.Do("hold" + At(b[0]) + At(b[1]) + " 2"); }

    [Fact]
    public void AFullBarShowsTheButtonsAndBothTouchedEnrageTheFrogUntilTheRageIsUsed()
    {
        Play(1);
        Assert.True(BarDrawn());
        Assert.Empty(Buttons());
        // The last point fills the bar; three frames later the bar is gone and both buttons are
        // drawn.
        Globals.addToHighscore(1);
        Host.Do("frames 3");
        Assert.False(BarDrawn());
        Assert.Equal(2, Buttons().Count);

        TouchBoth();
        Frogo frog = Frogo.getMe();
        Assert.True(frog.enraged);
        Assert.True(Globals.rageAura.renderer.enabled);
        Assert.True(GameObject.Find("Frogo/OIl_Fire").light.enabled);
        // While enraged, hurt(1) leaves hitPoints unchanged.
        float hp = frog.hitPoints;
        frog.hurt(1);
        Assert.Equal(hp, frog.hitPoints);

        // 300 frames run the rage out: it ends, rageUsed fires once, and neither bar nor buttons
        // come back until a checkpoint.
        Host.Do("frames 300");
        Assert.False(frog.enraged);
        Assert.Equal(1, used);
        Assert.False(Globals.rageAura.renderer.enabled);
        Assert.Empty(Buttons());
        Assert.False(BarDrawn());

        // The next checkpoint: the next bar.
        LevelMarkerBehaviour marker = GameObject.Find("LevelMarker_00_01").GetComponent<LevelMarkerBehaviour>();
        // Saving at the next marker draws the bar again, emptied to an amount of 0.
        marker.save(marker.levelMarkerInstance);
        Host.Do("frames 1");
        Assert.True(BarDrawn());
        Assert.Equal(0, RageThing.getInstance().amount);
    }

    [Fact]
    public void NeitherABarNotFullNorOneButtonStartsRage()
    {
        Play(1);
        // Where the buttons show: 128 px squares at the sides, a quarter of the screen up.
        Host.Do("hold 64 416 896 416 2");
        Assert.False(Frogo.getMe().enraged);
        Globals.addToHighscore(1);
        Host.Do("frames 3");
        List<Rect> b = Buttons();
        // Each button held alone, one after the other, still starts no rage.
        Host.Do("hold" + At(b[0]) + " 2");
        Host.Do("hold" + At(b[1]) + " 2");
        Assert.False(Frogo.getMe().enraged);
    }

    [Fact]
    public void APausedGameNeitherStartsRageNorRunsItOut()
    {
        Play();
        // A touch while paused starts nothing; rage started unpaused then survives 400 paused
        // frames, though the first test ends it in 300 unpaused ones.
        Globals.pauseGame(true);
        TouchBoth();
        Assert.False(Frogo.getMe().enraged);
        Globals.pauseGame(false);
        TouchBoth();
        Globals.pauseGame(true);
        Host.Do("frames 400");
        Assert.True(Frogo.getMe().enraged);
    }

    [Theory]
    [InlineData("die")]
    [InlineData("load")]
    [InlineData("new game")]
    public void DyingLoadingOrANewGameEndsRage(string how)
    {
        Play();
        TouchBoth();
        // Each way of ending the play must clear rage, turn the fire light off and count as one
        // use.
        if (how == "die") Frogo.getMe().die();
        else if (how == "load") Globals.load(Globals.getLevelMarker("00", "00"));
        else Globals.newGame();
        Assert.False(Frogo.getMe().enraged);
        Assert.False(GameObject.Find("Frogo/OIl_Fire").light.enabled);
        Assert.Equal(1, used);
        // A new game starts with a new bar.
        Assert.Equal(how != "new game", RageThing.getInstance().rageUsed);
    }

    [Fact]
    public void ACheckpointKeepsAFullBarUntilItsRageIsUsed()
    {
        Play();
        // One point past a full bar, then a checkpoint save: enrageWalt has fired once and the
        // buttons stay instead of the bar.
        Globals.addToHighscore(1);
        LevelMarkerBehaviour marker = GameObject.Find("LevelMarker_00_01").GetComponent<LevelMarkerBehaviour>();
        marker.save(marker.levelMarkerInstance);
        Host.Do("frames 3");
        Assert.Equal(1, full);
        Assert.Equal(2, Buttons().Count);
        Assert.False(BarDrawn());
    }

    [Fact]
    public void AContinuedGameShowsNoRageWhileTheBarFills()
    {
        // A continued save at world 01, level 01: after 30 frames the bar is drawn, yet
        // Program.Screen's text names no "Rage".
        Host.BootSaved("01", "01");
        Host.Tap("contGameTex");
        Host.Do("frames 30");
        Assert.True(BarDrawn());
        Assert.DoesNotContain("Rage", Program.Screen());
    }
}
