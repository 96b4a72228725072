/*
 * A boss enemy whose behaviour is an ordered list of action nodes: the first entry is the running
 * coroutine, and each node's handler decides where an incoming node is placed. Left alone, it
 * alternates between an arcing flight to the next of four rotating waypoints and a side-to-side
 * sweep. Dropping the tongue requests a rage. An unshielded hit costs a hitpoint and chains
 * gettingAngry, moveEnrage and enrageAnimation into an attack. returnFromAttack and getDamage call
 * calmDown, which rebuilds the list. The shield child object and its animator are shared state
 * switched through setMeInvincible.
 */
using System;
using System.Collections.Generic;

[global::System.Serializable]
public class TwoFaceBoss : global::IntermediateEnemy
{
    /// <summary>
    /// The point currently flown toward; move, rageToTarget and moveEnrage take it from the front
    /// of targets.
    /// </summary>
    public global::UnityEngine.Vector2 actualTarget;
    /// <summary>
    /// Rolled in startAttack; when true, attackAnimation cuts the attack short near its target.
    /// </summary>
    public bool disruptAttack;
    public bool exactHit;
    public global::UnityEngine.GameObject shield;
    public global::SpriteAnimator shieldAnimator;
    /// <summary>
    /// moveLine aims at start.x ± lineLength, so after the first 15-unit leg each later leg spans
    /// 30 units.
    /// </summary>
    public float lineLength = 15;
    
    public override void init(global::UnityEngine.GameObject g)
    {
        // The shield is the first child of the first child; it must exist before its properties
        // are registered and its animator is read below.
        this.shield = g.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
        this.setShieldProperties();
        this.shieldAnimator = ((global::AnimateMe)this.shield.GetComponent(typeof(global::AnimateMe))).animator;
        // Hidden until setMeInvincible(true) shows it.
        this.toggleShield(false);
        base.init(g);
        // These are set after base.init, so they take the place of any values base.init assigns.
        this.attackSpeed = (float)60;
        this.firstAttackDelay = 0.1f;
        this.attackDelay = (float)0.5;
        this.points = (int)25;
        this.hitpoints = (int)6;
        this.firstAttackDelay = 0.01f;
        this.attackDelay = (float)1;
        this.movingSpeed = (float)80;
        this.eatSprite = (string)"zungenspitze_zweikopf_02";
        this.eatTex = global::UnityEngine.Resources.Load("Textures/" + this.eatSprite) as global::UnityEngine.Texture;
        // Four waypoints alternating between x = -40 and x = 40; each movement takes the front
        // entry and appends it again, so they cycle in this order.
        this.targets = new global::System.Collections.Generic.List<global::UnityEngine.Vector2>();
        this.targets.Add(new global::UnityEngine.Vector2((float)-40, (float)32));
        this.targets.Add(new global::UnityEngine.Vector2((float)40, (float)10));
        this.targets.Add(new global::UnityEngine.Vector2((float)-40, (float)12));
        this.targets.Add(new global::UnityEngine.Vector2((float)40, (float)30));
        this.eatSheet = (float)1;
        this.eatAnimationRow = (float)7;
        global::Globals.playClipByName(g.transform.GetChild(0).gameObject, "hummel01", true);
    }
    
    public override void gotSpawned()
    {
        global::Globals.stopAllMusic();
        // The boss track plays only with music enabled; die stops it and restores the normal music
        // state.
        if (global::Globals.musicEnabled) global::Globals.playClipByName(global::UnityEngine.GameObject.Find("Levelmarker"), "walt_kanal_zw_gegner", true, false);
        base.gotSpawned();
    }
    
    public override global::UnityEngine.Vector3 getSecCamPos()
    {
        return new global::UnityEngine.Vector3(36, 26.2f, 324.8f);
    }
    
    /// <summary>
    /// Returns to roaming: animation row 0, not enraged, shield off, and a fresh action list.
    /// </summary>
    public virtual void calmDown()
    {
        this.props = base.animator.props;
        base.animator.reset();
        this.props["rowNum"] = (float)0;
        base.animator.setStaticProps();
        base.animator.resume();
        this.enraged = false;
        this.setMeInvincible(false);
        this.actions = new global::System.Collections.Generic.List<global::ActionNode>();
        // Inserting move in front of idle leaves [move, idle]. move accepts replacements of
        // itself, and idle accepts nodes inserted ahead of it.
        this.actions.Add(new global::ActionNode("idle", new CompilerGenerated.ActionCoroutine(this.idleLoop), new CompilerGenerated.ActionHandler(this.insertFirstAction)));
        this.actions.Insert(0, new global::ActionNode("move", new CompilerGenerated.ActionCoroutine(this.move), new CompilerGenerated.ActionHandler(this.replaceFirstAction)));
    }
    
    public override void tongueDropped()
    {
        this.enrage();
    }
    
    /// <summary>
    /// The node is offered to the current first action, whose handler decides. move and moveLine
    /// replace themselves with it. Bounce nodes queue it at index 1. rageToTarget and
    /// enrageAnimation accept only attackSuper, so it is dropped there.
    /// </summary>
    public virtual void enrage()
    {
        CompilerGenerated.ActionCoroutine enrageGenerator = new CompilerGenerated.ActionCoroutine(this.rageToTarget);
        this.actions[0].send(new global::ActionNode("startRaging", enrageGenerator, new CompilerGenerated.ActionHandler(this.acceptSuperAttack)));
    }
    
    public override System.Collections.IEnumerator move(global::ActionNode action)
    {
        // Rotate the waypoint list: take the front entry as target and move it to the back.
        global::UnityEngine.Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = target;
        float arcHeight = 50f;
        float arcWidth = global::UnityEngine.Vector2.Distance(this.actualTarget, this.coordinates);
        int side = global::UnityEngine.Random.Range(0, 2) != 0 ? -1 : 1;
        // Sideways offset as a parabola over the remaining horizontal distance x, negated on the
        // near half. Example: arcWidth 80 gives 0 at x=0 and x=80 and 50 at x=40. At x=20 it gives
        // 50 - 400/32 = 37.5, negated to -37.5. The sign change bends the path one way, then the
        // other.
        Func<float, float> arc = x =>
        {
            float y = arcHeight - global::UnityEngine.Mathf.Pow(x - arcWidth / 2f, 2f) / (global::UnityEngine.Mathf.Pow(arcWidth / 2f, 2f) / arcHeight);
            if (!(x >= arcWidth / 2f)) y = -y;
            return y;
        };
        // Only the x distance ends the flight: it stops once that gap is smaller than one frame's
        // step.
        while (global::UnityEngine.Mathf.Abs(this.coordinates.x - this.actualTarget.x) >= global::Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            global::UnityEngine.Vector2 direction = (this.actualTarget - this.coordinates).normalized;
            this.addToAbstractCoords(new global::UnityEngine.Vector2(
                direction.x * global::Globals.getSmoothDeltaTime() * this.movingSpeed,
                side * arc(global::UnityEngine.Mathf.Abs(this.coordinates.x - this.actualTarget.x)) * global::Globals.getSmoothDeltaTime() + direction.y * global::Globals.getSmoothDeltaTime() * this.movingSpeed));
            yield return null;
        }
        // Swaps itself for moveLine, giving the roaming cycle move → moveLine → move.
        this.actions[0] = new global::ActionNode("moveLine", new CompilerGenerated.ActionCoroutine(this.moveLine), new CompilerGenerated.ActionHandler(this.replaceFirstAction));
        yield return null;
    }
    
    public virtual System.Collections.IEnumerator moveLine(global::ActionNode action)
    {
        global::UnityEngine.Vector2 start = this.coordinates;
        int side = 1;
        int turns = 0;
        // The limit is drawn anew at every check (3 to 7, upper bound exclusive), so the leg count
        // is not fixed in advance.
        while (turns < global::UnityEngine.Random.Range(3, 8))
        {
            // Sweeps at two thirds of movingSpeed (about 53.3 units/s at 80) until within one
            // frame's step of start.x ± lineLength.
            while (global::UnityEngine.Mathf.Abs(this.coordinates.x - (start.x + side * this.lineLength)) >= global::Globals.getSmoothDeltaTime() * this.movingSpeed / 1.5f)
            {
                this.addToAbstractCoordinates(new global::UnityEngine.Vector2(side * global::Globals.getSmoothDeltaTime() * this.movingSpeed / 1.5f, (float)0));
                yield return null;
            }
            side *= -1;
            turns++;
        }
        this.actions[0] = new global::ActionNode("move", new CompilerGenerated.ActionCoroutine(this.move), new CompilerGenerated.ActionHandler(this.replaceFirstAction));
        yield return null;
    }
    
    /// <summary>
    /// Attacks are never self-initiated; rageToTarget and enrageAnimation call startAttack
    /// directly.
    /// </summary>
    public override bool wantsToAttack()
    {
        return false;
    }
    
    public override global::System.Collections.Generic.Dictionary<string, float> setAnimatorProperties()
    {
        global::System.Collections.Generic.Dictionary<string, float> properties = new global::System.Collections.Generic.Dictionary<string, float>();
        // An 8×3 sheet; rowNum picks row 0 for movement, 1 when enraged, and 2 while hurt.
        properties.Add("colCount", 8);
        properties.Add("rowCount", 3);
        properties.Add("fps", 40);
        return properties;
    }
    
    public virtual global::System.Collections.Generic.Dictionary<string, float> setShieldAnimatorProperties()
    {
        global::System.Collections.Generic.Dictionary<string, float> properties = new global::System.Collections.Generic.Dictionary<string, float>();
        properties.Add("colCount", 7);
        properties.Add("rowCount", 3);
        // Starts on row 2. setMeInvincible(true) switches it to row 0, and doHitMe flashes row 1.
        properties.Add("rowNum", 2);
        properties.Add("fps", 20);
        return properties;
    }
    
    public virtual void setShieldProperties()
    {
        global::System.Collections.Generic.Dictionary<string, float> properties = this.setShieldAnimatorProperties();
        // Missing keys are filled with defaults before the set is stored under the shield object.
        global::AnimatorProperties.getInstance().fillMissingValues(properties);
        global::AnimatorProperties.getInstance().map[this.shield] = properties;
    }
    
    public override void startAttack()
    {
        // Same reset to row 0 as calmDown, but the shield goes on for the attack.
        this.props = base.animator.props;
        base.animator.reset();
        this.props["rowNum"] = (float)0;
        base.animator.setStaticProps();
        base.animator.resume();
        this.setMeInvincible(true);
        // Range(0, 10) yields 0 to 9, so the disruption has a 1-in-10 chance.
        this.disruptAttack = global::UnityEngine.Random.Range(0, 10) == 3;
        base.startAttack();
    }
    
    public override System.Collections.IEnumerator attackAnimation(global::UnityEngine.Vector2 attackVector, global::UnityEngine.Vector2 target)
    {
        // Drives the base animation frame by frame, yielding null in place of its values.
        System.Collections.IEnumerator enumerator = base.attackAnimation(attackVector, target);
        while (enumerator.MoveNext()) 
        {
            global::UnityEngine.Vector2 distanceVector = this.coordinates - target;
            // 400 is 20², so once within 20 units a disrupted attack sends stopAttack, again on
            // every such frame.
            if (this.disruptAttack && !(distanceVector.sqrMagnitude > 400))
            {
                this.actions[0].send(new global::ActionNode("stopAttack", new ActionCallable(() => { })));
            }
            yield return null;
        }
    }
    
    public override void setMeInvincible(bool b)
    {
        // The shield animation is touched only once its props exist. Turning the shield on snaps
        // it to row 0; turning it off just hides it.
        if (this.shieldAnimator.props != null)
        {
            if (b)
            {
                this.shieldAnimator.props["rowNum"] = (float)0;
                this.shieldAnimator.setStaticProps();
            }
        }
        this.invincible = b;
        this.toggleShield(b);
    }
    
    public virtual void toggleShield(bool b)
    {
        if (this.shield != null) this.shield.renderer.enabled = b;
    }
    
    public override System.Collections.IEnumerator returnFromAttack()
    {
        // Plays out the base return fully before calming down.
        System.Collections.IEnumerator enumerator = global::UnityScript.Lang.UnityRuntimeServices.GetEnumerator((object)base.returnFromAttack());
        while (enumerator.MoveNext()) 
        {
            yield return null;
        }
        this.calmDown();
        yield return null;
    }
    
    public override global::Drone getNew()
    {
        return new global::TwoFaceBoss();
    }
    
    public override int getDamage()
    {
        // Querying damage also ends the rage and restarts roaming.
        this.calmDown();
        return (int)this.damage;
    }
    
    public override void badHitMe()
    {
        global::ActionNode badHit = new global::ActionNode("bounceSetup", new CompilerGenerated.ActionCoroutine(this.bounceSetup), new CompilerGenerated.ActionHandler(this.keepRagingQueued));
        // A bounce is inserted ahead of the current action only when not already bouncing or
        // moving to the front and not shielded. The interrupted action moves to index 1.
        if (!this.getState().Contains("bounce") && !this.invincible && !this.getState().Contains("moveToFront")) this.actions.Insert(0, badHit);
    }
    
    public override void survivedAHit()
    {
        CompilerGenerated.ActionCoroutine gettingAngry = new CompilerGenerated.ActionCoroutine(this.gettingAngry);
        // Replaces the current action with no handler attached. Each survived hit speeds movement
        // and attack by 2.5%: after five hits movingSpeed is 80 × 1.025⁵ ≈ 90.5.
        this.actions[0] = new global::ActionNode("gettingAngry", gettingAngry);
        this.movingSpeed *= 1.025f;
        this.attackSpeed *= 1.025f;
    }
    
    public override void doHitMe()
    {
        if (!this.invincible)
        {
            // Checked before gettingAngry decrements. From 6, six survived hits reach 0, so the
            // seventh unshielded hit kills.
            if (this.hitpoints <= 0)
            {
                // Range(1, 3) picks swoop1 or swoop2.
                global::Globals.playClipByName(global::Smash.getInstance().gameObject, "swoop" + global::UnityEngine.Random.Range(1, 3));
                this.die();
                // Hands the tongue a hit node carrying the eat texture at 0.3 of the sprite's
                // scale.
                global::Tongue.getInstance().actions[0].send(new global::ActionNode("tongueHit", global::Tongue.getInstance().hitEnemy(this.eatTex, this.gameObject.transform.GetChild(0).renderer.transform.localScale * 0.3f, this)));
            }
            else
            {
                this.survivedAHit();
            }
        }
        else
        {
            // A shielded hit plays one flash on row 1 with a buzz. The row check keeps a flash
            // already running from restarting, and the callback returns the shield to row 0 and
            // stops the buzz.
            if (this.shieldAnimator.props["rowNum"] != 1)
            {
                this.shieldAnimator.reset();
                this.shieldAnimator.props["rowNum"] = (float)1;
                this.shieldAnimator.props["mode"] = (float)2;
                this.shieldAnimator.setStaticProps();
                global::Globals.playClipByName(global::UnityEngine.GameObject.Find("Enemies"), "buzz");
                this.shieldAnimator.registerCallback(new ActionCallable(() =>
                {
                    this.shieldAnimator.props["rowNum"] = (float)0;
                    this.shieldAnimator.props["mode"] = (float)0;
                    this.shieldAnimator.setStaticProps();
                    this.shieldAnimator.resume();
                    global::Globals.stopClipByName(global::UnityEngine.GameObject.Find("Enemies"), "buzz");
                }));
                this.shieldAnimator.resume();
            }
        }
    }
    
    public override void die()
    {
        global::Globals.stopClipByName(global::UnityEngine.GameObject.Find("Levelmarker"), "walt_kanal_zw_gegner");
        // Tells the player which eating clip to play next.
        global::Frogo.getMe().finishedEatingClip = "twoface";
        global::Globals.musicOn(global::Globals.musicEnabled);
        base.die();
    }
    
    private System.Collections.IEnumerator idleLoop(global::ActionNode action)
    {
        // Never finishes; it stays in the list only as a fallback behind move.
        for (; ; ) yield return null;
    }
    
    private void insertFirstAction(global::ActionNode action)
    {
        this.actions.Insert(0, action);
    }
    
    private void replaceFirstAction(global::ActionNode action)
    {
        this.actions[0] = action;
    }
    
    private void acceptSuperAttack(global::ActionNode action)
    {
        // Only an attackSuper node can replace the raging actions; anything else is ignored.
        if (action.label == "attackSuper") this.actions[0] = action;
    }
    
    private void keepRagingQueued(global::ActionNode action)
    {
        // A rage that arrives during a bounce waits just behind it.
        if (action.label == "startRaging") this.actions.Insert(1, action);
    }
    
    private System.Collections.IEnumerator rageToTarget(global::ActionNode action)
    {
        // Shielded rage: full 8-column row 0 while flying straight at the next waypoint. Unlike
        // move, this loop checks the full 2D distance.
        this.setMeInvincible(true);
        this.props = base.animator.props;
        base.animator.reset();
        this.props["rowNum"] = (float)0;
        this.props["mode"] = (float)0;
        this.props["maxCol"] = 8f;
        base.animator.setStaticProps();
        base.animator.resume();
        global::UnityEngine.Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = target;
        while ((this.coordinates - this.actualTarget).magnitude >= global::Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            this.addToAbstractCoords((this.actualTarget - this.coordinates).normalized * global::Globals.getSmoothDeltaTime() * this.movingSpeed);
            yield return null;
        }
        // On arrival it switches to the enraged row and holds for 0.5 s before attacking.
        base.animator.reset();
        this.props["mode"] = (float)0;
        this.props["fps"] = 40f;
        this.props["rowNum"] = 1f;
        base.animator.setStaticProps();
        this.enraged = true;
        base.animator.resume();
        float starttime = global::UnityEngine.Time.time;
        while (global::UnityEngine.Time.time < starttime + 0.5f) yield return null;
        this.startAttack();
        yield return null;
    }
    
    /// <summary>
    /// Runs once, yielding true. It freezes the animation, stamps hitTime and chains
    /// bounceAnimation as a child.
    /// </summary>
    private System.Collections.Generic.IEnumerator<bool> bounceSetup(global::ActionNode action)
    {
        this.setMeInvincible(true);
        this.setAnimationSpeed(0.0);
        this.hitTime = global::UnityEngine.Time.time;
        // The tongue's x and z become the 2D push direction, from root toward tip.
        global::UnityEngine.Vector2 tip = new global::UnityEngine.Vector2(global::Tongue.getInstance().tip.x, global::Tongue.getInstance().tip.z);
        global::UnityEngine.Vector2 root = new global::UnityEngine.Vector2(global::Tongue.getInstance().root.x, global::Tongue.getInstance().root.z);
        this.bounceVector = (tip - root).normalized;
        action.addChild(new global::ActionNode("bounceAnimation", new CompilerGenerated.ActionCoroutine(this.bounceAnimation), new CompilerGenerated.ActionHandler(this.keepRagingQueued)));
        yield return true;
    }
    
    private System.Collections.IEnumerator bounceAnimation(global::ActionNode action)
    {
        // Queues the return bounce before pushing away along -bounceVector at bounceSpeed. The
        // loop runs until a doBounce(...).MoveNext() call returns false.
        action.addChild(new global::ActionNode("BackAnimation", new CompilerGenerated.ActionCoroutine(this.bounceBack), new CompilerGenerated.ActionHandler(this.keepRagingQueued)));
        while (this.doBounce(-this.bounceVector, this.bounceSpeed).MoveNext()) yield return null;
        this.hitTime = global::UnityEngine.Time.time;
    }
    
    private System.Collections.IEnumerator bounceBack(global::ActionNode action)
    {
        // Queues animationStarter, then bounces back along bounceVector at bounceBackSpeed.
        action.addChild(this.animationStarter);
        while (this.doBounce(this.bounceVector, this.bounceBackSpeed).MoveNext()) yield return null;
    }
    
    private System.Collections.IEnumerator gettingAngry(global::ActionNode action)
    {
        // Hit feedback, a shield, and the lost hitpoint. The hurt row is limited to 2 columns for
        // 0.5 s.
        global::Smash.getInstance().show(1f);
        global::Smash.getInstance().playSound("hit_zwischengegner");
        this.setMeInvincible(true);
        this.hitpoints = this.hitpoints - 1;
        float starttime = global::UnityEngine.Time.time;
        this.props = base.animator.props;
        base.animator.reset();
        this.props["rowNum"] = 2f;
        this.props["mode"] = (float)0;
        this.props["maxCol"] = 2f;
        base.animator.setStaticProps();
        base.animator.resume();
        // The child continues the sequence: move to a waypoint, then the enraged attack.
        action.addChild(new global::ActionNode("moveEnrage", new CompilerGenerated.ActionCoroutine(this.moveEnrage)));
        while (global::UnityEngine.Time.time < starttime + 0.5f) yield return null;
    }
    
    private System.Collections.IEnumerator moveEnrage(global::ActionNode action)
    {
        // The animation child is queued first, with a handler that accepts only attackSuper. This
        // flight then runs in row 0 straight to the next waypoint.
        action.addChild(new global::ActionNode("enrageAnimation", new CompilerGenerated.ActionCoroutine(this.enrageAnimation), new CompilerGenerated.ActionHandler(this.acceptSuperAttack)));
        base.animator.reset();
        this.props["rowNum"] = (float)0;
        this.props["mode"] = (float)0;
        this.props["maxCol"] = 8f;
        base.animator.setStaticProps();
        base.animator.resume();
        global::UnityEngine.Vector2 target = this.targets[0];
        this.targets.RemoveAt(0);
        this.targets.Add(target);
        this.actualTarget = target;
        while ((this.coordinates - this.actualTarget).magnitude >= global::Globals.getSmoothDeltaTime() * this.movingSpeed)
        {
            this.addToAbstractCoords((this.actualTarget - this.coordinates).normalized * global::Globals.getSmoothDeltaTime() * this.movingSpeed);
            yield return null;
        }
    }
    
    private System.Collections.IEnumerator enrageAnimation(global::ActionNode action)
    {
        // Shows the enraged row for one second and then starts the attack.
        this.props = base.animator.props;
        base.animator.reset();
        this.props["rowNum"] = 1f;
        this.props["mode"] = (float)0;
        this.props["maxCol"] = 8f;
        base.animator.setStaticProps();
        base.animator.resume();
        float starttime = global::UnityEngine.Time.time;
        while (global::UnityEngine.Time.time < starttime + 1f) yield return null;
        this.startAttack();
        yield return null;
    }
}
