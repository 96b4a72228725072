/*
 * Plays levels on from a checkpoint written into a fresh prefs file, and checks the river's
 * scrolling, spawners and waves, dives and slime, healing and death, markers and saved stats,
 * bombs and hazards. Each test calls Continue, which resets the game's statics, writes world,
 * level and hit points as prefs, boots on that file and taps continue. Frames then run through
 * Host.Until or frame commands until a condition holds. Drones are found in DroneList by the
 * spawner that released them, and the tongue is aimed by turning world positions into screen
 * points and dragging away from the target.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Play, part 2 (design.md jobs 10-13, 17, 19): scrolling and waves, attacks, damage and death,
// checkpoints, bombs and hazards, played on from a checkpoint saved in the prefs.
public class LevelTests
{
    // A later run continued at a saved checkpoint; the random waves are seeded alike on each run.
    static void Continue(string world, string level, string hitPoints = "4")
    {
        UnityEngine.Random.seed = 1;
        string prefs = Fresh.Start();
        // Values carry a type prefix, s: for text and f: for numbers, the same form the saved file
        // shows in the marker test below, so a fractional value such as 0.5 passes through
        // unchanged.
        File.WriteAllText(prefs, "{\"world\":\"s:" + world + "\",\"level\":\"s:" + level + "\",\"waltHitpoints\":\"f:" + hitPoints + "\"}");
        // Boot is given the same path, so the second Fresh.Start inside it resets the statics
        // again but keeps this file; Boot then runs 200 frames before continue is tapped.
        Host.Boot(prefs);
        Host.Tap("contGameTex");
    }

    /// <summary>
    /// Drones from random waves carry an empty spawner name, so this finds only a spawner's own
    /// release, or null while none is out.
    /// </summary>
    static Drone Released(string spawner) { return DroneList.elements.FirstOrDefault(d => d.spawnerName == spawner); }

    static Vector2 OnScreen(Vector3 p)
    {
        // WorldToScreenPoint counts y up from the bottom; the flip gives the top-down coordinates
        // that GUI rects and the drag command use.
        p = Camera.main.WorldToScreenPoint(p);
        return new Vector2(p.x, Screen.height - p.y);
    }

    /// <summary>
    /// Takes a top-down point and flips it back, because Input.SetPointer is given bottom-up
    /// coordinates, then holds the press for one frame.
    /// </summary>
    static void Press(Vector2 p) { Input.SetPointer(true, new Vector2(p.x, Screen.height - p.y)); Player.Step(); }

    // The tongue, pulled from the frog and let go, shoots out mirrored, half as far again and two
    // units short: the pull that sends it to this point.
    static Vector2 PullFor(Vector3 target)
    {
        Vector3 f = Globals.getWalt().transform.position;
        // The shot lands at f + 1.5 × (f − pull), two units lower, so the pull is solved
        // backwards. Example: frog at (0, 0) and target at (3, 10) give a pull of (−2, −8); 1.5 ×
        // (2, 8) = (3, 12), less 2 in y, is (3, 10).
        return OnScreen(new Vector3(f.x - (target.x - f.x) / 1.5f, f.y - (target.y - f.y + 2) / 1.5f, 0));
    }

    static void Shoot(Drone d)
    {
        // Aims at the drone's first child, the same point the spawn test measures against
        // SpawnLoc.
        Vector2 frog = OnScreen(Globals.getWalt().transform.position), pull = PullFor(d.gameObject.transform.GetChild(0).position);
        Host.Do("drag " + (int)frog.x + " " + (int)frog.y + " " + (int)pull.x + " " + (int)pull.y + " 3");
    }

    [Fact]
    public void TheRiverScrollsSpawnersReleaseAtTheirSpawnPointsAndWavesFollowTheLevelTable()
    {
        Continue("01", "01");
        // Read from the scene before play, so the fly's release point is compared with where its
        // spawner's marker stands.
        Vector3 spawnLoc = GameObject.Find("Fly_01/SpawnLoc").transform.position;
        Assert.True(Host.Until(() => Released("Fly_01") != null));
        Assert.InRange(Vector2.Distance(Released("Fly_01").gameObject.transform.GetChild(0).position, spawnLoc), 0, 1);
        // Level 01 has no table, so random waves come only once marker 01/02 is passed; its table
        // sends bombers (and bumblebees at a chance of 0).
        Func<Drone[]> waves = () => DroneList.elements.Where(d => d.spawnerName == "" && d.gameObject.name.Contains("Clone")).ToArray();
        // Up to 1200 frames, more than the default 900, because the river must first scroll past
        // marker 01/02.
        Assert.True(Host.Until(() => waves().Length > 0, 1200));
        Assert.Equal("02", MovingContainer.getInstance().lastLevelMarker.level);
        Assert.All(waves(), d => Assert.IsType<SuicideBomber>(d));
    }

    [Fact]
    public void AStopperHaltsTheRiverBeforeTheBoss()
    {
        Continue("04", "09");
        // Once the stopper has halted the container, 30 more frames must leave its x exactly as it
        // was.
        Assert.True(Host.Until(() => !MovingContainer.getInstance().moving));
        float x = MovingContainer.getInstance().gameObject.transform.position.x;
        Host.Do("frames 30");
        Assert.Equal(x, MovingContainer.getInstance().gameObject.transform.position.x);
    }

    [Fact]
    public void ABomberDivesAtTheFrogAndTakesAHitPointThenTheFrogIsInvincibleForAWhile()
    {
        Continue("01", "01");
        // Nothing is shot here, so the first loss of hit points comes from a bomber's dive, after
        // which the bomber is returning with none left.
        Assert.True(Host.Until(() => Frogo.getMe().hitPoints < 4));
        Assert.Equal(3, Frogo.getMe().hitPoints);
        Assert.Contains(DroneList.elements, d => d is SuicideBomber && d.getState() == "attackReturn" && d.hitpoints == 0);
        Host.Do("frames 1");
        Host.Find("hurtTex");
        // A second hit just after the first is ignored while the frog is invincible, so the hit
        // points stay at 3.
        Frogo.getMe().hurt(1);
        Assert.Equal(3, Frogo.getMe().hitPoints);
        // 75 frames is enough for the invincibility and the hurt overlay to run out.
        Host.Do("frames 75");
        Assert.False(Frogo.getMe().isInvincible);
        Assert.DoesNotContain(GUI.screen, d => d.texture == "hurtTex");
    }

    [Fact]
    public void SlimeFallsStraightDownAndHurtsTheFrogBelow()
    {
        Continue("01", "01");
        // A projectile cloned 25 units straight above the frog, released by no spawner.
        Drone slime = new DroneProjectile().clone(Globals.getWalt().transform.position + new Vector3(0, 25, 0));
        // Two frames let it start moving before its starting position is read.
        Host.Do("frames 2");
        float x = slime.coordinates.x, y = slime.coordinates.y;
        Assert.True(Host.Until(() => Frogo.getMe().hitPoints < 4, 30));
        Assert.Equal(x, slime.coordinates.x);
        Assert.True(slime.coordinates.y < y);
        // Having hit, the slime is taken out of DroneList within 30 frames.
        Assert.True(Host.Until(() => !DroneList.elements.Contains(slime), 30));
    }

    [Fact]
    public void FoodHealsAndAtNoHitPointsLeftTheFrogSplattersAndTheGameIsOver()
    {
        // Starts at 0.5 hit points: eating the fly adds 1, giving 1.5, and the bomber's dive then
        // takes 1, leaving 0.5.
        Continue("01", "01", "0.5");
        Assert.True(Host.Until(() => Released("Fly_01") != null));
        Shoot(Released("Fly_01"));
        Assert.True(Host.Until(() => Frogo.getMe().hitPoints == 1.5f, 10));
        // The bomber's dive leaves half a hit point, which counts as none.
        Assert.True(Host.Until(() => Frogo.getMe().dying));
        Assert.Equal(0.5f, Frogo.getMe().hitPoints);
        // Dying leads to the splatter within 60 frames and to the paused game-over menu within 60
        // more.
        Assert.True(Host.Until(() => Splatter.activated, 60));
        Assert.True(Host.Until(() => Menu.showGameOver, 60));
        Assert.True(Globals.paused);
    }

    [Fact]
    public void HealingStopsAtTheMaximum()
    {
        // 3.5 plus 1 would make 4.5; healing stops at 4, the maximum the other tests start from.
        Continue("01", "01", "3.5");
        Frogo.getMe().heal(1);
        Assert.Equal(4, Frogo.getMe().hitPoints);
    }

    [Fact]
    public void TryingAgainArmsTheSpawnersAgain()
    {
        Continue("01", "01");
        Assert.True(Host.Until(() => Released("Fly_01") != null));
        Drone first = Released("Fly_01");
        // Forces a game over without waiting for death; the tap at 20, 20 comes before a menu
        // button is tapped here, as in the other tests.
        Globals.gameOver();
        Host.Do("tap 20 20");
        Host.Tap("tryAgainTex");
        // A Fly_01 drone that is not the first shows the reload armed the spawner again.
        Assert.True(Host.Until(() => Released("Fly_01") != null && Released("Fly_01") != first, 120));
    }

    [Fact]
    public void AMarkerReachedSavesTheCheckpointShowsTheBannerAndHandsTheMusicOn()
    {
        Continue("01", "01", "3");
        // Both markers' audio sources are fetched before play, so the music handover is checked on
        // these same objects.
        AudioSource before = GameObject.Find("LevelMarker_01_01").audio, after = GameObject.Find("LevelMarker_01_02").audio;
        Host.Do("frames 100");
        Assert.False(CheckpointGUI.showCheckpoint);
        Assert.True(Host.Until(() => PlayerPrefs.GetString("level") == "02", 1200));
        // The file on disk holds the new level and the current hit points, so the save was written
        // out and not only kept in memory.
        string saved = File.ReadAllText(PlayerPrefs.path);
        Assert.Contains("\"level\":\"s:02\"", saved);
        Assert.Contains("\"waltHitpoints\":\"f:" + Frogo.getMe().hitPoints, saved);
        // World 01 keeps its stats under world00.
        var stats = (Dictionary<string, object>)Json.Deserialize(PlayerPrefs.GetString("worldStats"));
        // The parsed value is converted to float before it is compared with the frog's hit points.
        Assert.Equal(Frogo.getMe().hitPoints, Convert.ToSingle(((Dictionary<string, object>)stats["world00"])["waltHitpoints"]));
        Assert.True(CheckpointGUI.showCheckpoint);
        Assert.True(after.isPlaying);
        // The old marker's music stops within 400 frames while the new marker's keeps playing.
        Assert.True(Host.Until(() => !before.isPlaying, 400));
        Assert.True(after.isPlaying);
    }

    [Fact]
    public void AMultiplierStreakBrokenByAHitIsNotBackAfterARestart()
    {
        Continue("01", "01");
        LevelMarkerBehaviour marker = GameObject.Find("LevelMarker_01_01").GetComponent<LevelMarkerBehaviour>();
        // Ten eatenemy events make a streak that brings the multiplier to 3 before the checkpoint
        // is saved.
        for (int i = 0; i < 10; i++) Observer.getInstance().fireEvent("eatenemy");
        marker.save(marker.levelMarkerInstance);
        Assert.Equal(3, Multiplyers.getInstance().getValue());
        // The hit resets the streak, and saving again overwrites the checkpoint that held the 3.
        Frogo.getMe().hurt(1);
        marker.save(marker.levelMarkerInstance);
        // Booting again on the same prefs path is a restart: the statics are reset and the saved
        // file is kept.
        Host.Boot(PlayerPrefs.path);
        Host.Tap("contGameTex");
        Assert.Equal(1, Multiplyers.getInstance().getValue());
    }

    [Fact]
    public void AnEatenBombCarrierLeavesAPanelWhoseBombTheTongueTakesAndSetsOffAmongTheEnemies()
    {
        Continue("02", "02");
        Assert.True(Host.Until(() => Released("DroneSpawnerKanalisation_Bomb") != null));
        Shoot(Released("DroneSpawnerKanalisation_Bomb"));
        Assert.True(Host.Until(() => BombPanelSet.getInstance().elements.Count == 1, 30));
        // Kept so that, once the bomb is gone, the panel's return to the pool can be checked on
        // this object.
        GameObject panelObject = BombPanelSet.getInstance().elements[0].gameObject;
        // Once the frog has eaten, the tongue's tip held on the panel (eight units above the finger)
        // takes the bomb.
        Assert.True(Host.Until(() => Tongue.getInstance().getState() == "idle", 30));
        Vector2 panel = BombPanelSet.getInstance().elements[0].coordinates - Frogo.getMe().coordinates;
        // The first press on the frog starts the pull; the next twelve frames hold the finger 8
        // units below the panel, so the tip, eight above it, rests on the panel.
        Press(OnScreen(Globals.getWalt().transform.position));
        for (int i = 0; i < 12; i++) Press(OnScreen(Globals.getWalt().transform.position + new Vector3(panel.x, panel.y - 8, 0)));
        Assert.True(Tongue.getInstance().bombAttached);
        // Held on, until the next flies come; then aimed at them and let go.
        Assert.True(Host.Until(() => Released("Fly_Kanalisation_10") != null, 400));
        Drone fly = Released("Fly_Kanalisation_10");
        // Three held frames at the fly's pull point aim the tongue, and the release lets it go.
        for (int i = 0; i < 3; i++) Press(PullFor(fly.gameObject.transform.GetChild(0).position));
        Input.SetPointer(false, Input.mousePosition);
        Assert.True(Host.Until(() => !DroneList.elements.Contains(fly), 30));
        // Exactly one object is tagged bomb, and its Detonator has gone off once.
        GameObject bomb = GameObject.FindGameObjectsWithTag("bomb").Single();
        Assert.Equal(1, bomb.GetComponent<Detonator>().explosions);
        // Four seconds on, the effect removes the bomb, which hands its panel back to the pool.
        Assert.True(Host.Until(() => !bomb, 121));
        Assert.True(panelObject && !panelObject.activeSelf);
    }

    [Fact]
    public void ABombGoingOffAmongBombersBringsDownEachOfThem()
    {
        Continue("01", "01");
        // Three bombers cloned at one point, 30 units above the frog.
        Vector3 at = Globals.getWalt().transform.position + new Vector3(0, 30, 0);
        Drone[] bombers = { new SuicideBomber().clone(at), new SuicideBomber().clone(at), new SuicideBomber().clone(at) };
        BossTests.PickABomb();
        Host.Do("frames 2");
        // Set off at the tongue's target, among them.
        TongueTarget.getInstance().coordinates = bombers[0].coordinates;
        // The bomb goes off at the target just set, the first bomber's spot, which the other two
        // share.
        Observer.getInstance().fireEvent("detonateBomb");
        Assert.True(Host.Until(() => bombers.All(b => b.getState() == "dieMovement"), 30));
    }

    [Fact]
    public void TheFireSteamSetsTheFrogOnFireAndItJumpsIntoTheWater()
    {
        Continue("02", "02");
        // In level 02/02 the fire steam reaches the frog within 900 frames, and it jumps into the
        // water burning.
        Assert.True(Host.Until(() => Frogo.getMe().getState() == "jumpIntoTheWater", 900));
        Assert.True(Frogo.getMe().burning);
        Assert.True(Host.Until(() => GameObject.Find("Frogo/OIl_Fire").GetComponent<Light>().enabled, 10));
        Assert.True(Host.Until(() => Menu.showGameOver, 300));
    }

    [Fact]
    public void TheSewageMakesTheFrogJumpIntoTheWaterUnburnt()
    {
        // In level 02/03 the sewage makes the frog jump within 300 frames, with burning still
        // false.
        Continue("02", "03");
        Assert.True(Host.Until(() => Frogo.getMe().getState() == "jumpIntoTheWater", 300));
        Assert.False(Frogo.getMe().burning);
        Assert.True(Host.Until(() => Menu.showGameOver, 300));
    }
}
