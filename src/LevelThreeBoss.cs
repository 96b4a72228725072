/*
 * Runs a boss enemy as a chain of coroutine states kept in actions[0]. It sleeps until a "stop"
 * event arrives, then wakes, shows a health bar and idles until myEnemies reaches zero. After that
 * it repeats the "schiessen" attack, which is the only window in which it is not invincible, and
 * fires a projectile when the player is close horizontally. Fire-hit events call hitByFire, which
 * leads to doHitMe and then either die or survivedAHit. The invincible, isSchlaging, first and
 * stoplaughing flags are shared between the event handlers and the routines.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class LevelThreeBoss : Boss
{
    /// <summary>
    /// Set at the end of init, so it holds the boss that was initialized most recently.
    /// </summary>
    [System.NonSerialized] public static LevelThreeBoss instance;
    public GameObject bossObject;
    public bool stoplaughing;
    public int myEnemies;
    public bool first;
    public bool isSchlaging;
    public GameObject healthBar;
    public GameObject shield;
    public SpriteAnimator shieldAnimator;
    /// <summary>
    /// The first call speaks through the Sidekick. spawnProjectile then swaps it for a no-op, so
    /// the line is said once per boss.
    /// </summary>
    public Boo.Lang.ICallable sayFun;

    public LevelThreeBoss()
    {
        this.sayFun = new Callback(new Action<string>(Sidekick.getInstance().appearSayDisappear));
    }

    public override void init(GameObject g)
    {
        base.init(g);
        // The root seven levels up carries the animations, the audio clips and the arena's
        // OIl_Fire effect.
        this.bossObject = this.gameObject.transform.parent.parent.parent.parent.parent.parent.parent.gameObject;
        this.maxHitpoints = 17;
        this.hitpoints = (int) this.maxHitpoints;
        this.collisionRadius = 20f;
        this.innerCollisionRadius = 20f;
        this.stoplaughing = false;
        // The "stop" event ends the sleep loop by clearing first, then announces flyAway and
        // startHebel.
        Observer.getInstance().registerListener("stop", this, new Callback(new Action(() =>
        {
            this.first = false;
            Observer.getInstance().fireEvent("flyAway");
            Observer.getInstance().fireEvent("startHebel");
        })));
        this.myEnemies = 0;
        this.first = true;
        this.isSchlaging = false;
        this.invincible = true;
        this.points = 50;
        // Must run before hitMe, which reads shieldAnimator.props.
        this.initShieldStuff(g);
        this.setPlaceOnFire(false);
        Globals.enemyCounter -= this.points;
        Observer.getInstance().registerListener("thirdbossfirehit-1", this, new Callback(new Action(() => this.hitByFire("links"))));
        Observer.getInstance().registerListener("thirdbossfirehit1", this, new Callback(new Action(() => this.hitByFire("rechts"))));
        this.bossObject.animation["shoota"].layer = 2;
        this.bossObject.animation["shoota"].AddMixingTransform(GameObject.Find("druese_01").transform);
        // The sleeping node adopts the next node only when its label is "startRoutine", so sends
        // with any other label are dropped while asleep.
        this.actions[0].send(new ActionNode("sleep",
            new Callback(new Func<ActionNode, IEnumerator>(this.sleep)),
            new Callback(new Action<ActionNode>((ActionNode action) => { if (action.label == "startRoutine") this.actions[0] = action; }))));
        LevelThreeBoss.instance = this;
    }

    public virtual void setMeOnFire(bool active)
    {
        // Reads the OIl_Fire under the boss's own parent, whereas setPlaceOnFire reads the one
        // under bossObject.
        Component[] emitters = this.gameObject.transform.parent.Find("OIl_Fire").GetComponentsInChildren(typeof(ParticleEmitter));
        for (int i = 0; i < emitters.Length; i++)
        {
            ((ParticleEmitter) emitters[i]).emit = active;
        }
        Light lite = (Light) this.gameObject.transform.parent.Find("OIl_Fire").GetComponentInChildren(typeof(Light));
        lite.enabled = active;
    }

    public virtual void setPlaceOnFire(bool active)
    {
        Component[] emitters = this.bossObject.transform.Find("OIl_Fire").GetComponentsInChildren(typeof(ParticleEmitter));
        for (int i = 0; i < emitters.Length; i++)
        {
            ((ParticleEmitter) emitters[i]).emit = active;
        }
        if (active)
        {
            Globals.playClipByName(this.bossObject, "fire", true);
        }
        else
        {
            Globals.stopClipByName(this.bossObject, "fire");
        }
        Light lite = (Light) this.bossObject.transform.Find("OIl_Fire").GetComponentInChildren(typeof(Light));
        lite.enabled = active;
    }

    public virtual void hitByFire(string dir)
    {
        // Hits that land while invincible are ignored. invincible is cleared only during the
        // middle of schlagen.
        if (!this.invincible)
        {
            Globals.playClipByName(this.bossObject, "endgegner3_3");
            Globals.playClipByName(this.bossObject, "feuer_treffer_schlange");
            this.setMeOnFire(true);
            // Worked example: at 17 hitpoints a hit leaves 15, and survivedAHit removes one more
            // to leave 14. A fire hit the boss survives therefore costs 3.
            this.hitpoints -= 2;
            this.doHitMe();
        }
    }

    public override void startAttack()
    {
    }

    /// <summary>
    /// Both the sleep handler and the hit handler accept a node labelled "startRoutine", so this
    /// call returns the boss to idle from either state.
    /// </summary>
    public virtual void startRoutine()
    {
        this.isSchlaging = false;
        this.actions[0].send(new ActionNode("startRoutine", new Callback(new Func<ActionNode, IEnumerator>(this.idle))));
    }

    public virtual void spawnProjectile()
    {
        this.bossObject.animation.Play("shoota");
        Globals.playClipByName(this.bossObject, "slimeball_shoot");
        this.sayFun.Call(new object[] { "quick" });
        // The "quick" line is spoken on the first projectile only.
        this.sayFun = new Callback(new Action<string>((string name) => { }));
        ((Drone) new ThirdBossProjectile()).clone(this.gameObject.transform.position + new Vector3(0f, 0f, 0f));
    }

    public virtual IEnumerator schlagen()
    {
        // When the game is paused the attack pass ends at once; animate starts a fresh pass on the
        // next frame.
        if (Globals.paused)
        {
            yield return null;
            yield break;
        }
        this.bossObject.animation.Play("schiessen", PlayMode.StopAll);
        // This is the vulnerable window, which closes at the 85% mark or when doHitMe sets
        // invincible again.
        this.invincible = false;
        while (this.bossObject.animation["schiessen"].time < this.bossObject.animation["schiessen"].length * 0.15f)
        {
            yield return null;
        }
        // Between 15% and 85% of the clip, a projectile fires each time the player enters range.
        // Range means the boss x is within 12 of the player x divided by 3. For example, boss x 5
        // and player x 30 gives 30/3 = 10 and a gap of 5, so one shot fires. isSchlaging blocks
        // further shots until the player leaves range.
        while (this.bossObject.animation["schiessen"].time < this.bossObject.animation["schiessen"].length * 0.85f)
        {
            if (!(Mathf.Abs(this.coordinates.x - Frogo.getMe().coordinates.x / 3f) >= 12f))
            {
                if (!this.isSchlaging)
                {
                    this.isSchlaging = true;
                    this.spawnProjectile();
                }
            }
            else if (this.isSchlaging)
            {
                this.isSchlaging = false;
            }
            if (Globals.paused)
            {
                yield return null;
                yield break;
            }
            yield return null;
        }
        // Restores invincibility and resets the range trigger for the next pass.
        this.invincible = true;
        this.isSchlaging = false;
        Globals.stopClipByName(this.bossObject, "endgegner3_2");
        yield return null;
    }

    public virtual IEnumerator animate(ActionNode action)
    {
        // Restarts schlagen forever and yields once per step. The loop stops only when actions[0]
        // is replaced by the hit handler set up in idle.
        for (;;)
        {
            IEnumerator routine = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.schlagen());
            while (routine.MoveNext())
            {
                yield return null;
            }
        }
    }

    public override Drone getNew()
    {
        return new LevelThreeBoss();
    }

    public override int getDamage()
    {
        return (int) this.damage;
    }

    public override Vector3 transformToNaturalCoords()
    {
        // Caches zValue and coordinates, which schlagen and treffer later compare.
        this.zValue = this.getZValue();
        this.coordinates = this.getAbstractCoords(this.gameObject.transform.position);
        return this.gameObject.transform.position;
    }

    public override void die()
    {
        this.setMeOnFire(false);
        this.setPlaceOnFire(true);
        Globals.playClipByName(this.bossObject, "endgegner3_2");
        // Assigns actions[0] directly instead of calling send, so no handler can refuse the dying
        // state.
        this.actions[0] = new ActionNode("dying", new Callback(new Func<ActionNode, IEnumerator>(this.dying)));
    }

    public override void dieHard()
    {
        if (this.healthBar != null)
        {
            ((HealthbarBehaviour) this.healthBar.GetComponent(typeof(HealthbarBehaviour))).hide();
        }
        Frogo.getMe().meSays("walt_boss_3_2");
        Observer.getInstance().fireEvent("dieHard");
    }

    public override void hitMe()
    {
        Smash.getInstance().show(1f);
        Smash.getInstance().playSound("hit_zwischengegner");
        // Plays the shield flash on row 1, unless that row is already showing. The registered
        // callback puts the shield back on row 0 in mode 0 and stops the buzz.
        if (!(this.shieldAnimator.props["rowNum"] == 1f))
        {
            this.shieldAnimator.reset();
            this.shieldAnimator.props["rowNum"] = 1f;
            this.shieldAnimator.props["mode"] = 2f;
            this.shieldAnimator.setStaticProps();
            Globals.playClipByName(GameObject.Find("Enemies"), "buzz");
            this.shieldAnimator.registerCallback(new Callback(new Action(() =>
            {
                this.shieldAnimator.props["rowNum"] = 0f;
                this.shieldAnimator.props["mode"] = 0f;
                this.shieldAnimator.setStaticProps();
                this.shieldAnimator.resume();
                Globals.stopClipByName(GameObject.Find("Enemies"), "buzz");
            })));
            this.shieldAnimator.resume();
        }
    }

    public override void doHitMe()
    {
        if (!this.invincible)
        {
            // Set before the hitpoint check so that a second fire hit in the same window is
            // ignored.
            this.invincible = true;
            if (this.hitpoints <= 0)
            {
                // Reaching zero or below resets the spawn time for map "0310" to 3 before dying.
                EnemyProbMap map = SpawnerProperties.getInstance().levelEnemyMap["0310"];
                map.avgEnemySpawnTime = 3;
                this.die();
            }
            else
            {
                this.survivedAHit();
            }
        }
    }

    public virtual IEnumerator treffer()
    {
        int dist = 10;
        string id = "links";
        // The first check keeps "links", so "rechts" is chosen only when x is above 10, and
        // "links" otherwise.
        if (!(this.coordinates.x >= -dist))
        {
            id = "links";
        }
        if (!(this.coordinates.x <= dist))
        {
            id = "rechts";
        }
        this.bossObject.animation.Play("treffer" + id, PlayMode.StopAll);
        while (this.bossObject.animation.isPlaying)
        {
            yield return null;
        }
        // The boss's own flames go out after the "treffer" clip ends.
        this.setMeOnFire(false);
        yield return null;
    }

    public override void survivedAHit()
    {
        this.hitpoints--;
        // The level goes from 1 at full health to 4 at zero. That drops the spawn time from 3/1.25
        // = 2.4 down to 3/1.25^4 ≈ 1.23, so enemies spawn faster as the boss weakens.
        int level = Mathf.FloorToInt(4 - this.hitpoints / this.maxHitpoints * 3);
        EnemyProbMap map = SpawnerProperties.getInstance().levelEnemyMap["0310"];
        map.avgEnemySpawnTime = 3 / Mathf.Pow(1.25f, level);
        // The hit node accepts only "startRoutine", which hitRoutine sends after treffer finishes.
        this.actions[0].send(new ActionNode("hit",
            new Callback(new Func<ActionNode, IEnumerator>(this.hitRoutine)),
            new Callback(new Action<ActionNode>((ActionNode action) => { if (action.label == "startRoutine") this.actions[0] = action; }))));
    }

    public override void badHitMe()
    {
        this.hitMe();
    }

    public override float getZValue()
    {
        // Depth of the boss root measured from the camera.
        return this.bossObject.transform.position.z - Globals.getCam().transform.position.z;
    }

    public virtual void initShieldStuff(GameObject g)
    {
        // Unity's implicit bool test treats a missing or destroyed shield as false, which triggers
        // the lookup again.
        if (!this.shield || this.shieldAnimator == null)
        {
            this.shield = g.transform.Find("shield").gameObject;
            this.setShieldProperties();
            this.shieldAnimator = ((AnimateMe) this.shield.GetComponent(typeof(AnimateMe))).animator;
        }
        // If the animator has no props yet, AnimateMe.Awake is forced and the animator is fetched
        // again.
        if (this.shieldAnimator.props == null)
        {
            ((AnimateMe) this.shield.GetComponent(typeof(AnimateMe))).Awake();
            this.shieldAnimator = ((AnimateMe) this.shield.GetComponent(typeof(AnimateMe))).animator;
        }
    }

    public virtual Dictionary<string, float> setShieldAnimatorProperties()
    {
        // Describes a sheet of 7 columns by 3 rows at 20 fps. Row 0 is the resting look, and hitMe
        // switches to row 1.
        Dictionary<string, float> props = new Dictionary<string, float>();
        props.Add("colCount", 7f);
        props.Add("rowCount", 3f);
        props.Add("rowNum", 0f);
        props.Add("fps", 20f);
        return props;
    }

    public virtual void setShieldProperties()
    {
        Dictionary<string, float> props = this.setShieldAnimatorProperties();
        // Defaults are filled in before the props are stored in the shared map under the shield
        // object.
        AnimatorProperties.getInstance().fillMissingValues(props);
        AnimatorProperties.getInstance().map[this.shield] = props;
    }

    private IEnumerator sleep(ActionNode action)
    {
        this.invincible = true;
        // Replays "schlafen" until the "stop" event clears first.
        while (this.first)
        {
            this.bossObject.animation.Play("schlafen", PlayMode.StopAll);
            while (this.bossObject.animation.isPlaying)
            {
                yield return null;
            }
        }
        Frogo.getMe().meSays("walt_boss_3_1");
        Globals.playClipByName(this.bossObject, "endgegner3_1");
        this.bossObject.animation.Play("erwachen", PlayMode.StopAll);
        while (this.bossObject.animation.isPlaying)
        {
            yield return null;
        }
        Sidekick.getInstance().appearSayDisappear("snakeFlames");
        // The health bar is created only once, even if the boss wakes again.
        if (this.healthBar == null)
        {
            this.healthBar = (GameObject) UnityEngine.Object.Instantiate(GameObject.Find("HealthbarFrame"));
            ((HealthbarBehaviour) this.healthBar.GetComponent(typeof(HealthbarBehaviour))).show(this, this.gameObject, new Vector3(-6.75f, -0.9f, -9.9f));
        }
        this.startRoutine();
        yield return null;
    }

    private IEnumerator idle(ActionNode action)
    {
        this.invincible = true;
        while (!this.stoplaughing)
        {
            this.bossObject.animation.Play("idle", PlayMode.StopAll);
            while (this.bossObject.animation.isPlaying)
            {
                yield return null;
            }
            // The idle loop ends once myEnemies is zero or less, and a negative count is clamped
            // to 0.
            if (this.myEnemies <= 0)
            {
                this.myEnemies = 0;
                this.stoplaughing = true;
            }
        }
        // Reset so the next idle round laughs again.
        this.stoplaughing = false;
        this.actions[0] = new ActionNode("animate",
            new Callback(new Func<ActionNode, IEnumerator>(this.animate)),
            new Callback(new Action<ActionNode>((ActionNode next) =>
            {
                // The attack node accepts only "hit". It silences "endgegner3_2" and clears
                // isSchlaging before handing over.
                if (next.label == "hit")
                {
                    Globals.stopClipByName(this.bossObject, "endgegner3_2");
                    this.isSchlaging = false;
                    this.actions[0] = next;
                }
            })));
        yield return null;
    }

    private IEnumerator dying(ActionNode action)
    {
        this.dieHard();
        this.bossObject.animation["die"].layer = 2;
        this.bossObject.animation.Play("die", PlayMode.StopAll);
        // Waits on "die" by name, since other layers may keep playing.
        while (this.bossObject.animation.IsPlaying("die"))
        {
            yield return null;
        }
        Observer.getInstance().fireEvent("IntermediateEnemyDied");
        this.showPoints();
        Globals.addToHighscore(this.points);
        Globals.stopClipByName(this.bossObject, "fire");
        // Yields forever so dying remains the final state.
        for (;;)
        {
            yield return null;
        }
    }

    private IEnumerator hitRoutine(ActionNode action)
    {
        // Runs treffer to completion one frame at a time, then returns to idle.
        IEnumerator routine = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(this.treffer());
        while (routine.MoveNext())
        {
            yield return null;
        }
        this.startRoutine();
        yield return null;
    }

    /// <summary>
    /// Adapts a delegate to ICallable through DynamicInvoke, so the args array must match the
    /// delegate's parameters in count and type.
    /// </summary>
    private sealed class Callback : Boo.Lang.ICallable
    {
        private readonly Delegate target;

        public Callback(Delegate target)
        {
            this.target = target;
        }

        public object Call(object[] args)
        {
            return this.target.DynamicInvoke(args);
        }
    }
}
