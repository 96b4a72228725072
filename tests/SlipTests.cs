/*
 * Builds only what each check needs, either on a fresh start with hand-made GameObjects or on a
 * booted saved game, then calls the game code directly. Bomb and bee checks look at the keys of an
 * event's listener dictionary in Observer's eventMap after the object is cleared or has died.
 * Other checks look at the sidekick's actions, or at an achievement's state or gots after one
 * event.
 */
using UnityEngine;
using Xunit;

// Slips that gave wrong results (issue 12), by job: bombs (17), damage and death (12), achievements (21).
public class SlipTests
{
    // Globals (world stats) and GUIFuck (the achievement popup), as in ProgressTests.
    static void Awake()
    {
        new GameObject("GUIFuck").AddComponent<GUIFuck>();
        new GameObject("Globals").AddComponent<Globals>();
    }

    // A drone object with its first child, the sprite.
    static GameObject DroneObject(string name)
    {
        GameObject g = new GameObject(name);
        // The sprite carries a MeshRenderer and a DroneBehaviour and becomes child 0, which the
        // bee test reaches through GetChild(0).
        new GameObject("sprite", typeof(MeshRenderer), typeof(DroneBehaviour)).transform.parent = g.transform;
        return g;
    }

    // Bombs (job 17)

    [Fact]
    public void TheBombHintComesOnce()
    {
        Fresh.Start();
        new GameObject("Enemies");
        // The sidekick's renderer sits under AdamsSidekick; Sidekick.getInstance supplies the
        // actions checked below.
        new GameObject("sidekick", typeof(MeshRenderer)).transform.parent = new GameObject("AdamsSidekick").transform;
        // Two bombs are initialised, and the sidekick must hold exactly one "appearing" action.
        for (int i = 0; i < 2; i++)
        {
            GameObject g = new GameObject("SuicideBomberKanalisationBomb");
            new GameObject("bomb", typeof(MeshRenderer)).transform.parent = g.transform;
            new SuicideBomberKanalisationBomb().init(g);
        }
        Assert.Single(Sidekick.getInstance().actions, a => a.label == "appearing");
    }

    [Fact]
    public void ClearedBombsStopListeningForTheDetonation()
    {
        Host.BootSaved();
        GameObject g = new GameObject("AdamsBomb", typeof(MeshRenderer), typeof(Bomb));
        g.transform.parent = new GameObject("BombPanel").transform;
        g.tag = "bomb";
        Bomb bomb = g.GetComponent<Bomb>();
        // The bomb is picked before all bombs are cleared; afterwards it must not be among
        // detonateBomb's listener keys.
        bomb.pick();
        BombPanelSet.getInstance().destroyAllBombs();
        Assert.DoesNotContain(bomb, Observer.getInstance().eventMap["detonateBomb"].dic.Keys);
    }

    [Fact]
    public void AnEatenBumbleBeeStopsListeningForBombs()
    {
        Host.BootSaved("01", "03");
        GameObject g = DroneObject("BumbleBee");
        // Child 0's renderer gets two materials with null shaders before the bee's init.
        g.transform.GetChild(0).renderer.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        BumbleBee bee = new BumbleBee();
        bee.init(g);
        // After die, the bee must be among neither bombPicked's nor detonateBomb's listener keys.
        bee.die();
        Assert.DoesNotContain(bee, Observer.getInstance().eventMap["bombPicked"].dic.Keys);
        Assert.DoesNotContain(bee, Observer.getInstance().eventMap["detonateBomb"].dic.Keys);
    }

    // Damage, healing and death (job 12)

    [Fact]
    public void AfterADeathByFireTheNextJumpIsNotByFlames()
    {
        Host.BootSaved("01", "03");
        Host.Tap("contGameTex");
        // burning is set before game over; after the menu tap, try again and three frames,
        // jumpIntoTheWater(1) must earn achievement 24.
        Frogo.getMe().burning = true; // the frog touched fire steam, as FireBehaviour does
        Globals.gameOver();
        Host.Do("tap 20 20");
        Host.Tap("tryAgainTex");
        Host.Do("frames 3");
        Frogo.getMe().jumpIntoTheWater(1);
        Host.Do("frames 3");
        Assert.True(Achievements.getInstance().getAchievement("24").state);
    }

    // Achievements (job 21)

    [Fact]
    public void TwoBugsCaughtAtOnceEarnTheirAchievement()
    {
        Fresh.Start();
        // Ten frames run before Awake; one mayIDie call leaves achievement 13 unset, and a second
        // one in the same frame sets it.
        Player.Frames(10);
        Awake();
        EnemyDeathCoordinator.getInstance().mayIDie();
        Assert.False(Achievements.getInstance().getAchievement("13").state);
        EnemyDeathCoordinator.getInstance().mayIDie();
        Assert.True(Achievements.getInstance().getAchievement("13").state);
    }

    [Fact]
    public void AKnockBackCountsWithSoundEffectsOff()
    {
        Host.BootSaved();
        Globals.sfxEnabled = false;
        Tongue tongue = Tongue.getInstance();
        tongue.isCollidable = true;
        tongue.target = tongue.root;
        // The target stays at the root while the tip lies 40 units along -z from it.
        tongue.tip = tongue.root + new Vector3(0, 0, -40);
        // A drone at the tip, off the aimed point and far from the frog.
        Drone drone = new Drone { collisionRadius = 9 };
        // The drone's coordinates are the tip's x and z negated, plus the frog's; with a tip at x
        // 0, z -40, that is 40 units along y from the frog.
        drone.coordinates = new Vector2(-tongue.tip.x, -tongue.tip.z) + Frogo.getMe().coordinates;
        StringInstanceMap.addObject(new GameObject("Drone"), drone);
        // One collision with sfx off must still add one got to achievement 21.
        tongue.collides(drone);
        Assert.Equal(1, Achievements.getInstance().getAchievement("21").gots);
    }

    [Fact]
    public void OnlyFoodSpawnsCountAsFood()
    {
        Host.BootSaved();
        int food = Achievements.getInstance().getAchievement("22").gots;
        // Prototypes for both spawn types are set before cloning; after one clone of each,
        // achievement 22's gots must rise by exactly one.
        SpawnerProperties.getInstance().prototypes[typeof(SuicideBomber)] = DroneObject("AdamsSuicideBomber");
        SpawnerProperties.getInstance().prototypes[typeof(Fly)] = DroneObject("AdamsFly");
        new SuicideBomber().clone(new Vector3(1, 1, 0));
        new Fly().clone(new Vector3(1, 1, 0));
        Assert.Equal(food + 1, Achievements.getInstance().getAchievement("22").gots);
    }
}
