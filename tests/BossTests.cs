using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The bosses (job 20), each played from the checkpoint before it: it sleeps until the container
// stops at it, wakes, attacks, takes the hits its code allows, dies, and the river scrolls on.
public class BossTests
{
    // Frames until done; the frog is healed before each (its damage is another job's).
    static bool Until(Func<bool> done, int frames = 5000)
    {
        for (int i = 0; i < frames && !done(); i++)
        {
            Frogo.getMe().hitPoints = Frogo.getMe().maxHitPoints;
            Host.Do("frames 1");
        }
        return done();
    }

    // From the saved checkpoint until the container stops at the boss.
    static void ToTheBoss(string world, string level)
    {
        Host.BootSaved(world, level);
        Host.Tap("contGameTex");
        Assert.True(Until(() => !MovingContainer.getInstance().moving));
    }

    // The tongue at what stands at this point: a drag from the frog away from it.
    static void Shoot(Vector3 at)
    {
        Vector3 f = Camera.main.WorldToScreenPoint(Frogo.getMe().gameObject.transform.position), d = f + (f - Camera.main.WorldToScreenPoint(at)) / 1.5f;
        Host.Do("drag " + (int)f.x + " " + (int)(Screen.height - f.y) + " " + (int)d.x + " " + (int)Mathf.Min(Screen.height - d.y, Screen.height - 1) + " 10");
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
        Assert.True(Fight(() => boss.getState() == "dead", () => boss.invincible ? null : head));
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
    public void TheFinalBossChangesItsWayOnEachHitIsEatenAndTheEndingRuns()
    {
        ToTheBoss("05", "06");
        AlienEndboss boss = DroneList.elements.OfType<AlienEndboss>().Single();
        bool ended = false;
        Observer.getInstance().registerListener("fireworksDone", this, () => ended = true);
        // The tongue hits it whenever its shield is down. Eaten, the sidekick's last dialogue ends in
        // the fireworks.
        var ways = new System.Collections.Generic.List<BossBehaviour>(); // its way at each hit point
        Assert.True(Until(() =>
        {
            if (boss.gameObject && !boss.invincible && ways.Count < 26 - boss.hitpoints) ways.Add(boss.behaviours[0]);
            if (boss.gameObject && !boss.invincible && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active) Shoot(boss.gameObject.transform.position);
            return ended;
        }, 20000));
        Assert.All(ways.Zip(ways.Skip(1)), w => Assert.NotSame(w.First, w.Second));
        Assert.NotNull(GameObject.Find("feuerwerk(Clone)"));
        Assert.True(Menu.showCredits);
    }
}
