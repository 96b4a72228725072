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

    // From the saved checkpoint until the container stops at the boss.
    static void ToTheBoss(string world, string level)
    {
        Host.BootSaved(world, level);
        Host.Tap("contGameTex");
        Assert.True(Until(() => !MovingContainer.getInstance().moving));
    }

    // The tongue at what stands at this point: a drag from the frog away from it, taking these frames.
    static void Shoot(Vector3 at, int frames = 10)
    {
        Vector3 f = Camera.main.WorldToScreenPoint(Frogo.getMe().gameObject.transform.position), d = f + (f - Camera.main.WorldToScreenPoint(at)) / 1.5f;
        Host.Do("drag " + (int)f.x + " " + (int)(Screen.height - f.y) + " " + (int)d.x + " " + (int)Mathf.Min(Screen.height - d.y, Screen.height - 1) + " " + frames);
    }

    // Until done, the tongue eats the enemies that come and hits the target when there is one.
    // True if the frog was hurt meanwhile.
    static bool Fight(Func<bool> done, Func<GameObject> target)
    {
        bool hurt = false;
        Assert.True(Until(() =>
        {
            hurt |= Frogo.getMe().hitPoints < Frogo.getMe().maxHitPoints;
            GameObject t = Globals.enemies.FirstOrDefault(g => g && g.transform.parent.name.Contains("Clone")) ?? target();
            if (t && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active) Shoot(t.transform.position);
            return done();
        }));
        return hurt;
    }

    // As Fight, for a player who flicks the tongue (a drag of 2 frames), takes first the nearest of
    // the enemies in sight that dive at the frog, leaves the shielded ones, and surfs: the frog tilts
    // to the place (every 7 units out to 28 from the middle) that what dives, falls or sweeps at it,
    // each going on as it moved since it was last seen, passes farthest from in the next 45 frames,
    // as the frog eases there (6% of the way a frame); the middle and the place it heads for win ties.
    static readonly Dictionary<Collidable, Vector3> seen = new Dictionary<Collidable, Vector3>();
    static void Surf(Func<bool> done, Func<GameObject> target, int frames = 5000)
    {
        Assert.True(Until(() =>
        {
            Vector2 frog = Frogo.getMe().coordinates;
            Collidable[] hurting = DroneList.elements.Where(d => d.getState() == "attackAnimation")
                .Concat<Collidable>(StringInstanceMap.map.Values.OfType<LaserCollidable>().Where(l => l.active)).ToArray();
            var coming = hurting.Where(c => seen.ContainsKey(c) && seen[c].z < Time.frameCount)
                .Select(c => (at: c.coordinates, step: (c.coordinates - (Vector2)seen[c]) / (Time.frameCount - seen[c].z))).ToList();
            foreach (Collidable c in DroneList.elements.Concat(hurting)) seen[c] = new Vector3(c.coordinates.x, c.coordinates.y, Time.frameCount);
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
        ToTheBoss("01", "06");
        LevelOneBoss boss = Boss<LevelOneBoss>("endgegner_01_ani");
        GameObject eye = GameObject.FindGameObjectWithTag("FirstBossAuge");
        Assert.Equal("sleep", boss.getState());
        Shoot(eye.transform.position);
        Assert.Equal(4, boss.hitpoints);
        Assert.True(Fight(() => boss.healthBar, () => null)); // two strikes of its arm, then the eye opens
        Fight(() => boss.getState() == "dead", () => boss.invincible ? null : eye);
        Assert.False(boss.healthBar);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void TheSecondBossBaresItsHandsWhenBothEyesAreHitAndDiesWhenTheyAreDown()
    {
        ToTheBoss("02", "09");
        LevelTwoBoss boss = Boss<LevelTwoBoss>("endgegner_02_ani");
        Assert.Equal("sleep", boss.getState());
        Assert.True(boss.eyes.Values.Concat(boss.arms.Values).All(p => p.instance.invincible));
        SecondBossCollidable[] parts = boss.eyes.Values.Concat(boss.arms.Values).Select(p => p.instance).ToArray();
        Assert.True(Fight(() => !boss.gameObject, () => parts.FirstOrDefault(p => !p.invincible && p.active)?.gameObject));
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
        Fight(() => boss.healthBar, () => null);
        // Until it dies, having shot at the frog.
        Fight(() => (shotAt |= DroneList.elements.Any(d => d is ThirdBossProjectile)) && boss.getState() == "dying", () => boss.invincible ? null : levers[shot++ % 2]);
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
        Assert.True(Fight(() => !boss.gameObject, () => boss.invincible ? null : eye));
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
        Surf(() => boss.getState() == "dead", () => boss.invincible ? null : head);
        Assert.False(boss.healthBar);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
    }

    [Fact]
    public void AnIntermediateEnemyFliesInBeforeTheSecondaryCameraIsEatenAndItsLighterVariantsCome()
    {
        ToTheBoss("01", "02");
        BumbleBeeBoss bee = DroneList.elements.OfType<BumbleBeeBoss>().Single(d => d.spawnerName == "DroneSpawner_21");
        Camera second = GameObject.Find("SecondaryCam").GetComponent<Camera>();
        Assert.True(Until(() => second.enabled));
        Assert.True(bee.invincible);
        Assert.True(Until(() => !second.enabled));
        bool eaten = false;
        Observer.getInstance().registerListener("eatinterenemy", this, () => eaten = true);
        Fight(() => eaten && !bee.gameObject, () => null);
        Assert.True(Until(() => MovingContainer.getInstance().moving));
        Assert.True(Until(() => DroneList.elements.Any(d => d is BumbleBee && d.spawnerName == "BumbleBee_139")));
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
        Surf(() => (shot |= DroneList.elements.Any(d => d is IntermediateEnemyProjectile)) && eaten, () => null);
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
        Surf(() =>
        {
            if (boss.gameObject && !boss.invincible && ways.Count < 26 - boss.hitpoints) ways.Add(boss.behaviours[0]);
            return ended;
        }, () => null, 20000);
        Assert.All(ways.Zip(ways.Skip(1)), w => Assert.NotSame(w.First, w.Second));
        Assert.NotNull(GameObject.Find("feuerwerk(Clone)"));
        Assert.True(Menu.showCredits);
    }
}
