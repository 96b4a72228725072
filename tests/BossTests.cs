using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The bosses (job 20), each played from the checkpoint before it: it sleeps until the container
// stops at it, wakes, attacks, takes the hits its code allows, dies, and the river scrolls on.
public class BossTests
{
    static bool Until(Func<bool> done, int frames = 5000)
    {
        for (int i = 0; i < frames && !done(); i++) Host.Do("frames 1");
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

    // Until done, the tongue eats the enemies that come and hits the target when there is one; the
    // frog is healed after each hurt (its damage is another job's). True if it was hurt.
    static bool Fight(Func<bool> done, Func<GameObject> target)
    {
        bool hurt = false;
        Assert.True(Until(() =>
        {
            hurt |= Frogo.getMe().hitPoints < Frogo.getMe().maxHitPoints;
            Frogo.getMe().hitPoints = Frogo.getMe().maxHitPoints;
            GameObject t = Globals.enemies.FirstOrDefault(g => g && g.transform.parent.name.Contains("Clone")) ?? target();
            if (t && Tongue.getInstance().getState() == "idle" && Tongue.getInstance().active) Shoot(t.transform.position);
            return done();
        }));
        return hurt;
    }

    static T Boss<T>(string head) where T : Drone { return (T)((DroneBehaviour)GameObject.Find(head).GetComponentInChildren(typeof(DroneBehaviour))).instance; }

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
}
