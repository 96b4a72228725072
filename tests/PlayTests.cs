/*
 * Plays a first run, or one continued from saved prefs, and checks the intro and tutorial, aiming
 * the tongue, eating, the score and the multiplier, surfing by tilt and keys, animations,
 * achievements, subtitles and sound. Boot seeds the random generator, boots a fresh game and can
 * tap past the intro. Place clones a drone in front of the frog, and Shoot drags from the frog and
 * lets go, so the tongue flies the opposite way. Results are read from game statics, GUI textures,
 * the drawn screen and AudioSource.played, the record of clips played so far.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// Play, part 1 (design.md jobs 6-9, 21, 23, 24): the intro and tutorial, the tongue, eating and the
// score, surfing, achievements, subtitles and sound.
public class PlayTests
{
    // A first run, seeded; with skip, the intro is skipped and the tutorial's flies are out.
    static void Boot(bool skip)
    {
        // Random here is UnityEngine.Random, since System is not imported in this file.
        Random.seed = 1;
        Host.Boot();
        if (skip) Host.Do("tap 155 52");
        Host.Do("frames 100");
    }

    // A drag from the frog and a release: the tongue shoots the other way, up among the tutorial's
    // flies, or to the right or the left at the frog's height, where none fly.
    static void Shoot(string to) { Host.Do("drag 481 409 " + to + " 10"); Host.Do("frames 40"); }
    /// <summary>
    /// Drags end relative to the frog at 481, 409, with y counting from the top: Up drags down to
    /// the bottom edge, Right drags 181 to the left and Left 179 to the right, each sending the
    /// tongue the other way.
    /// </summary>
    const string Up = "481 640", Right = "300 409", Left = "660 409";

    static void EatTheTutorialFlies()
    {
        // Shoots up until the tutorial is over and the game has started, at most 40 shots.
        for (int i = 0; i < 40 && !Globals.gameStart; i++) Shoot(Up);
    }

    // An enemy or a fly at x, y from the middle of the view (the frog's mouth is at about 0, -10), in
    // the enemies' plane (11 in front of the camera, the Boeing 50: 0.22 world a unit); a plain drone
    // (5 points, 1 damage) is made on the tutorial flies' template.
    static void Place(Drone d, float x = 20, float y = -10)
    {
        // The prototype for plain Drone is replaced with the tutorial fly's, so a new Drone clones
        // from that template.
        SpawnerProperties.getInstance().prototypes[typeof(Drone)] = SpawnerProperties.getInstance().prototypes[typeof(TutorialFly1)];
        // Offsets become world units at 0.22 each, x from the moving container; the defaults 20,
        // −10 put the drone 4.4 right of it and 2.2 below.
        d.clone(new Vector3(GameObject.Find("MovingContainer").transform.position.x + x * 0.22f, y * 0.22f, 0));
        Host.Do("frames 2");
    }

    static Vector2 OnScreen(string name)
    {
        Vector3 p = Camera.main.WorldToScreenPoint(GameObject.Find(name).transform.position);
        return new Vector2(p.x, Screen.height - p.y);
    }

    static bool Shown(string text) { return GUI.screen.Any(d => d.text == text); }
    /// <summary>
    /// A playing clip shows in Program.Screen as "sound &lt;clip&gt; " with a trailing space, so
    /// only a whole clip name matches.
    /// </summary>
    static bool Playing(string clip) { return Program.Screen().Contains("sound " + clip + " "); }

    [Fact]
    public void TheIntroTheDialogueTheTutorialAndNineFliesStartTheRiver()
    {
        Boot(false);
        Host.Do("frames 720");
        // The played clips, filtered to these six, must match this list in order, so each was
        // played once and in this sequence.
        Assert.Equal(new[] { "help", "kidding", "need", "great", "remember", "fling" },
            AudioSource.played.Where(c => new[] { "help", "kidding", "need", "great", "remember", "fling" }.Contains(c)));
        Assert.True(TutorialAnimation.activated);
        Host.Do("tap 480 320");
        Assert.Contains("tilt", AudioSource.played);
        Host.Do("tap 480 320");
        Assert.False(TutorialAnimation.activated);
        // The river stays still until the tutorial's flies are eaten.
        Assert.False(MovingContainer.getInstance().moving);
        Host.Do("frames 100");
        EatTheTutorialFlies();
        Assert.Equal(9, Globals.foodEaten);
        Assert.True(MovingContainer.getInstance().moving);
        Assert.True(MovingContainer.getInstance().timeSinceSpawn >= 0);
        Host.Do("frames 100");
        Assert.Contains("skGreat", AudioSource.played);
    }

    [Fact]
    public void AfterTheMeteorsFlashTheLightLoses5000OfItsRangeASecond()
    {
        Host.Boot();
        // The meteor flashed a moment ago, lighting the point light to a range of 99999.
        Light light = GameObject.Find("Point light").light;
        float range = light.range;
        Host.Do("frames 30");
        // 30 frames are one second, so the range falls by about 5000, with 100 to spare either
        // way.
        Assert.InRange(range - light.range, 4900, 5100);
    }

    [Fact]
    public void TheTongueShootsToTheMirroredTargetAndBackAndAMissSlaps()
    {
        Boot(true);
        Vector2 mouth = OnScreen("TongueTip");
        // Input.SetPointer takes y from the bottom, so 640 − 409 is the frog's row, 409 from the
        // top.
        Input.SetPointer(true, new Vector2(481, 640 - 409));
        Player.Step();
        Input.SetPointer(true, new Vector2(380, 640 - 409));
        Host.Do("frames 5");
        // The frog's index follows the aim, so dragging from left to right changes it.
        int leftAim = Frogo.getMe().index;
        Input.SetPointer(true, new Vector2(582, 640 - 409));
        Host.Do("frames 5");
        Assert.NotEqual(leftAim, Frogo.getMe().index);
        Input.SetPointer(false, Input.mousePosition);
        Vector2 farthest = mouth;
        for (int i = 0; i < 40; i++)
        {
            Player.Step();
            // Keeps the tip's farthest screen point from the mouth over 40 frames.
            if ((OnScreen("TongueTip") - mouth).magnitude > (farthest - mouth).magnitude) farthest = OnScreen("TongueTip");
        }
        // Dragged to the right, the tongue shoots to the left, where nothing flies, and the slap
        // shows where it reached.
        Vector2 smash = OnScreen("Smash");
        Assert.True(smash.x < mouth.x - 100, "smash at " + smash);
        Assert.InRange((farthest - smash).magnitude, 0, 15);
        Assert.Contains("slap", AudioSource.played);
        // After the shot, the tip is back within 5 pixels of the mouth.
        Assert.InRange((OnScreen("TongueTip") - mouth).magnitude, 0, 5);
    }

    [Fact]
    public void SurfedOffCentreTheTongueRestsAtTheMouthAndShootsMirrored()
    {
        Boot(true);
        Host.Do("tilt -0.3");
        Host.Do("frames 60");
        Vector2 frog = OnScreen("Frogo");
        Assert.True(frog.x < 400, "frog at " + frog);
        // At rest the tongue tip stays within 3 pixels of the frog, even off centre.
        Assert.InRange(OnScreen("TongueTip").x - frog.x, -3, 3);
        Input.SetPointer(true, new Vector2(frog.x, 640 - 409));
        Player.Step();
        // Dragged 90 to the right, the tongue goes mirrored and half as far again, about 135 to
        // the left, inside the range of 100 to 200.
        Input.SetPointer(true, new Vector2(frog.x + 90, 640 - 409));
        Host.Do("frames 3");
        Assert.InRange(OnScreen("TongueTarget").x, frog.x - 200, frog.x - 100);
        Input.SetPointer(false, Input.mousePosition);
        Host.Do("frames 5");
        Assert.InRange(OnScreen("Smash").x, frog.x - 200, frog.x - 100);
    }

    [Fact]
    public void AnEatenEnemyScoresAndFoodHeals()
    {
        Boot(true);
        Place(new Drone());
        Shoot(Right);
        Assert.Equal(5, Globals.highscore);
        // The score digit object hs08 shows the texture for 5.
        Assert.Equal("tex5", GameObject.Find("hs08").GetComponent<GUITexture>().texture.name);
        Assert.Equal(1, Globals.enemiesEaten);
        Assert.Contains("mampf", AudioSource.played);
        string screen = Program.Screen();
        Assert.Contains("renderer EarnedPoints(Clone)", screen);
        Assert.Contains("renderer ComboPoint(Clone)", screen);

        // Set down to 3, so the food's heal to 4 can be seen; the score stays at 5.
        Frogo.getMe().hitPoints = 3;
        Place(new TutorialFly1());
        Shoot(Right);
        Assert.Equal(4, Frogo.getMe().hitPoints);
        Assert.Equal(1, Globals.foodEaten);
        Assert.Equal(5, Globals.highscore);
    }

    [Theory]
    [InlineData(false)]
    [InlineData(true)]
    public void FiveEnemiesInARowRaiseTheMultiplierAndAMissOrAHitResetsIt(bool hit)
    {
        Boot(true);
        for (int i = 0; i < 5; i++)
        {
            Place(new Drone());
            Shoot(Right);
        }
        Assert.Equal(2, Multiplyers.getInstance().getValue());
        Assert.Equal("mtex2", GameObject.Find("multi02").GetComponent<GUITexture>().texture.name);
        Assert.StartsWith("Textures/sparkle_", GameObject.Find("multiSparkle").GetComponent<GUITexture>().texture.name);
        Assert.Contains("multiBling", AudioSource.played);
        Place(new Drone());
        Shoot(Right);
        // The sixth enemy scores at the doubled rate: five at 5 plus 2 × 5 make 35.
        Assert.Equal(5 + 5 + 5 + 5 + 5 + 2 * 5, Globals.highscore);
        // Either a hit or a miss to the left, where nothing flies, sets the multiplier back to 1.
        if (hit) Frogo.getMe().hurt(1);
        else Shoot(Left);
        Assert.Equal(1, Multiplyers.getInstance().getValue());
    }

    [Fact]
    public void TheSparkleOfTheBerserkMultiplierPlaysToItsLastFrame()
    {
        Host.BootSaved("01", "03");
        Host.Tap("contGameTex");
        // Hurt from 2 hit points down to 1; 40 frames later the sparkle has stopped at its last
        // frame.
        Frogo.getMe().hitPoints = 2;
        Frogo.getMe().hurt(1);
        Host.Do("frames 40");
        Assert.Equal("Textures/sparkle_14", GameObject.Find("multiSparkle").GetComponent<GUITexture>().texture.name);
    }

    [Fact]
    public void AStaticGuiAnimationKeepsItsTexture()
    {
        Host.BootSaved();
        Host.Tap("contGameTex");
        GameObject g = new GameObject("still", typeof(GUITexture));
        GuiTextureAnimator still = new GuiTextureAnimator(g, new List<Texture2D> { new Texture2D(1, 1), new Texture2D(1, 1) });
        // Mode 1 at 60 fps, animated three frames, must leave the first of its two textures in
        // place.
        still.mode = 1;
        still.fps = 60;
        for (int i = 0; i < 3; i++) still.animate();
        Assert.Same(still.texs[0], g.GetComponent<GUITexture>().texture);
    }

    // Sprite sheets: the settings of an animated object, and a sheet played back and forth.
    [Fact]
    public void AnAnimatedObjectGetsItsSettingsInASceneWithoutTheOthers()
    {
        // Only a reset, with no boot, so no other objects exist when the animator reads its
        // settings.
        Fresh.Start();
        GameObject eat = new GameObject("Eat", typeof(MeshRenderer), typeof(AnimateMe));
        Assert.Equal(8, eat.GetComponent<AnimateMe>().animator.propsRowCount);
    }

    [Fact]
    public void APingPongSpriteSheetTurnsBackAtItsLastColumn()
    {
        Host.BootSaved();
        Host.Tap("contGameTex");
        GameObject g = new GameObject("sheet", typeof(MeshRenderer));
        Dictionary<string, float> props = new Dictionary<string, float> { { "colCount", 4 }, { "fps", 60 }, { "mode", 1 } };
        // Settings not given here are filled in before the sprite animator reads them.
        AnimatorProperties.getInstance().fillMissingValues(props);
        AnimatorProperties.getInstance().map[g] = props;
        SpriteAnimator sheet = new SpriteAnimator(g);
        string cells = "";
        // offset.x times 4 gives the column: 0, 1, 2, 3, then back 2, 1, 0, so the last column is
        // shown once at the turn.
        for (int i = 0; i < 7; i++) { sheet.animate(); cells += sheet.offset.x * 4; }
        Assert.Equal("0123210", cells);
    }

    [Fact]
    public void AShotToTheRightLeavesWhatIsBehindTheMouth()
    {
        Boot(true);
        // At −15, −6 the fly is on the left behind the mouth, so a shot to the right passes it by
        // and slaps.
        Place(new TutorialFly1(), -15, -6);
        Shoot(Right);
        Assert.Equal(0, Globals.foodEaten);
        Assert.Contains("slap", AudioSource.played);
    }

    [Fact]
    public void EverySixthBugIsFollowedByABurp()
    {
        Boot(true);
        for (int i = 1; i <= 6; i++)
        {
            Assert.DoesNotContain("ruelps", AudioSource.played);
            Frogo.getMe().startEating();
            Host.Do("frames 30");
        }
        // Six meals bring exactly one burp, and the counter starts again at 0.
        Assert.Single(AudioSource.played, "ruelps");
        Assert.Equal(0, Frogo.getMe().eatCounter);
    }

    [Fact]
    public void TiltAndTheArrowKeysMoveTheFrogAndItsLeafAndTheyComeBack()
    {
        Boot(true);
        float home = OnScreen("Frogo").x;
        Host.Do("key left 3");
        Assert.True(OnScreen("Frogo").x < home - 10);
        Host.Do("frames 100");
        Host.Do("key right 3");
        Assert.True(OnScreen("Frogo").x > home + 10);
        Host.Do("frames 100");
        // 100 frames after the keys, the frog is back home within 1 pixel.
        Assert.InRange(OnScreen("Frogo").x - home, -1, 1);
        Host.Do("tilt 0.3");
        Host.Do("frames 60");
        Assert.True(OnScreen("Frogo").x > home + 150);
        // The leaf Platform0 moves with the frog, within 5 pixels.
        Assert.InRange(OnScreen("Platform0").x - OnScreen("Frogo").x, -5, 5);
        Host.Do("tilt 0");
        Host.Do("frames 150");
        Assert.InRange(OnScreen("Frogo").x - home, -5, 5);
    }

    [Fact]
    public void TheTutorialsAchievementShowsItsPopupIsListedAndSaved()
    {
        Boot(true);
        // The ninth fly starts the river and kills the flies then out; one spawned in that same
        // frame lives on and stops the river for good, so the eating starts a moment later.
        Host.Do("frames 20");
        EatTheTutorialFlies();
        Assert.True(Shown("Got it?"));
        Assert.Contains("achievement", AudioSource.played);
        // Waits up to 40 × 30 frames for the first marker to save level 01, which saves the
        // achievement too.
        for (int i = 0; i < 40 && PlayerPrefs.GetString("level") != "01"; i++) Host.Do("frames 30");
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_01state"));
        Host.Do("tap 20 20");
        Host.Tap("achievementsTex");
        Assert.True(Shown("Got it?"));
    }

    [Fact]
    public void AtTheFirstBossTheFrogAndThenTheSidekickSayTheirLinesForTheLengthOfTheirClips()
    {
        Host.BootSaved("01", "06");
        Host.Tap("contGameTex");
        // Waits up to 600 frames for the frog's line; its result is not checked, the next
        // assertion is.
        Host.Until(() => Playing("walt_boss_1_1"), 600);
        Host.Do("frames 60");
        Assert.True(Playing("walt_boss_1_1") && Shown("LOOK WHO'S BAGGING FOR A HIGH FIVE..."));
        // The sidekick's clip has not started while the frog's line still plays.
        Assert.DoesNotContain("slappingHand", AudioSource.played);
        Host.Do("frames 60");
        Assert.True(Playing("slappingHand") && Shown("BEWARE OF HIS SLAPPING HAND!"));
    }

    [Fact]
    public void SubtitlesAndSoundFollowTheOptions()
    {
        Boot(true);
        Assert.True(Shown("FINE! NOW SHOW ME YOUR SKILLS\n BY EATING THESE NUTRITIOUS FLIES."));
        Assert.True(Playing("fine") && Playing("walt_tutorial"));
        Host.Do("tap 20 20");
        Host.Tap("optionsTex");
        // The first three toggles on the options screen are tapped, each at its centre.
        foreach (Drawn t in GUI.screen.Where(d => d.kind.StartsWith("toggle")).Take(3).ToArray())
            Host.Do("tap " + (int)(t.rect.x + t.rect.width / 2) + " " + (int)(t.rect.y + t.rect.height / 2));
        Assert.False(Playing("walt_tutorial"));
        Host.Do("key escape");
        Host.Tap("contGameTex");
        Host.Do("frames 100");
        // The first hit has the sidekick say that food heals: neither heard nor shown now.
        Frogo.getMe().hurt(1);
        Host.Do("frames 40");
        // The sidekick's saying is set to eat_bugs, yet its clip is not played and no label is
        // drawn.
        Assert.Equal("eat_bugs", Sidekick.getInstance().saying);
        Assert.DoesNotContain("eat_bugs", AudioSource.played);
        Assert.DoesNotContain(GUI.screen, d => d.kind == "label");
    }
}
