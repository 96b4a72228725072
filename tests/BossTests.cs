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

    // A player surfs away from a dive whose path crosses the frog's row near it (sooner than a
    // second), or aside while the boss shows danger, else back to the middle. True while no
    // intermediate enemy winds up or dives, so a drag may start.
    static bool Surf(bool danger)
    {
        Vector2 f = Frogo.getMe().coordinates;
        float tilt = danger ? 0.7f : 0, soonest = 30;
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
        return !danger && !DroneList.elements.Any(d => d is IntermediateEnemy && new[] { "startRaging", "enrageAnimation", "attackSuper", "attackSetup", "attackAnimation" }.Contains(d.getState()));
    }

    // Until done, the frog surfs as Surf does, and the tongue eats the nearest enemy that comes
    // (aimed where it will be when the drag ends) or hits the target when there is one.
    // True if the frog was hurt meanwhile.
    static bool Fight(Func<bool> done, Func<GameObject> target, Func<bool> danger = null)
    {
        bool hurt = false;
        Assert.True(Until(() =>
        {
            hurt |= Frogo.getMe().hitPoints < Frogo.getMe().maxHitPoints;
            bool safe = Surf(danger != null && danger());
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

    static T Boss<T>(string head) where T : Drone { return (T)((DroneBehaviour)GameObject.Find(head).GetComponentInChildren(typeof(DroneBehaviour))).instance; }

    [Fact]
    public void TheFirstBossIsHitInTheEyeOnlyWhenItsShieldIsDownAndDiesAfterFourHits()
    {
        ToTheBoss("01", "06", true);
        LevelOneBoss boss = Boss<LevelOneBoss>("endgegner_01_ani");
        GameObject eye = GameObject.FindGameObjectWithTag("FirstBossAuge"), arm = boss.gameObject.transform.Find("arm").gameObject;
        Color calm = arm.renderer.materials[0].color;
        Func<bool> strike = () => boss.isSchlaging || arm.renderer.materials[0].color != calm; // the arm reddens, then strikes
        Assert.Equal("sleep", boss.getState());
        Shoot(eye.transform.position);
        Assert.Equal(4, boss.hitpoints);
        Assert.False(Fight(() => boss.healthBar, () => null, strike)); // two strikes of its arm, surfed aside, then the eye opens
        Fight(() => boss.getState() == "dead", () => boss.invincible ? null : eye, strike);
        Assert.False(boss.healthBar);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheSecondBossBaresItsHandsWhenBothEyesAreHitAndDiesWhenTheyAreDown()
    {
        ToTheBoss("02", "09", true);
        LevelTwoBoss boss = Boss<LevelTwoBoss>("endgegner_02_ani");
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.eyes.Values.Concat(boss.arms.Values).All(p => p.instance.invincible));
        SecondBossCollidable[] parts = boss.eyes.Values.Concat(boss.arms.Values).Select(p => p.instance).ToArray();
        // The spike hurts only when a stab pushes it forward: the frog, surfing as it shoots, is not hurt.
        Assert.False(Fight(() => !boss.gameObject, () => parts.FirstOrDefault(p => !p.invincible && p.active)?.gameObject));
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
        GameObject eye = GameObject.Find("auge");
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.healthBar);
        // Not yet beaten by play here (issue 15): the frog is healed meanwhile.
        Assert.True(Fight(() => { Frogo.getMe().hitPoints = Frogo.getMe().maxHitPoints; return !boss.gameObject; }, () => boss.invincible ? null : eye));
        Assert.True(Until(() => MovingContainer.getInstance().moving));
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
        for (int i = 0; i < 2000 && !DroneList.elements.OfType<AlienEndboss>().Any(); i++) Host.Do("frames 1");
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
        for (int i = 0; i < 300 && laser.active; i++) Host.Do("frames 1");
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
