/*
 * Defines enemies and a collision helper for Frogo. Two bumblebee variants differ from their base
 * only in which eat-animation sheet, row and tongue-tip texture they load. The boss holds a list
 * of actions whose first entry is the one running: it flies to the next of four target points,
 * circles there, and repeats. Tongue hits push in bounce, anger or rage actions that end in an
 * attack, after which calmDown rebuilds the list. CollidableObj holds a callback and returns an
 * action that runs it for the owning drone whenever Frogo's circle overlaps its own.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityScript.Lang;
using ICallable = Boo.Lang.ICallable;

#pragma warning disable 1591
#pragma warning disable 1633
#pragma warning disable 219

[System.Serializable]
public class BumbleBee4 : BumbleBee
{
    public BumbleBee4()
    {
    }

    /// <summary>
    /// Sets up the base first, then overrides the eat animation with sheet 1, row 0 and the
    /// variant's own tongue-tip texture.
    /// </summary>
    public override void init(GameObject g)
    {
        base.init(g);
        this.eatSheet = 1;
        this.eatAnimationRow = 0;
        this.eatTex = Resources.Load("Textures/zungenspitze_hummel_04") as UnityEngine.Texture;
    }

    /// <summary>
    /// Returns a fresh instance of this same variant rather than the base type.
    /// </summary>
    public override Drone getNew()
    {
        return new BumbleBee4();
    }
}

[System.Serializable]
public class BumbleBee5 : BumbleBee
{
    public BumbleBee5()
    {
    }

    /// <summary>
    /// Identical to BumbleBee4 except for animation row 1 and its texture.
    /// </summary>
    public override void init(GameObject g)
    {
        base.init(g);
        this.eatSheet = 1;
        this.eatAnimationRow = 1;
        this.eatTex = Resources.Load("Textures/zungenspitze_hummel_05") as UnityEngine.Texture;
    }

    public override Drone getNew()
    {
        return new BumbleBee5();
    }
}

[System.Serializable]
public class BumbleBeeBoss : IntermediateEnemy
{
    /// <summary>
    /// Radius, in abstract units, of the circle flown around each target; also the upward offset
    /// from the target to the point where circling starts.
    /// </summary>
    public float radius;

    /// <summary>
    /// Current position on the circle in degrees; moveCircle advances it each frame.
    /// </summary>
    public float angle;

    /// <summary>
    /// Target point shifted up by radius; the boss flies here before circling.
    /// </summary>
    public Vector2 actualTarget;

    public bool exactHit;

    public BumbleBeeBoss()
    {
        // The default radius of 8 is fixed at construction, so it is in place before init and
        // every flight calculation.
        this.radius = 8;
    }

    public override void init(GameObject g)
    {
        base.init(g);
        this.attackSpeed = 60;
        this.firstAttackDelay = 0.1f;
        this.attackDelay = 0.5f;
        this.points = 25;
        this.hitpoints = 4;
        this.firstAttackDelay = 0.01f;
        this.attackDelay = 1f;
        // The boss cycles through these four points in order; each flight moves the head of the
        // list to the back.
        this.targets = new List<Vector2>();
        this.targets.Add(new Vector2(-40, 12));
        this.targets.Add(new Vector2(40, 10));
        this.targets.Add(new Vector2(-40, 32));
        this.targets.Add(new Vector2(40, 30));
        this.eatAnimationRow = 5;
        this.eatTex = Resources.Load("Textures/zungenspitze_hummel") as UnityEngine.Texture;
        // Starts the boss's looping buzz on its first child object.
        Globals.playClipByName(g.transform.GetChild(0).gameObject, "hummel01", true);
    }

    public override void gotSpawned()
    {
        // Swaps the level music for the boss track, and only when music is enabled.
        Globals.stopAllMusic();
        if (Globals.musicEnabled)
            Globals.playClipByName(GameObject.Find("Levelmarker"), "walt_wiese_zw_gegner_02", true, false);
        base.gotSpawned();
    }

    /// <summary>
    /// Returns the boss to flying: animation row 0, not enraged, hittable, with the action list
    /// rebuilt as move in front of idle.
    /// </summary>
    public virtual void calmDown()
    {
        this.props = this.animator.props;
        this.animator.reset();
        // Any exception from setting the row or applying the props is swallowed, so resume and the
        // state reset below still run.
        try
        {
            this.props["rowNum"] = 0;
            this.animator.setStaticProps();
        }
        catch (Exception )
        {
        }
        this.animator.resume();
        this.enraged = false;
        this.setMeInvincible(false);
        this.actions = new List<ActionNode>();
        // Idle is added first and move is then inserted at index 0, so move runs first.
        this.actions.Add(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(this.idle), new CompilerGenerated.ActionHandler(this.insertFirst)));
        this.actions.Insert(0, new ActionNode("move", new CompilerGenerated.ActionCoroutine(this.move), new CompilerGenerated.ActionHandler(this.replaceFirst)));
    }

    public override void tongueDropped()
    {
        this.enrage();
    }

    public virtual void enrage()
    {
        CompilerGenerated.ActionCoroutine ragingRoutine = new CompilerGenerated.ActionCoroutine(this.startRaging);
        // Hands a startRaging node to the running action; its handler lets it replace the front
        // action only when the node it is given is labelled attackSuper.
        this.actions[0].send(new ActionNode("startRaging", ragingRoutine, new CompilerGenerated.ActionHandler(this.replaceFirstIfAttackSuper)));
    }

    /// <summary>
    /// Offsets the target straight up by the radius field; with radius 8, target (-40, 12) becomes
    /// (-40, 20).
    /// </summary>
    public virtual Vector2 calculateCircleTarget(Vector2 t, float r)
    {
        return t + new Vector2(0, this.radius);
    }

    public override IEnumerator move(ActionNode action)
    {
        // Rotates the list so the next call picks the following point.
        Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = this.calculateCircleTarget(target, this.radius);
        // Because actualTarget lies straight above target, the x difference is 0 and y/0 is
        // positive infinity, so Atan yields 90 degrees: circling starts at the top of the circle.
        this.angle = Mathf.Atan((this.actualTarget.y - target.y) / (this.actualTarget.x - target.x)) * 180 / Mathf.PI;
        // Steps toward actualTarget at movingSpeed per second until the remaining distance is
        // under one frame's step; the boss stops there without snapping onto the point.
        while ((this.coordinates - this.actualTarget).magnitude >= Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            this.addToAbstractCoords((this.actualTarget - this.coordinates).normalized * Globals.getSmoothDeltaTime() * this.movingSpeed);
            yield return null;
        }
        this.actions[0] = new ActionNode("moveCircle", new CompilerGenerated.ActionCoroutine(this.moveCircle), new CompilerGenerated.ActionHandler(this.replaceFirst));
        yield return null;
    }

    /// <summary>
    /// start is the circle's centre (one radius below the current point). At 90 degrees circlePos
    /// is (0, radius), so the first frame causes no jump.
    /// </summary>
    public virtual IEnumerator moveCircle(ActionNode action)
    {
        Vector2 start = this.coordinates;
        start.y = start.y - this.radius;
        Vector2 circlePos = default(Vector2);
        float oldAngle = this.angle;
        // Turns one and a half laps (540 degrees). For targets with negative x the angle rises,
        // for positive x it falls. Starting at 90, the boss ends at 630 or -450 degrees, the
        // bottom of the circle.
        while (-Mathf.Sign(this.actualTarget.x) * (this.angle - oldAngle) < 540)
        {
            circlePos.x = Mathf.Cos(this.angle * Mathf.PI / 180) * this.radius;
            circlePos.y = Mathf.Sin(this.angle * Mathf.PI / 180) * this.radius;
            this.angle = this.angle + -Mathf.Sign(this.actualTarget.x) * Globals.getSmoothDeltaTime() * this.movingSpeed;
            // Moves by the difference between the wanted and current position, so in effect it
            // places the boss at centre plus circlePos.
            this.addToAbstractCoordinates(-this.coordinates + start + circlePos);
            yield return null;
        }
        this.actions[0] = new ActionNode("move", new CompilerGenerated.ActionCoroutine(this.move), new CompilerGenerated.ActionHandler(this.replaceFirst));
        yield return null;
    }

    public override bool wantsToAttack()
    {
        // The boss never attacks through this check; attacks start only from the rage routines
        // calling startAttack.
        return false;
    }

    public override Dictionary<string, float> setAnimatorProperties()
    {
        // An 8 by 3 sheet at 40 fps: the code uses row 0 for flying, row 1 for raging and row 2
        // for being hit.
        Dictionary<string, float> animatorProperties = new Dictionary<string, float>();
        animatorProperties.Add("colCount", 8);
        animatorProperties.Add("rowCount", 3);
        animatorProperties.Add("fps", 40);
        return animatorProperties;
    }

    public override void startAttack()
    {
        this.props = this.animator.props;
        this.animator.reset();
        this.props["rowNum"] = 0;
        this.animator.setStaticProps();
        this.animator.resume();
        // Resets the first child's material tint to opaque white before the base attack begins.
        this.gameObject.transform.GetChild(0).gameObject.renderer.material.SetColor("_Color", new Color(1, 1, 1, 1f));
        base.startAttack();
    }

    public override IEnumerator returnFromAttack()
    {
        // Runs the inherited return routine to completion, waiting one frame per step, and only
        // then calms down.
        IEnumerator baseRoutine = UnityRuntimeServices.GetEnumerator(this.baseReturnFromAttack());
        while (baseRoutine.MoveNext())
        {
            yield return null;
        }
        this.calmDown();
        yield return null;
    }

    public override Drone getNew()
    {
        return new BumbleBeeBoss();
    }

    public override int getDamage()
    {
        // Dealing damage ends the rage, so the boss goes back to its flight pattern.
        this.calmDown();
        return (int)this.damage;
    }

    public override void badHitMe()
    {
        ActionNode bounce = new ActionNode("bounceSetup", new CompilerGenerated.ActionCoroutine(this.bounceSetup), new CompilerGenerated.ActionHandler(this.insertSecondIfStartRaging));
        // A bounce is queued only if none is already running, the boss can be hit, and it is not
        // moving to the front.
        if (!this.getState().Contains("bounce") && !this.invincible && !this.getState().Contains("moveToFront"))
        {
            this.actions.Insert(0, bounce);
        }
    }

    public override void survivedAHit()
    {
        CompilerGenerated.ActionCoroutine angryRoutine = new CompilerGenerated.ActionCoroutine(this.gettingAngry);
        if (!this.getState().Contains("moveToFront"))
        {
            // Replaces the running action outright, so any flight or circle in progress is
            // dropped.
            this.actions[0] = new ActionNode("gettingAngry", angryRoutine);
            // Each surviving hit speeds the boss up by 5 percent: a speed of 10 becomes 10.5, then
            // 11.025.
            this.movingSpeed *= 1.05f;
            this.attackSpeed *= 1.05f;
        }
    }

    public override void die()
    {
        // Stops the boss track and restores normal music according to the music setting.
        Globals.stopClipByName(GameObject.Find("Levelmarker"), "walt_wiese_zw_gegner_02");
        Frogo.getMe().finishedEatingClip = "bumble_bee";
        Globals.musicOn(Globals.musicEnabled);
        base.die();
    }

    internal IEnumerator idle(ActionNode action)
    {
        while (true)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Handler that puts the incoming action in front of the current one.
    /// </summary>
    internal void insertFirst(ActionNode action)
    {
        this.actions.Insert(0, action);
    }

    internal void replaceFirst(ActionNode action)
    {
        this.actions[0] = action;
    }

    /// <summary>
    /// Handler that accepts only an action labelled attackSuper; any other is ignored.
    /// </summary>
    internal void replaceFirstIfAttackSuper(ActionNode action)
    {
        if (action.label == "attackSuper")
        {
            this.actions[0] = action;
        }
    }

    /// <summary>
    /// Handler that queues a startRaging action behind the current one, so an ongoing bounce
    /// finishes first.
    /// </summary>
    internal void insertSecondIfStartRaging(ActionNode action)
    {
        if (action.label == "startRaging")
        {
            this.actions.Insert(1, action);
        }
    }

    /// <summary>
    /// Raging, in order: become invincible, fly to the next target with the flying animation,
    /// switch to the raging row for half a second, then attack.
    /// </summary>
    internal IEnumerator startRaging(ActionNode action)
    {
        this.setMeInvincible(true);
        this.props = this.animator.props;
        this.animator.reset();
        this.props["rowNum"] = 0;
        this.props["mode"] = 0;
        this.props["maxCol"] = 8;
        this.animator.setStaticProps();
        this.animator.resume();
        Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = this.calculateCircleTarget(target, this.radius);
        this.angle = Mathf.Atan((this.actualTarget.y - target.y) / (this.actualTarget.x - target.x)) * 180 / Mathf.PI;
        while ((this.coordinates - this.actualTarget).magnitude >= Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            this.addToAbstractCoords((this.actualTarget - this.coordinates).normalized * Globals.getSmoothDeltaTime() * this.movingSpeed);
            yield return null;
        }
        this.animator.reset();
        this.props["mode"] = 0;
        this.props["fps"] = 40;
        this.props["rowNum"] = 1;
        this.enraged = true;
        this.animator.setStaticProps();
        this.animator.resume();
        float starttime = Time.time;
        while (Time.time < starttime + 0.5f)
            yield return null;
        this.startAttack();
        yield return null;
    }

    internal IEnumerator bounceSetup(ActionNode action)
    {
        this.setMeInvincible(true);
        this.setAnimationSpeed(0.0);
        this.hitTime = Time.time;
        // The bounce direction is the tongue's root-to-tip direction, projected onto the x/z
        // plane.
        Vector2 tip = new Vector2(Tongue.getInstance().tip.x, Tongue.getInstance().tip.z);
        Vector2 root = new Vector2(Tongue.getInstance().root.x, Tongue.getInstance().root.z);
        this.bounceVector = (tip - root).normalized;
        // Chains the bounce motion as a child, then finishes after a single step.
        action.addChild(new ActionNode("bounceAnimation", new CompilerGenerated.ActionCoroutine(this.bounceAnimation), new CompilerGenerated.ActionHandler(this.insertSecondIfStartRaging)));
        yield return true;
    }

    internal IEnumerator bounceAnimation(ActionNode action)
    {
        // Registers the return leg before moving off along the reversed tongue direction.
        action.addChild(new ActionNode("BackAnimation", new CompilerGenerated.ActionCoroutine(this.backAnimation), new CompilerGenerated.ActionHandler(this.insertSecondIfStartRaging)));
        while (this.doBounce(-this.bounceVector, this.bounceSpeed).MoveNext())
        {
            yield return null;
        }
        // Restamps the hit time once the outward leg ends.
        this.hitTime = Time.time;
    }

    internal IEnumerator backAnimation(ActionNode action)
    {
        // Queues the stored animation-restart node to follow the return leg.
        action.addChild(this.animationStarter);
        while (this.doBounce(this.bounceVector, this.bounceBackSpeed).MoveNext())
        {
            yield return null;
        }
    }

    /// <summary>
    /// Hit reaction: hit effect and sound, invincibility, one hitpoint lost, then row 2 with two
    /// columns for half a second before the moveEnrage child.
    /// </summary>
    internal IEnumerator gettingAngry(ActionNode action)
    {
        Smash.getInstance().show(1);
        Smash.getInstance().playSound("hit_zwischengegner");
        this.setMeInvincible(true);
        this.hitpoints = this.hitpoints - 1;
        float oldTime = Time.time;
        this.props = this.animator.props;
        this.animator.reset();
        this.props["rowNum"] = 2;
        this.props["mode"] = 0;
        this.props["maxCol"] = 2;
        this.animator.setStaticProps();
        this.animator.resume();
        action.addChild(new ActionNode("moveEnrage", new CompilerGenerated.ActionCoroutine(this.moveEnrage)));
        while (Time.time < oldTime + 0.5f)
        {
            yield return null;
        }
    }

    /// <summary>
    /// Queues the rage animation, then flies to the next target point using the normal flying
    /// animation.
    /// </summary>
    internal IEnumerator moveEnrage(ActionNode action)
    {
        action.addChild(new ActionNode("enrageAnimation", new CompilerGenerated.ActionCoroutine(this.enrageAnimation), new CompilerGenerated.ActionHandler(this.replaceFirstIfAttackSuper)));
        this.animator.reset();
        this.props["rowNum"] = 0;
        this.props["mode"] = 0;
        this.props["maxCol"] = 8;
        this.animator.setStaticProps();
        this.animator.resume();
        Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = this.calculateCircleTarget(target, this.radius);
        this.angle = Mathf.Atan((this.actualTarget.y - target.y) / (this.actualTarget.x - target.x)) * 180 / Mathf.PI;
        while ((this.coordinates - this.actualTarget).magnitude >= Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            this.addToAbstractCoords((this.actualTarget - this.coordinates).normalized * Globals.getSmoothDeltaTime() * this.movingSpeed);
            yield return null;
        }
    }

    /// <summary>
    /// Plays the raging row for one second, then attacks.
    /// </summary>
    internal IEnumerator enrageAnimation(ActionNode action)
    {
        this.props = this.animator.props;
        this.animator.reset();
        this.props["rowNum"] = 1;
        this.props["mode"] = 0;
        this.props["maxCol"] = 8;
        this.animator.setStaticProps();
        this.animator.resume();
        float starttime = Time.time;
        while (Time.time < starttime + 1f)
            yield return null;
        this.startAttack();
        yield return null;
    }

    /// <summary>
    /// Gives returnFromAttack the inherited routine so it can run it step by step.
    /// </summary>
    internal IEnumerator baseReturnFromAttack()
    {
        return base.returnFromAttack();
    }
}

[System.Serializable]
public class CollidableObj : Collidable
{
    /// <summary>
    /// Callback run on contact; it receives the drone instance that owns this object.
    /// </summary>
    public ICallable fun;

    /// <summary>
    /// Copy of the constructor's callback, which reset restores.
    /// </summary>
    public ICallable backupFun;

    public bool schlaging;

    public CollidableObj(GameObject obj, ICallable fun)
    {
        this.gameObject = obj;
        // Fixed collision radius of 24 for every object of this type.
        this.collisionRadius = 24;
        this.fun = fun;
        this.backupFun = fun;
    }

    /// <summary>
    /// Only Frogo counts. Contact is distance &lt;= the sum of both radii, so with Frogo's radius
    /// at 10, a distance of exactly 34 still triggers.
    /// </summary>
    public override Action collides(Collidable other)
    {
        float distance;
        if (other is Frogo)
        {
            distance = (other.coordinates - coordinates).magnitude;
            if (!(distance > collisionRadius + other.collisionRadius))
            {
                // The callback is captured now, so changing fun before the action runs does not
                // affect it.
                ICallable callback = fun;
                return new Action(() =>
                {
                    // Skips the call if the game object has been destroyed before the action runs.
                    if (this.gameObject)
                    {
                        // The argument is the instance held by the first DroneBehaviour found
                        // under this object's parent.
                        callback.Call(new object[] { ((DroneBehaviour)this.gameObject.transform.parent.GetComponentInChildren(typeof(DroneBehaviour))).instance });
                    }
                });
            }
        }
        return new Action(() =>
        {
        });
    }

    /// <summary>
    /// Refreshes the abstract coordinates from the transform and returns the unchanged world
    /// position.
    /// </summary>
    public override Vector3 transformToNaturalCoords()
    {
        this.coordinates = this.getAbstractCoords(this.gameObject.transform.position);
        return this.gameObject.transform.position;
    }

    public virtual void reset()
    {
        this.fun = backupFun;
    }
}
