using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Xunit;

// The bosses (job 20), each played from the checkpoint before it: it sleeps until the container
// stops at it, wakes, attacks, takes the hits its code allows, dies, and the river scrolls on.
public class BossTests
{
    // Frames until done, or until the frog has died.
    static bool Until(Func<bool> done, int frames = 5000)
    {
        for (int i = 0; i < frames && !done() && !Menu.showGameOver; i++)
            Host.Do("frames 1");
        return done();
    }

    // From the saved checkpoint until the container stops at the boss, fighting on the way when asked.
    static void ToTheBoss(string world, string level, bool fight = false)
    {
        Host.BootSaved(world, level);
        Host.Tap("contGameTex");
        if (fight) Fight(() => !MovingContainer.getInstance().moving, () => null);
        else Assert.True(Until(() => !MovingContainer.getInstance().moving));
    }

    // The tongue at what stands at this point: a drag from the frog away from it, taking these frames.
    static void Shoot(Vector3 at, int frames = 10)
    {
        Vector3 f = Camera.main.WorldToScreenPoint(Frogo.getMe().gameObject.transform.position), d = f + (f - Camera.main.WorldToScreenPoint(at)) / 1.5f;
        Host.Do("drag " + (int)f.x + " " + (int)(Screen.height - f.y) + " " + (int)d.x + " " + (int)Mathf.Min(Screen.height - d.y, Screen.height - 1) + " " + frames);
    }

    // Where each enemy was when last looked at, and how far it moved since: a player sees how they move.
    static Dictionary<Drone, Vector2> seen = new Dictionary<Drone, Vector2>(), moved = new Dictionary<Drone, Vector2>();

    // A player surfs the way that the boss's danger shows (a tilt, 0 for none), else away from a
    // dive whose path crosses the frog's row near it (sooner than a second), else back to the
    // middle. True while no danger shows and no intermediate enemy winds up or dives, so a drag may
    // start.
    static bool Surf(float danger)
    {
        Vector2 f = Frogo.getMe().coordinates;
        float tilt = danger, soonest = danger != 0 ? 0 : 30;
        moved = DroneList.elements.ToDictionary(d => d, d => seen.ContainsKey(d) ? (Vector2)d.coordinates - seen[d] : Vector2.zero);
        seen = DroneList.elements.ToDictionary(d => d, d => (Vector2)d.coordinates);
        foreach (Drone d in DroneList.elements.Where(d => d.getState() == "attackAnimation" && moved[d].y < -0.01f))
        {
            Vector2 v = moved[d];
            float frames = Math.Max(0, (d.coordinates.y - f.y - 9.5f) / -v.y), a = d.coordinates.x + v.x * frames, b = d.coordinates.x + v.x * (d.coordinates.y - f.y) / -v.y;
            float lo = Math.Min(a, b) - 11, hi = Math.Max(a, b) + 11;
            if (frames < soonest && f.x > lo && f.x < hi) { soonest = frames; tilt = (f.x - lo < hi - f.x ? lo > -48 : hi > 48) ? -0.7f : 0.7f; }
        }
        Host.Do("tilt " + tilt.ToString(System.Globalization.CultureInfo.InvariantCulture));
        return danger == 0 && !DroneList.elements.Any(d => d is IntermediateEnemy && new[] { "startRaging", "enrageAnimation", "attackSuper", "attackSetup", "attackAnimation" }.Contains(d.getState()));
    }

    // Until done, the frog surfs as Surf does, and the tongue eats the nearest enemy that comes
    // (aimed where it will be when the drag ends) or hits the target when there is one.
    // True if the frog was hurt meanwhile.
    static bool Fight(Func<bool> done, Func<GameObject> target, Func<float> danger = null)
    {
        bool hurt = false;
        Assert.True(Until(() =>
        {
            hurt |= Frogo.getMe().hitPoints < Frogo.getMe().maxHitPoints;
            bool safe = Surf(danger != null ? danger() : 0);
            Drone e = DroneList.elements.Where(d => d.gameObject && d.gameObject.name.Contains("Clone") && !d.invincible && d.coordinates.y > -10 && Math.Abs(d.coordinates.x) < 60)
                .OrderBy(d => ((Vector2)d.coordinates - Frogo.getMe().coordinates).magnitude).FirstOrDefault();
            GameObject t = target();
            if (safe && (e != null || t) && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active)
                Shoot(e == null ? t.transform.position : e.gameObject.transform.GetChild(0).position + (Vector3)(moved[e] * (float)(14 * e.zValue / e.getAbstractZ())));
            return done();
        }));
        return hurt;
    }

    // As Fight, for a player who flicks the tongue (a drag of 2 frames), takes first the nearest of
    // the enemies in sight that dive at the frog, leaves the shielded ones, and surfs: the frog tilts
    // to the place (every 7 units out to 28 from the middle) that what dives, falls or sweeps at it,
    // each going on as it moved since it was last seen, passes farthest from in the next 45 frames,
    // as the frog eases there (6% of the way a frame); the middle and the place it heads for win ties.
    static readonly Dictionary<Collidable, Vector3> lastSeen = new Dictionary<Collidable, Vector3>();
    static void FightDodging(Func<bool> done, Func<GameObject> target, int frames = 5000)
    {
        Assert.True(Until(() =>
        {
            Vector2 frog = Frogo.getMe().coordinates;
            Collidable[] hurting = DroneList.elements.Where(d => d.getState() == "attackAnimation")
                .Concat<Collidable>(StringInstanceMap.map.Values.OfType<LaserCollidable>().Where(l => l.active)).ToArray();
            var coming = hurting.Where(c => lastSeen.ContainsKey(c) && lastSeen[c].z < Time.frameCount)
                .Select(c => (at: c.coordinates, step: (c.coordinates - (Vector2)lastSeen[c]) / (Time.frameCount - lastSeen[c].z))).ToList();
            foreach (Collidable c in DroneList.elements.Concat(hurting)) lastSeen[c] = new Vector3(c.coordinates.x, c.coordinates.y, Time.frameCount);
            float Danger(float to)
            {
                float x = frog.x, danger = Mathf.Abs(to) / 5 + Mathf.Abs(to - 100 * Input.acceleration.x) / 10;
                for (int k = 1; k <= 45; k++)
                {
                    x += 0.06f * (to - x);
                    if (coming.Any(d => (d.at + d.step * k - new Vector2(x, frog.y)).magnitude < 11)) danger += 50 - k;
                }
                return danger;
            }
            Host.Do("tilt " + (Enumerable.Range(-4, 9).Select(i => i * 7f).OrderBy(Danger).First() / 100).ToString(CultureInfo.InvariantCulture));
            Drone diver = DroneList.elements.Where(d => d.getState() == "attackAnimation" && d.hitpoints > 0 && !d.invincible && d.gameObject
                && d.gameObject.name.Contains("Clone")).OrderBy(d => (d.coordinates - frog).magnitude).FirstOrDefault(d => (d.coordinates - frog).magnitude < 80);
            GameObject t = diver?.gameObject ?? Globals.enemies.FirstOrDefault(g => g && g.transform.parent.name.Contains("Clone")
                && !g.GetComponent<DroneBehaviour>().instance.invincible) ?? target();
            if (t && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active) Shoot(t.transform.position, 2);
            return done();
        }, frames));
    }

    static Dictionary<Drone, Vector2> seenLast = new Dictionary<Drone, Vector2>();
    static Dictionary<Drone, float> aimed = new Dictionary<Drone, float>();

    // Surfing as a player watching the screen: an attacker passes low over the river along a
    // stretch of x (its course drawn on, or where the frog stood when it set off) in some frames;
    // the frog tilts to the spot furthest from these (one more than 20 frames off counts up to 5
    // less), near the middle, not crossing one that is about to pass. True while the frog moves or
    // something is about to hit it.
    static bool SurfClear()
    {
        Vector2 f = Frogo.getMe().coordinates;
        List<Vector3> low = new List<Vector3>(); // from x, to x, frames until then
        foreach (Drone d in DroneList.elements.Where(d => d.gameObject && d.getState() == "attackAnimation"
            && d.coordinates.y > f.y - 12 && d.coordinates.y < f.y + 70))
        {
            Vector2 c = d.coordinates, v = seenLast.TryGetValue(d, out Vector2 p) ? c - p : Vector2.zero;
            aimed.TryAdd(d, f.x);
            float h = c.y - f.y, t = Mathf.Max(0, (h - 9) / Mathf.Max(-v.y, 0.5f));
            float a = v.y < -0.5f ? c.x + v.x * t : aimed[d], b = v.y < -0.5f ? c.x + v.x * Mathf.Max(0, h / -v.y) : aimed[d];
            if (h < 9) { a = Mathf.Min(a, c.x); b = Mathf.Max(b, c.x); }
            low.Add(new Vector3(Mathf.Min(a, b), Mathf.Max(a, b), t));
        }
        seenLast = DroneList.elements.ToDictionary(d => d, d => d.coordinates);
        foreach (Drone d in aimed.Keys.Where(d => !seenLast.ContainsKey(d) || d.getState() != "attackAnimation").ToList()) aimed.Remove(d);
        Func<float, Vector3, float> gap = (x, l) => Mathf.Max(0, Mathf.Max(l.x - x, x - l.y));
        float to = Enumerable.Range(-9, 19).Select(i => i * 5f).OrderByDescending(x => Mathf.Min(20, low.Select(l => gap(x, l) + Mathf.Min(l.z / 4, 5)).DefaultIfEmpty(20).Min())
            - Mathf.Abs(x - f.x) / 10 - Mathf.Abs(x) / 30 - (Mathf.Abs(x) > 30 ? 10 : 0)
            - (low.Any(l => l.z < 14 && gap(f.x, l) >= 10 && Mathf.Min(f.x, x) < l.y + 10 && Mathf.Max(f.x, x) > l.x - 10) ? 20 : 0)).First();
        Host.Do("tilt " + Math.Clamp((4 * to - 3 * f.x) / 100, -0.5f, 0.5f).ToString(CultureInfo.InvariantCulture));
        return Mathf.Abs(to - f.x) > 2 || low.Any(l => l.z < 16 && gap(f.x, l) < 12);
    }

    // Until done, as a player: surfs, and while the frog stands safe shoots the target if there is
    // one, else the nearest enemy that dives, where it will be when the tongue gets there (within
    // the edges of its flight).
    static void Play(Func<bool> done, Func<Drone> target)
    {
        List<(Drone d, Vector2 c)> track = new List<(Drone d, Vector2 c)>();
        Assert.True(Until(() =>
        {
            Drone t = target() ?? DroneList.elements.Where(d => d.gameObject && d.gameObject.name.Contains("Clone") && d.getState().StartsWith("attack")
                && d.getState() != "attackReturn" && !(d is DroneProjectile || d is ThirdBossProjectile || d is FourthBossProjectile))
                .OrderBy(d => (d.coordinates - Frogo.getMe().coordinates).magnitude).FirstOrDefault();
            bool busy = SurfClear();
            track.Add((t, t?.coordinates ?? Vector2.zero));
            if (track.Count > 3) track.RemoveAt(0);
            if (!busy && t != null && track.Count == 3 && track[0].d == t && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active)
            {
                Vector2 c = t.coordinates + (t.coordinates - track[0].c) * 6;
                c.x = Math.Clamp(c.x, -40, 40);
                Shoot(t.gameObject.transform.GetChild(0).position + (Vector3)((c - t.coordinates) * (float)(t.zValue / t.getAbstractZ())));
                track.Clear();
            }
            return done();
        }));
        Assert.True(Frogo.getMe().hitPoints > 0);
    }

    static T Boss<T>(string head) where T : Drone { return (T)((DroneBehaviour)GameObject.Find(head).GetComponentInChildren(typeof(DroneBehaviour))).instance; }

    // The tongue takes a bomb, made as the scene's, from its panel.
    public static void PickABomb()
    {
        GameObject g = new GameObject("AdamsBomb", typeof(MeshRenderer), typeof(Bomb), typeof(Detonator));
        g.transform.parent = new GameObject("BombPanel").transform;
        g.GetComponent<Bomb>().pick();
    }

    [Fact]
    public void TheFirstBossIsHitInTheEyeOnlyWhenItsShieldIsDownAndDiesAfterFourHits()
    {
        ToTheBoss("01", "06", true);
        LevelOneBoss boss = Boss<LevelOneBoss>("endgegner_01_ani");
        GameObject eye = GameObject.FindGameObjectWithTag("FirstBossAuge"), arm = boss.gameObject.transform.Find("arm").gameObject;
        Color calm = arm.renderer.materials[0].color;
        Func<float> strike = () => boss.isSchlaging || arm.renderer.materials[0].color != calm ? 0.7f : 0; // the arm reddens, then strikes: aside
        Assert.Equal("sleep", boss.getState());
        Shoot(eye.transform.position);
        Assert.Equal(4, boss.hitpoints);
        Assert.False(Fight(() => boss.healthBar, () => null, strike)); // two strikes of its arm, surfed aside, then the eye opens
        Fight(() => boss.getState() == "dead", () => boss.invincible ? null : eye, strike);
        Assert.False(boss.healthBar);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheSecondBossStabsAFrogInItsWayBaresItsHandsWhenBothEyesAreHitAndDiesWhenTheyAreDown()
    {
        ToTheBoss("02", "09", true);
        LevelTwoBoss boss = Boss<LevelTwoBoss>("endgegner_02_ani");
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.eyes.Values.Concat(boss.arms.Values).All(p => p.instance.invincible));
        SecondBossCollidable[] parts = boss.eyes.Values.Concat(boss.arms.Values).Select(p => p.instance).ToArray();
        // A frog that stays in the middle is hurt by the first stab, while its spike is out.
        float hitPoints = Frogo.getMe().hitPoints;
        Host.Do("tilt 0");
        Assert.True(Until(() => Frogo.getMe().hitPoints < hitPoints));
        Assert.True(boss.stachel.instance.schlaging);
        Assert.Equal(hitPoints - 1, Frogo.getMe().hitPoints);
        // A player surfs away from each stab until its spike is back (0.9 s): aside from the middle
        // one, past the middle from a side one; and shoots the parts bared. The boss dies, the frog alive.
        Func<float> stab = () => !boss.gameObject ? 0 : boss.gameObject.animation.Cast<AnimationState>()
            .Where(a => a.enabled && a.name.StartsWith("stechen") && a.time < 0.9f).Select(a => a.name.Contains("rechts") ? -0.25f : a.name.Contains("links") ? 0.25f : 0.5f).FirstOrDefault();
        Fight(() => !boss.gameObject, () => parts.FirstOrDefault(p => !p.invincible && p.active)?.gameObject, stab);
        Assert.True(Frogo.getMe().hitPoints > 0);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheThirdBossIsHurtByTheFireOfTheLeversWhileItShoots()
    {
        ToTheBoss("03", "10");
        LevelThreeBoss boss = LevelThreeBoss.instance;
        GameObject[] levers = { GameObject.Find("hebel_spitze1"), GameObject.Find("hebel_spitze2") };
        int shot = 0;
        bool shotAt = false;
        Assert.Equal("sleep", boss.getState());
        FightDodging(() => boss.healthBar, () => null);
        // Until it dies, having shot at the frog.
        FightDodging(() => (shotAt |= DroneList.elements.Any(d => d is ThirdBossProjectile)) && boss.getState() == "dying", () => boss.invincible ? null : levers[shot++ % 2]);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
        Assert.False(boss.healthBar);
    }

    [Fact]
    public void TheLeverFireSoundStopsWithTheBurst()
    {
        Host.BootSaved("03", "10");
        ThirdBossFire fire = GameObject.Find("Oil_Leak1").GetComponent<ThirdBossFire>();
        fire.fireOn();
        Assert.True(fire.audio.isPlaying);
        Host.Do("frames 15");
        Assert.False(fire.instance.burning);
        Assert.False(fire.audio.isPlaying);
    }

    [Fact]
    public void TheFourthBossIsHitInTheEyeWhenItsTentaclesAreBack()
    {
        ToTheBoss("04", "09");
        LevelFourBoss boss = LevelFourBoss.instance;
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.healthBar);
        Play(() => !boss.gameObject, () => boss.invincible ? null : boss);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheFourthBossesTentaclesStayShieldedWhileTheFrogHoldsABomb()
    {
        ToTheBoss("04", "09");
        FourthBossCollidable arm = GameObject.Find("a_tentakel_spitze").GetComponent<FourthBossCollider>().instance;
        PickABomb();
        Host.Do("frames 10");
        Assert.True(arm.invincible);
        Observer.getInstance().fireEvent("detonateBomb");
        Assert.False(arm.invincible);
    }

    [Fact]
    public void TheFifthBossIsHitInTheHeadWhileItRagesAndBurstsWhenItDies()
    {
        ToTheBoss("05", "05");
        LevelFiveBoss boss = Boss<LevelFiveBoss>("kopf_fifthboss");
        GameObject head = GameObject.Find("kopf_fifthboss");
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.healthBar);
        // The frog eats the larvae that it throws and surfs away from their dives and drops.
        FightDodging(() => boss.getState() == "dead", () => boss.invincible ? null : head);
        Assert.False(boss.healthBar);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheFifthBossesTentaclesStayShieldedWhileTheFrogHoldsABomb()
    {
        ToTheBoss("05", "05");
        FifthBossTentiCollidable arm = GameObject.Find("t_links_unten_spitze").GetComponent<FifthBossTenti>().instance;
        // Its rage sends the tentacle out unshielded.
        Assert.True(Until(() => !arm.invincible));
        PickABomb();
        Host.Do("frames 10");
        Assert.True(arm.invincible);
        Observer.getInstance().fireEvent("detonateBomb");
        Assert.False(arm.invincible);
    }

    [Fact]
    public void AnIntermediateEnemyFliesInBeforeTheSecondaryCameraIsEatenAndItsLighterVariantsCome()
    {
        ToTheBoss("01", "02", true);
        BumbleBeeBoss bee = DroneList.elements.OfType<BumbleBeeBoss>().Single(d => d.spawnerName == "DroneSpawner_21");
        Camera second = GameObject.Find("SecondaryCam").GetComponent<Camera>();
        Assert.True(Until(() => second.enabled));
        Assert.True(bee.invincible);
        Assert.True(Until(() => !second.enabled));
        Eat(bee);
        Fight(() => DroneList.elements.Any(d => d is BumbleBee && d.spawnerName == "BumbleBee_139"), () => null);
    }

    [Fact]
    public void AnIntermediateEnemyIsInvincibleWhileTheFrogHoldsABomb()
    {
        ToTheBoss("01", "02", true);
        BumbleBeeBoss bee = DroneList.elements.OfType<BumbleBeeBoss>().Single(d => d.spawnerName == "DroneSpawner_21");
        Assert.True(Until(() => !bee.invincible));
        PickABomb();
        Assert.True(bee.invincible);
        Observer.getInstance().fireEvent("detonateBomb");
        Assert.False(bee.invincible);
    }

    // The intermediate enemies of worlds 1 and 2 after the bumblebee: each, fought from its
    // checkpoint, is eaten, and the river goes on.
    [Theory]
    [InlineData("01", "04", "DroneSpawner_66")]
    [InlineData("02", "05", "DroneSpawner_67")]
    public void TheWaspAndTheTwoFacedIntermediateEnemiesAreEatenAndTheRiverGoesOn(string world, string level, string spawner)
    {
        ToTheBoss(world, level, true);
        Eat(DroneList.elements.OfType<IntermediateEnemy>().Single(d => d.spawnerName == spawner));
    }

    // World 3's BigMouth, fought dodging from its checkpoint, is eaten and the river goes on.
    [Fact]
    public void TheBigMouthIsEatenAndTheRiverGoesOn()
    {
        Host.BootSaved("03", "05");
        Host.Tap("contGameTex");
        bool eaten = false;
        Observer.getInstance().registerListener("eatinterenemy", this, () => eaten = true);
        FightDodging(() => DroneList.elements.OfType<BigMouthBoss>().Any(), () => null);
        BigMouthBoss enemy = DroneList.elements.OfType<BigMouthBoss>().Single();
        FightDodging(() => eaten && !enemy.gameObject && MovingContainer.getInstance().moving, () => null);
    }

    [Fact]
    public void TheAlienBeeIsEatenAndTheRiverGoesOn()
    {
        Host.BootSaved("04", "05");
        Host.Tap("contGameTex");
        AlienBeeBoss bee = null;
        bool eaten = false;
        Observer.getInstance().registerListener("eatinterenemy", this, () => eaten = true);
        // Shot as it comes to its corner or circles there.
        Play(() => eaten && !bee.gameObject, () => (bee ??= DroneList.elements.OfType<AlienBeeBoss>().FirstOrDefault(d => d.spawnerName == "DroneSpawner_69")) == null
            || Mathf.Abs(bee.coordinates.x - bee.actualTarget.x) > 25 || bee.getState() != "move" && bee.invincible ? null : bee);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    // Fought until the tongue has eaten it and the river moves on.
    void Eat(IntermediateEnemy enemy)
    {
        bool eaten = false;
        Observer.getInstance().registerListener("eatinterenemy", this, () => eaten = true);
        Fight(() => eaten && !enemy.gameObject && MovingContainer.getInstance().moving, () => null);
    }

    [Fact]
    public void TheFinalBossesLaserHurtsNotBeforeTheBossComesAndThenWhenItSweepsOverTheFrog()
    {
        Host.BootSaved("05", "06");
        Host.Tap("contGameTex");
        float hitPoints = Frogo.getMe().hitPoints;
        Until(() => DroneList.elements.OfType<AlienEndboss>().Any(), 2000);
        Assert.Equal(hitPoints, Frogo.getMe().hitPoints);
        // Two hits bring its first laser attack; of its sweeps, the one across the middle hits the frog.
        AlienEndboss boss = DroneList.elements.OfType<AlienEndboss>().Single();
        LaserCollidable laser = GameObject.Find("laser_links").GetComponent<LaserCollider>().instance;
        for (int i = 0; i < 3000 && !laser.active; i++)
        {
            if (!boss.invincible && Tongue.getInstance().getState() == "idle") Shoot(boss.gameObject.transform.position);
            Host.Do("frames 1");
        }
        hitPoints = Frogo.getMe().hitPoints;
        Until(() => !laser.active, 300);
        Assert.Equal(hitPoints - 1, Frogo.getMe().hitPoints);
    }

    [Fact]
    public void TheBrainBeeShootsFansOfSlimeUntilItIsEatenAndTheRiverGoesOn()
    {
        Host.BootSaved("05", "02");
        Host.Tap("contGameTex");
        bool shot = false, eaten = false;
        Observer.getInstance().registerListener("eatinterenemy", this, () => eaten = true);
        // From the checkpoint the frog eats the larvae that come and surfs away from their dives and
        // from the bee's fans of slime, until the bee is eaten.
        FightDodging(() => (shot |= DroneList.elements.Any(d => d is IntermediateEnemyProjectile)) && eaten, () => null);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheFinalBossChangesItsWayOnEachHitIsEatenAndTheEndingRuns()
    {
        ToTheBoss("05", "06");
        AlienEndboss boss = DroneList.elements.OfType<AlienEndboss>().Single();
        bool ended = false;
        Observer.getInstance().registerListener("fireworksDone", this, () => ended = true);
        // The tongue hits it whenever its shield is down, the frog surfing away from its dives and
        // beams. Eaten, the sidekick's last dialogue ends in the fireworks.
        var ways = new List<BossBehaviour>(); // its way at each hit point
        FightDodging(() =>
        {
            if (boss.gameObject && !boss.invincible && ways.Count < 26 - boss.hitpoints) ways.Add(boss.behaviours[0]);
            return ended;
        }, () => null, 20000);
        Assert.All(ways.Zip(ways.Skip(1)), w => Assert.NotSame(w.First, w.Second));
        Assert.NotNull(GameObject.Find("feuerwerk(Clone)"));
        Assert.True(Menu.showCredits);
    }
}
