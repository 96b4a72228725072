/*
 * Runs a boss fight as a chain of action nodes and coroutines, driven mostly by named animation
 * states on the grandparent object. init finds four tentacle components and gives each arm its own
 * copies of the tentacle clips and layers. It hooks observer events and puts a sleep node in front
 * of an endless attackCycle. attackCycle alternates throw rounds (schlagen) with rounds (aggro)
 * that open the shield, extend the arms one second apart and wait until all four have retracted.
 * The fields invincible, tentisDone and each arm's done flag tie these coroutines together. A hit
 * lowers hitpoints only while invincible is false; at zero, die swaps the head node for the dying
 * sequence.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LevelFiveBoss : Boss
{
    public GameObject bossObject;
    public bool stoplaughing;
    public int myEnemies;
    public bool first;
    public bool isSchlaging;
    public GameObject healthBar;
    public GameObject me;
    /// <summary>
    /// Keyed 1 to 4, matching the numeric suffix on the per-arm animation state names and on each
    /// arm's suffix field.
    /// </summary>
    public Dictionary<int, FifthBossTenti> arms;
    public GameObject shield;
    public SpriteAnimator shieldAnimator;
    public int tentisDone;
    /// <summary>
    /// Starts as a wrapper around the sidekick's say call and is swapped for a no-op after the
    /// first use in schlagen.
    /// </summary>
    public Boo.Lang.ICallable sayFun;
    public int timesSchlaged;
    public bool hasBeenInvincibleBefore;

    public LevelFiveBoss()
    {
        // Any single-argument string method can go in through SayCallable, which casts the first
        // call argument back to string.
        sayFun = new SayCallable(Sidekick.getInstance().appearSayDisappear);
    }

    public override void init(GameObject g)
    {
        // The shield has to be found and hidden before base.init runs, because toggleShield
        // dereferences shield.
        var head = GameObject.Find("kopf_fifthboss");
        initShieldStuff(head);
        toggleShield(false);
        base.init(g);
        bossObject = gameObject.transform.parent.parent.gameObject;
        maxHitpoints = 44;
        hitpoints = (int) maxHitpoints;
        collisionRadius = 12;
        points = 50;
        // Removes this boss's 50 points from the global counter at spawn.
        Globals.enemyCounter -= points;
        stoplaughing = false;
        Observer.getInstance().registerListener("stop", this, onStop);
        Observer.getInstance().registerListener("levelmarker0505", this, geflatter);
        myEnemies = 0;
        first = true;
        isSchlaging = false;
        // Starts invulnerable; only aggro (halfway through its animation) and flinch ever clear
        // this.
        setMeInvincible(true);
        actions = new List<ActionNode>();
        // justexec is the receiver for this idle node: a node sent to it is inserted at index 0,
        // so it runs before attackCycle.
        actions.Insert(0, new ActionNode("idle", attackCycle, justexec));
        // Puts sleep at the head, so the boss plays its idle loop until onStop clears first.
        actions[0].send(new ActionNode("sleep", sleep, ignoreAction));
        Observer.getInstance().registerListener("bombPicked", this, onBombPicked);
        Observer.getInstance().registerListener("detonateBomb", this, onDetonateBomb);
        arms = new Dictionary<int, FifthBossTenti>();
        arms[1] = (FifthBossTenti) GameObject.Find("t_links_unten_spitze").transform.GetComponent(typeof (FifthBossTenti
            ));
        arms[2] = (FifthBossTenti) GameObject.Find("t_rechts_unten_spitze").transform.GetComponent(typeof (
            FifthBossTenti));
        arms[3] = (FifthBossTenti) GameObject.Find("t_links_oben_spitze_thing").transform.GetComponent(typeof (
            FifthBossTenti));
        arms[4] = (FifthBossTenti) GameObject.Find("t_rechts_oben_spitze").transform.GetComponent(typeof (FifthBossTenti
            ));
        // Each arm gets its own copy of the three tentacle clips, so its speed, time and mixing
        // transform are kept apart from the other arms. For example, arm 2 hit mid-extension does
        // not reverse arm 3.
        bossObject.animation.AddClip(bossObject.animation["tenti"].clip, "tenti1");
        bossObject.animation.AddClip(bossObject.animation["tenti"].clip, "tenti2");
        bossObject.animation.AddClip(bossObject.animation["tenti"].clip, "tenti3");
        bossObject.animation.AddClip(bossObject.animation["tenti"].clip, "tenti4");
        bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip, "tenti_aussen1");
        bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip, "tenti_aussen2");
        bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip, "tenti_aussen3");
        bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip, "tenti_aussen4");
        bossObject.animation.AddClip(bossObject.animation["tenti_innen"].clip, "tenti_innen1");
        bossObject.animation.AddClip(bossObject.animation["tenti_innen"].clip, "tenti_innen2");
        bossObject.animation.AddClip(bossObject.animation["tenti_innen"].clip, "tenti_innen3");
        bossObject.animation.AddClip(bossObject.animation["tenti_innen"].clip, "tenti_innen4");
        foreach (AnimationState anim in
            (((Animation) bossObject.GetComponentInChildren(typeof (Animation)))))
        {
            // Layers decide precedence between clips playing at once: die (242) over treffer (12)
            // over still (11) over the default 10 over freeze (9), with bodyhinten at 1.
            anim.layer = 10;
            if (anim.name == "treffer1" || anim.name == "treffer2")
            {
                anim.layer = 12;
            }
            if (anim.name == "still")
            {
                anim.layer = 11;
            }
            if (anim.name == "freeze")
            {
                anim.layer = 9;
            }
            if (anim.name == "die")
            {
                anim.layer = 242;
            }
            if (anim.name == "bodyhinten")
            {
                anim.layer = 1;
            }
        }
        // Mixing transforms limit the hit clips to the head hierarchy and freeze to the root bone
        // hierarchy, so they blend with the arm clips instead of replacing them.
        bossObject.animation["treffer1"].AddMixingTransform(GameObject.Find("kopf_fifthboss").transform);
        bossObject.animation["treffer2"].AddMixingTransform(GameObject.Find("kopf_fifthboss").transform);
        bossObject.animation["freeze"].AddMixingTransform(GameObject.Find("root_alien").transform);
        bossObject.animation["back"].speed = 4;
        for (var i = 1; i <= 4; i++)
        {
            var arm = arms[i];
            arm.instance.init(arm.gameObject);
            // The suffix is stored as a string such as "1" and later parsed back in tentacleHit to
            // find the matching state.
            arm.instance.suffix = i + String.Empty;
            arm.suffix = i + String.Empty;
            bossObject.animation["tenti" + i].AddMixingTransform(arm.instance.getParentTransform());
            bossObject.animation["tenti_aussen" + i].AddMixingTransform(arm.instance.parent.transform);
            bossObject.animation["tenti_innen" + i].AddMixingTransform(arm.instance.parent.transform);
            bossObject.animation["still"].AddMixingTransform(arm.instance.parent.transform);
            // Layers per arm: the main tenti clip gets 3*(i+6)+40, so 61, 64, 67 and 70 for arms 1
            // to 4. The aussen and innen clips get 21, 24, 27 and 30, below the main clip.
            bossObject.animation["tenti" + i].layer = 3*(i + 6) + 40;
            bossObject.animation["tenti_aussen" + i].layer = 3*(i + 6);
            bossObject.animation["tenti_innen" + i].layer = 3*(i + 6);
            // Every arm reports collisions through the same tentacleHit, which tells the arms
            // apart by the collidable's suffix.
            arm.fun = new CallableAdapter((FifthBossTentiCollidable t) => { tentacleHit(t); });
            arm.instance.setFun(arm.fun);
            arm.instance.setInvincibility(true);
        }
    }

    public virtual void initShieldStuff(GameObject g)
    {
        // The lookup and property registration run only when a part is missing. Otherwise the
        // existing shield and animator are kept.
        if (shield == null || shieldAnimator == null)
        {
            shield = g.transform.Find("schild").gameObject;
            setShieldProperties();
            shieldAnimator = ((AnimateMe) shield.GetComponent(typeof (AnimateMe))).animator;
        }

        // If the animator has no props yet, Awake is called by hand so the animator is filled
        // before props are read.
        if (shieldAnimator.props == null)
        {
            ((AnimateMe) shield.GetComponent(typeof (AnimateMe))).Awake();
            shieldAnimator = ((AnimateMe) shield.GetComponent(typeof (AnimateMe))).animator;
        }
    }

    public virtual void tentacleHit(FifthBossTentiCollidable tenti)
    {
        var suffix = int.Parse(tenti.suffix);
        // Hits only count while the arm's own tenti state is playing; retracted arms ignore
        // collisions.
        if (!bossObject.animation.IsPlaying("tenti" + suffix)) return;
        Smash.getInstance().show(1.0f);
        Smash.getInstance().playSound("hit_zwischengegner");
        // Each hit takes 1.2 off the playback speed. Example: extendTentacle sets speed to 1, so
        // one hit gives -0.2. That is negative and above -3, so a retract is sent. Once
        // retractHitTentacle sets -15, later hits fall under the -3 bound and return here.
        bossObject.animation["tenti" + tenti.suffix].speed = bossObject.animation["tenti" + tenti.suffix].speed - 1.2f;
        if (Globals.debug()) Debug.Log("tentaclehit");
        if (bossObject.animation["tenti" + tenti.suffix].speed >= 0 ||
            bossObject.animation["tenti" + tenti.suffix].speed <= -3 || tenti.actions[0] == null) return;
        // The parsed suffix is captured so the retract coroutine gets a fixed int rather
        // than reading tenti.suffix later.
        tenti.actions[0].send(new ActionNode("tentiback", action => retractHitTentacle(tenti, suffix)));
    }

    private IEnumerator retractHitTentacle(FifthBossTentiCollidable tenti, int suffix)
    {
        tenti.toggleShield(false);
        // Plays the state backwards from its current time at fifteen times normal speed.
        bossObject.animation["tenti" + suffix].speed = -15;
        bossObject.animation.Play("tenti" + suffix);
        bossObject.animation.Play("tenti_aussen" + suffix);
        while (bossObject.animation.IsPlaying("tenti" + suffix))
        {
            // freeze is replayed every frame while the arm moves, keeping the root pose held on
            // its lower layer.
            bossObject.animation.Play("freeze");
            yield return null;
        }
        // The done flag makes sure each arm adds to tentisDone only once per round, even if both
        // the hit retract and the normal withdraw finish.
        if (tenti.done == 0)
        {
            tenti.done = 1;
            tentisDone = tentisDone + 1;
        }
        yield return null;
    }

    /// <summary>
    /// Does the same closing steps as the end of aggro: tentacle clips are frozen at speed 0 and
    /// back is played. The per-arm done flags are then reset for the next round.
    /// </summary>
    public virtual IEnumerator tentiWrapUp()
    {
        foreach (AnimationState anim in
            (((Animation) bossObject.GetComponentInChildren(typeof (Animation)))))
        {
            if (anim.name.StartsWith("tenti"))
            {
                // Speed 0 holds every tentacle state in its current pose rather than stopping it.
                anim.speed = 0;
            }
        }

        setMeInvincible(true);
        bossObject.animation.Play("back");
        bossObject.animation.Stop("still");
        bossObject.animation.Stop("freeze");
        for (var ii = 1; ii <= 4; ++ii)
        {
            bossObject.animation.Stop("tenti_aussen" + ii);
        }
        var halfway = 0;
        toggleShield(false);
        while (bossObject.animation.IsPlaying("back"))
        {
            if ((halfway == 0 && (bossObject.animation["back"].time > (0.5f*(bossObject.animation["back"].length)))))
            {
                setMeInvincible(true);
                halfway = 1;
            }
            yield return null;
        }
        for (var i = 1; i <= 4; i++)
        {
            var tenti = arms[i].instance;
            tenti.done = 0;
            tenti.toggleShield(false);
        }
    }

    public override void startAttack()
    {
    }

    public override void setMeInvincible(bool b)
    {
        invincible = b;
    }

    public virtual void toggleShield(bool b)
    {
        shield.renderer.enabled = b;
    }

    public virtual void setInvincibility(bool state)
    {
        setMeInvincible(state);
        // Uses the Unity object truth test, which is false for a null or destroyed shield.
        if ((bool) shield)
        {
            if (shieldAnimator == null || shieldAnimator.props == null) initShieldStuff(gameObject);
            if (shieldAnimator.props != null)
                if (invincible)
                {
                    // Picks the sprite-sheet row: row 0 while invincible, row 2 otherwise. Row 2
                    // is also the default set in setShieldAnimatorProperties.
                    shieldAnimator.props["rowNum"] = 0;
                    shieldAnimator.setStaticProps();
                }
                else
                {
                    shieldAnimator.props["rowNum"] = 2;
                    shieldAnimator.setStaticProps();
                }
        }
    }

    public virtual IEnumerator schlagen()
    {
        // While paused, the whole throw round is skipped after one frame, and attackCycle moves on
        // to aggro.
        if (Globals.paused)
        {
            yield return null;
            yield break;
        }
        string id = null;
        for (var i = 0; i < 4; ++i)
        {
            // The projectile count grows as health falls: 4 minus three times the health fraction,
            // floored. At 44 of 44 that is 4-3 = 1. At 22 it is 2.5, floored to 2. At 1 it is
            // about 3.93, floored to 3.
            spawnProjectile(Mathf.FloorToInt(4 - hitpoints/maxHitpoints*3));
            if (i == 1)
            {
                // Fires on the second throw only. Swapping in a no-op afterwards means the line is
                // spoken at most once per boss instance.
                sayFun.Call(new object[] {"larves"});
                sayFun = new SayCallable(name => { });
            }
            // Range with int bounds excludes the upper bound, so r is 1 to 4 and picks one of four
            // throw clips.
            var r = UnityEngine.Random.Range(1, 5);
            id = string.Empty;
            float mindist = 30;
            // The clip variant follows the player's offset from its standard position: more than
            // 30 to the right adds "_rechts", more than 30 to the left adds "_links", otherwise
            // none. Example: "werfen3_links".
            if ((Frogo.getMe().coordinates.x > Frogo.getMe().standardCoords.x + mindist)) id = "_rechts";
            if (Frogo.getMe().coordinates.x < Frogo.getMe().standardCoords.x - mindist) id = "_links";
            if (Globals.debug()) Debug.Log("werfen" + r + id);
            Globals.playClipByName(bossObject, "endgegner5_werfen");
            bossObject.animation.Play("werfen" + r + id);
            isSchlaging = true;
            while (bossObject.animation.IsPlaying("werfen" + r + id)) yield return null;
            isSchlaging = false;
        }
        timesSchlaged++;
        yield return null;
    }

    public virtual IEnumerator doTentacles()
    {
        for (var i = 1; i <= 4; ++i)
        {
            // Starts arms one to four in turn, one second apart. During each second the head
            // action of arms 1 to 3 is advanced once per frame.
            doTentiAction(i);
            float start = Time.time;
            while (Time.time < start + 1.0f)
            {
                for (var ii = 1; ii <= 3; ++ii)
                {
                    var t = arms[ii];
                    t.instance.actions[0].next();
                }
                yield return null;
            }
        }
        yield return null;
    }

    public virtual IEnumerator aggro()
    {
        if (Globals.paused)
        {
            yield return null;
            yield break;
        }
        Globals.playClipByName(bossObject, "endgegner5_angry");
        bossObject.animation.Play("aggro");
        var opened = 0;
        while (bossObject.animation.IsPlaying("aggro"))
        {
            // The shield opens and the boss turns vulnerable once the aggro clip is more than
            // halfway through.
            if ((opened == 0 && (bossObject.animation["aggro"].time > (0.5f*(bossObject.animation["aggro"].length)))))
            {
                setMeInvincible(false);
                toggleShield(true);
                opened = 1;
            }
            yield return null;
        }
        foreach (AnimationState anim in
            (((Animation) bossObject.GetComponentInChildren(typeof (Animation)))))
        {
            if (anim.name.StartsWith("tenti"))
            {
                // Tentacle states were left at speed 0 by the last round, so they are set back to
                // 1 before the arms move.
                anim.speed = 1;
            }
        }

        var tentacles = doTentacles();
        // The nested coroutine is stepped by hand, so its yields become one-frame waits here.
        while (tentacles.MoveNext())
        {
            yield return null;
        }
        bossObject.animation.Play("still");
        bossObject.animation.Play("bodyhinten");
        while (tentisDone < 4) yield return null;
        tentisDone = 0;
        bossObject.animation.Play("back");
        foreach (AnimationState anim in
            (((Animation) bossObject.GetComponentInChildren(typeof (Animation)))))
        {
            if (anim.name.StartsWith("tenti"))
            {
                anim.speed = 0;
            }
        }
        bossObject.animation.Stop("still");
        bossObject.animation.Stop("freeze");
        for (var ii = 1; ii <= 4; ++ii)
        {
            bossObject.animation.Stop("tenti_aussen" + ii);
        }
        var closed = 0;
        while (bossObject.animation.IsPlaying("back"))
        {
            // Mirrors the opening: the shield closes and invincibility comes back halfway through
            // the back clip.
            if ((closed == 0 && (bossObject.animation["back"].time > (0.5f*(bossObject.animation["back"].length)))))
            {
                setMeInvincible(true);
                toggleShield(false);
                closed = 1;
            }
            yield return null;
        }
        setMeInvincible(true);
        toggleShield(false);
        for (var i = 1; i <= 4; i++)
        {
            var tenti = arms[i].instance;
            tenti.done = 0;
            tenti.toggleShield(false);
        }
        yield return null;
    }

    public virtual void spawnProjectile(int amount)
    {
        // Counts down to zero; an amount of 0 spawns nothing.
        for (; amount != 0; amount--)
        {
            // Each projectile is made by cloning a fresh prototype with the vector (-1, -1, -1).
            new SuicideBomberWabenhoehle().clone(new Vector3(-1, -1, -1));
        }
    }

    public override Drone getNew()
    {
        return new LevelFiveBoss();
    }

    public override int getDamage()
    {
        return (int) damage;
    }

    public override void die()
    {
        // Only the head node is replaced, so the current attack or flinch node stops being the
        // running one.
        actions[0] = new ActionNode("dying", dying);
    }

    public override void dieHard()
    {
        // Listeners are removed here so that stop, marker and bomb events no longer reach a dead
        // boss.
        Observer.getInstance().fireEvent("IntermediateEnemyDied");
        Observer.getInstance().fireEvent("dieHard");
        Observer.getInstance().deregisterListener("bombPicked", this);
        Observer.getInstance().deregisterListener("detonateBomb", this);
        Observer.getInstance().deregisterListener("stop", this);
        Observer.getInstance().deregisterListener("levelmarker0505", this);
        Globals.stopClipByName(bossObject, "endgegner5_larvae");
        Globals.stopClipByName(bossObject, "endgegner5_geflatter");
        invincible = true;
        Sidekick.getInstance().appearSayDisappear("dont_let_him_escape");
        actions[0] = new ActionNode("dead", dead);
    }

    public override void doHitMe()
    {
        if (!invincible)
        {
            // One point per hit, so a boss at full health takes 44 hits while vulnerable.
            hitpoints -= 1;
            if (hitpoints <= 0)
            {
                if (healthBar != null) ((HealthbarBehaviour) healthBar.GetComponent(typeof (HealthbarBehaviour))).hide();
                toggleShield(false);
                die();
            }
            else survivedAHit();
        }
    }

    public override void hitMe()
    {
        doHitMe();
    }

    public virtual Dictionary<string, float> setShieldAnimatorProperties()
    {
        var values = new Dictionary<string, float>();
        values.Add("colCount", 7);
        values.Add("rowCount", 3);
        values.Add("rowNum", 2);
        values.Add("fps", 20);
        return values;
    }

    public virtual void setShieldProperties()
    {
        var values = setShieldAnimatorProperties();
        AnimatorProperties.getInstance().fillMissingValues(values);
        AnimatorProperties.getInstance().map[shield] = values;
    }

    public override void survivedAHit()
    {
        // The flinch node's receiver handles a new flinch sent while one is running. It copies the
        // node below over the head, advances that node once and re-sends the flinch, so the new
        // flinch goes in through that node's receiver.
        actions[0]
            .send(new ActionNode("zusammenzucken", flinch, action =>
            {
                if (action.label == "zusammenzucken")
                {
                    actions[0] = actions[1];
                    actions[0].next();
                    actions[0].send(action);
                }
            }));
    }

    public override void badHitMe()
    {
        doHitMe();
    }

    internal void onStop()
    {
        // Only the stop event of the world 05, level 05 marker wakes the boss. Clearing first ends
        // the sleep loop.
        if (MovingContainer.getInstance().lastLevelMarker.world == "05" &&
            MovingContainer.getInstance().lastLevelMarker.level == "05")
        {
            if ((bool) gameObject)
            {
                first = false;
                Observer.getInstance().fireEvent("flyAway");
                Globals.playClipByName(bossObject, "endgegner5_larvae", true);
                Frogo.getMe().meSays("walt_boss_5_1");
            }
            else if (Globals.debug()) Debug.Log("fifthboss has no go");
        }
    }

    internal void geflatter()
    {
        Globals.playClipByName(bossObject, "endgegner5_geflatter", true);
    }

    internal IEnumerator attackCycle(ActionNode action)
    {
        for (;;)
        {
            // Loops forever; only die replacing the head node ends it.
            var attack = schlagen();
            while (attack.MoveNext()) yield return null;
            var rage = aggro();
            while (rage.MoveNext()) yield return null;
        }
    }

    internal void doTentiAction(int i)
    {
        var arm = arms[i];
        arm.instance.toggleShield(true);
        arm.instance.setInvincibility(false);
        if (Globals.debug()) Debug.Log("dotentiaction");
        // Each activation rebuilds the arm's action list: an endless idle node at the bottom, with
        // the tenti node inserted above it.
        arm.instance.actions = new List<ActionNode>();
        arm.instance.actions.Add(new ActionNode("idle", tentiIdle, action => arm.instance.actions.Insert(0, action)));
        arm.instance.actions.Insert(0, new ActionNode("tenti", action => extendTentacle(arm, i), action =>
        {
            // The tenti node accepts only "tentiback" and puts it in place as the new head. Other
            // sent nodes are dropped.
            if (action.label == "tentiback") arm.instance.actions[0] = action;
        }));
    }

    private IEnumerator extendTentacle(FifthBossTenti arm, int i)
    {
        if (Globals.debug()) Debug.Log("doingdotentiaction");
        var anim = bossObject.animation["tenti" + i];
        anim.speed = 1;
        bossObject.animation.Play("tenti" + i);
        bossObject.animation.Play("tenti_innen" + i);
        while (bossObject.animation.IsPlaying("tenti" + i))
        {
            bossObject.animation.Play("freeze");
            yield return null;
        }
        // After full extension the arm sends itself the withdraw node, which the receiver above
        // makes the head.
        arm.instance.actions[0].send(new ActionNode("tentiback", action => withdrawTentacle(arm, i)));
        yield return null;
    }

    private IEnumerator withdrawTentacle(FifthBossTenti arm, int i)
    {
        arm.instance.toggleShield(false);
        var anim = bossObject.animation["tenti" + i];
        anim.speed = -15;
        // Unlike the hit retract, the withdraw starts from the clip's end, so the whole extension
        // is played backwards.
        anim.time = anim.length;
        bossObject.animation.Play("tenti" + i);
        bossObject.animation.Play("tenti_aussen" + i);
        while (bossObject.animation.IsPlaying("tenti" + i))
        {
            bossObject.animation.Play("freeze");
            yield return null;
        }
        if (arm.instance.done == 0)
        {
            arm.instance.done = 1;
            tentisDone = tentisDone + 1;
        }
        yield return null;
    }

    internal IEnumerator tentiIdle(ActionNode action)
    {
        for (;;) yield return null;
    }

    internal void justexec(ActionNode action)
    {
        // A flinch is refused while the boss is invincible; any other node is put in front of the
        // current head.
        if (action.label != "zusammenzucken" || !invincible) actions.Insert(0, action);
    }

    internal IEnumerator sleep(ActionNode action)
    {
        while (first)
        {
            bossObject.animation.Play("idle");
            while (bossObject.animation.IsPlaying("idle")) yield return null;
            // The health bar is created once, on the first idle loop that finds none, at offset
            // (-7, -14, 0) from this object.
            if (healthBar == null)
            {
                healthBar = (GameObject) UnityEngine.Object.Instantiate(GameObject.Find("HealthbarFrame"));
                ((HealthbarBehaviour) healthBar.GetComponent(typeof (HealthbarBehaviour))).show(this, gameObject,
                    new Vector3(-7, -14, 0));
            }
        }
        yield return null;
    }

    internal void ignoreAction(ActionNode action)
    {
    }

    internal void onBombPicked()
    {
        try
        {
            // Saves the state before the bomb so that onDetonateBomb makes the boss vulnerable
            // again only if it was vulnerable at pickup.
            hasBeenInvincibleBefore = invincible;
            setInvincibility(true);
        }
        catch (Exception)
        {
        }
    }

    internal void onDetonateBomb()
    {
        try
        {
            // Exceptions from the shield lookup are swallowed, so a bomb event never breaks the
            // observer dispatch.
            if (!hasBeenInvincibleBefore) setInvincibility(false);
        }
        catch (Exception)
        {
        }
    }

    internal IEnumerator dying(ActionNode action)
    {
        setMeInvincible(true);
        for (var i = 1; i <= 4; i++)
        {
            var tenti = arms[i];
            tenti.instance.toggleShield(false);
            toggleShield(false);
            // Arm damage is zeroed so the arms still shown during the death clip deal nothing.
            tenti.instance.damage = 0;
        }
        bossObject.animation.Stop("freeze");
        for (var n = 1; n <= 4; n++)
        {
            bossObject.animation.Stop("tenti_innen" + n);
            bossObject.animation.Stop("tenti_aussen" + n);
        }
        // StopAll stops every other state on this Animation, so the high-layer die clip plays
        // alone.
        bossObject.animation.Play("die", PlayMode.StopAll);
        Globals.playClipByName(bossObject, "endgegner5_die");
        while (bossObject.animation.IsPlaying("die")) yield return null;
        showPoints();
        Globals.addToHighscore(points);
        Globals.playClipByName(bossObject, "endgegner_5_bauchplatzen");
        var bauch = GameObject.Find("Bauchplatz");
        bauch.animation.Play("end_endgegner_01", PlayMode.StopAll);
        while (bauch.animation.IsPlaying("end_endgegner_01")) yield return null;
        dieHard();
        yield return null;
    }

    internal IEnumerator dead(ActionNode action)
    {
        for (;;) yield return null;
    }

    internal IEnumerator flinch(ActionNode action)
    {
        bossObject.animation.Stop("treffer1");
        bossObject.animation.Stop("treffer2");
        Smash.getInstance().show(1.0f);
        Smash.getInstance().playSound("hit_zwischengegner");
        // r is 1 or 2, choosing treffer1 or treffer2.
        var r = UnityEngine.Random.Range(1, 3);
        setMeInvincible(true);
        Globals.playClipByName(bossObject, "endgegner5_treffer");
        bossObject.animation.Play("treffer" + r);
        while (bossObject.animation.IsPlaying("treffer" + r))
        {
            // The boss stays invincible only for the first tenth of the hit clip. After that it
            // can be hit again while the clip keeps playing.
            if (bossObject.animation["treffer" + r].time > 0.1f*bossObject.animation["treffer" + r].length)
            {
                setMeInvincible(false);
                break;
            }
            yield return null;
        }
        yield return null;
    }

    private class SayCallable : Boo.Lang.ICallable
    {
        private readonly Action<string> say;

        public SayCallable(Action<string> say)
        {
            this.say = say;
        }

        public object Call(object[] args)
        {
            say((string) args[0]);
            return null;
        }
    }
}
