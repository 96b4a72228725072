/*
 * Runs a shielded boss bee that shuttles between two side points, flying a cosine path and then
 * one and a half circles at each, and shoots straight down whenever it is roughly above the
 * player. Behaviour is driven by the inherited actions list, where actions[0] is the running
 * coroutine and the handler methods decide where each action sent to or added to a node lands.
 * calmDown installs the move-over-idle cycle, move and moveCircle hand over to each other, and
 * enrage, the hit handlers and returnFromAttack switch to raging, bouncing, anger or a fresh calm
 * cycle. The bee is invincible, with the shield shown, while it moves between points, raging or
 * attacking, and is hittable while circling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using RuntimeServices = Boo.Lang.Runtime.RuntimeServices;
using UnityRuntimeServices = UnityScript.Lang.UnityRuntimeServices;

[Serializable]
public class AlienBeeBoss : IntermediateEnemy
{
	/// <summary>
	/// Point the flight works toward: the target shifted by calculateCircleTarget in move, or the
	/// target itself in startRaging.
	/// </summary>
	public Vector2 actualTarget;
	/// <summary>
	/// Radius of the circle in moveCircle and the vertical offset of the circle target.
	/// </summary>
	public float radius;
	/// <summary>
	/// Circle angle in degrees, set by move and advanced by moveCircle.
	/// </summary>
	public float angle;
	/// <summary>
	/// When true, attackAnimation stops the attack once the bee is within 20 units of its target;
	/// startAttack clears it.
	/// </summary>
	public bool disruptAttack;
	public bool exactHit;
	/// <summary>
	/// First child of the first child of the bee object, found in init.
	/// </summary>
	public GameObject shield;
	public SpriteAnimator shieldAnimator;
	public float lineLength;
	public AlienBeeBoss()
	{
		radius = 6f;
		lineLength = 15f;
	}

	public override void init(GameObject g)
	{
		// setShieldProperties stores the shield's sheet values under this object before the
		// AnimateMe animator is read, then the shield is hidden.
		shield = g.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		setShieldProperties();
		shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		toggleShield(false);
		base.init(g);
		attackSpeed = 60f;
		firstAttackDelay = 0.1f;
		attackDelay = 0.5f;
		points = 25;
		hitpoints = 8;
		firstAttackDelay = 0.01f;
		attackDelay = 1f;
		movingSpeed = 80f;
		eatSprite = "zungenspitze_zwischengegner_05";
		 eatTex = Resources.Load(RuntimeServices.op_Addition("Textures/", eatSprite)) as Texture;

		// move and startRaging each take the front entry and append it again, so the bee
		// alternates between the left point (-40, 32) and the right point (40, 30).
		targets = new List<Vector2>();
		targets.Add(new Vector2(-40f, 32f));
		targets.Add(new Vector2(40f, 30f));
		eatSheet =2f;
		eatAnimationRow =2f;
		Globals.playClipByName(g.transform.GetChild(0).gameObject, "hummel01", true);
	}

	public override void gotSpawned()
	{
		Globals.stopAllMusic();
		if (Globals.musicEnabled)
		{
			Globals.playClipByName(GameObject.Find("Levelmarker"), "walt_wald_zwg", true, false);
		}
		base.gotSpawned();
	}

	public override Vector3 getSecCamPos()
	{
		 return new Vector3(36f, 26.2f, 324.8f);
	}


	/// <summary>
	/// Puts the bee back into its calm cycle: vulnerable, not enraged, and with move inserted above
	/// idleForever so it runs first.
	/// </summary>
	public virtual void calmDown()
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = 0f;
		animator.setStaticProps();
		animator.resume();
		enraged = false;
		setMeInvincible(false);
		actions = new List<ActionNode>();
		actions.Add(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(idleForever), new CompilerGenerated.ActionHandler(storeInFront)));
		actions.Insert(0, new ActionNode("move", new CompilerGenerated.ActionCoroutine(move), new CompilerGenerated.ActionHandler(replaceCurrent)));
	}

	public override void tongueDropped()
	{
	}

	/// <summary>
	/// Raging starts through the current action's send, and takeOverAttackSuper places the action
	/// it is handed at the front only when that action is labelled "attackSuper".
	/// </summary>
	public virtual void enrage()
	{
		CompilerGenerated.ActionCoroutine raging = new CompilerGenerated.ActionCoroutine(startRaging);
		actions[0].send(new ActionNode("startRaging", raging, new CompilerGenerated.ActionHandler(takeOverAttackSuper)));
	}

	public virtual IEnumerator shootPlasma()
	{
		float starttime;
		// Fires only when the horizontal distance to the player is below one frame of movement;
		// otherwise it yields a single frame.
		if (!(Mathf.Abs(coordinates.x - Frogo.getMe().coordinates.x) >= Globals.getSmoothDeltaTime() * movingSpeed))
		{
			animator.reset();
			props = animator.props;
			props["mode"] = 0f;
			props["fps"] = 40f;
			props["rowNum"] = 1f;
			animator.setStaticProps();
			animator.resume();
			Globals.playClipByName(GameObject.Find("Enemies"), "slimeball_shoot_fast");
			spawnProjectile(new Vector3(0.4f, -0.1f, -0.01f), new Vector2(0f, -1f));
			starttime = Time.time;
			while (Time.time < starttime + 0.2f) yield return null;
			animator.reset();
			props["mode"] = 0f;
			props["fps"] = 40f;
			props["rowNum"] = 0f;
			animator.setStaticProps();
			animator.resume();
		}
		yield return null;
	}

	public virtual Vector2 calculateCircleTarget(Vector2 t)
	{
		 // Shifts the point toward the vertical centre by radius: (40, 30) gives (40, 24) and
		 // (-40, 32) gives (-40, 38).
		 return t + - Mathf.Sign(t.x) * new Vector2(0f, radius);
	}
	
	public override IEnumerator move(ActionNode action)
	{
		setMeInvincible(true);
		Vector2 target = targets[0];
		targets.RemoveAt(0);
		targets.Add(target);
		actualTarget = calculateCircleTarget(target);
		// actualTarget.x equals target.x, so the quotient is ±infinity and Atan gives -90 degrees
		// for the right point (dy = -6) and 90 for the left point.
		angle = Mathf.Atan((actualTarget.y - target.y) / (actualTarget.x - target.x)) * 180 / Mathf.PI;
		// Height is a cosine of period 80 and amplitude 5 around Sign(target.x) * target.y; the
		// loop multiplies by the sign again, so the flight centres on target.y on both sides.
		Func<float, float> wave = (float x) => Mathf.Cos((coordinates.x + x) / 40f * Mathf.PI) * 5f + Mathf.Sign(target.x) * target.y;
		while (Mathf.Abs(coordinates.x - target.x) >= Globals.getSmoothDeltaTime() * movingSpeed)
		{
			float step = Mathf.Sign(target.x - coordinates.x) * Globals.getSmoothDeltaTime() * movingSpeed;
			float height = wave(step);
			// Adding -coordinates.y first makes the wave set the height outright each frame
			// instead of adding to it.
			addToAbstractCoords(new Vector2(0f, -coordinates.y) + new Vector2(step, Mathf.Sign(target.x) * height));
			// Each frame waits for a full shootPlasma, so the bee holds its position for about 0.2
			// seconds whenever it fires.
			IEnumerator shooting = UnityRuntimeServices.GetEnumerator(shootPlasma());
			while (shooting.MoveNext())
			{
				yield return null;
			}
			yield return null;
		}
		// Vulnerability starts here and lasts through the circle that follows.
		setMeInvincible(false);
		actions[0] = new ActionNode("moveCircle", new CompilerGenerated.ActionCoroutine(moveCircle), new CompilerGenerated.ActionHandler(replaceCurrent));
		yield return null;
	}

	public virtual IEnumerator moveCircle(ActionNode action)
	{
		Vector2 start = coordinates;
		// Places the centre radius away from the bee, so the first rotationVector of (0, -6) at
		// -90 degrees, or (0, 6) at 90 degrees, starts the circle exactly at the bee's position.
		start.y = start.y - (- Mathf.Sign(actualTarget.x) * radius);
		Vector2 rotationVector = default(Vector2);
		float oldAngle = angle;
		// Runs until 540 degrees have been added, one and a half turns, ending on the far side of
		// the circle, two radii from the start.
		while (angle - oldAngle < 360 + 180)
		{
			rotationVector.x = Mathf.Cos(angle * Mathf.PI / 180f) * radius;
			rotationVector.y = Mathf.Sin(angle * Mathf.PI / 180f) * radius;
			// Turns by eight times movingSpeed degrees per second.
			angle += Globals.getSmoothDeltaTime() * movingSpeed * 8;
			// Sets the position to centre plus rotation instead of stepping from the current one.
			addToAbstractCoordinates(-coordinates + start + rotationVector);
			IEnumerator shooting = UnityRuntimeServices.GetEnumerator(shootPlasma());
			while (shooting.MoveNext())
			{
				yield return null;
			}
			yield return null;
		}
		actions[0] = new ActionNode("move", new CompilerGenerated.ActionCoroutine(move), new CompilerGenerated.ActionHandler(replaceCurrent));
		yield return null;
	}

	public override bool wantsToAttack()
	{
		 // Returning false keeps the base class from starting attacks on its own, so attacks begin
		 // only through startRaging.
		 return false;
	}

	public override Dictionary<string, float> setAnimatorProperties()
	{
		Dictionary<string, float> animationProps = new Dictionary<string, float>();
		animationProps.Add("colCount", 8f);
		animationProps.Add("rowCount", 3f);
		animationProps.Add("fps", 40f);
		return animationProps;
	}

	public virtual Dictionary<string, float> setShieldAnimatorProperties()
	{
		Dictionary<string, float> animationProps = new Dictionary<string, float>();
		animationProps.Add("colCount", 7f);
		animationProps.Add("rowCount", 3f);
		animationProps.Add("rowNum", 2f);
		animationProps.Add("fps", 20f);
		return animationProps;
	}

	public virtual void setShieldProperties()
	{
		Dictionary<string, float> animationProps = setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(animationProps);
		AnimatorProperties.getInstance().map[shield] = animationProps;
	}

	public override void startAttack()
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = 0f;
		animator.setStaticProps();
		animator.resume();
		setMeInvincible(true);
		disruptAttack = false;
		base.startAttack();
	}

	public override IEnumerator attackAnimation(Vector2 attackVector, Vector2 target)
	{
		IEnumerator generator = attackAnimationInvoker(attackVector, target);
		while (generator.MoveNext())
		{
			Vector2 dist = coordinates - target;
			// 400 is 20 squared, so the check compares against a distance of 20 without a square
			// root.
			if (disruptAttack && (dist.sqrMagnitude <= 400))
			{
				actions[0].send(new ActionNode("stopAttack", new ActionCallable(() =>
				{
				})));
			}
			yield return null;
		}
	}

	public override void setMeInvincible(bool b)
	{
		// The shield row resets only when turning on; turning off just hides the shield.
		if (shieldAnimator.props != null)
		{
			if (b)
			{
				shieldAnimator.props["rowNum"] = 0f;
				shieldAnimator.setStaticProps();
			}
		}
		invincible = b;
		toggleShield(b);
	}

	public virtual void toggleShield(bool b)
	{
		if (shield != null)
		{
			shield.renderer.enabled = b;
		}
	}

	public override IEnumerator returnFromAttack()
	{
		IEnumerator returning = UnityRuntimeServices.GetEnumerator(returnFromAttackInvoker());
		while (returning.MoveNext())
		{
			yield return null;
		}
		// After the base return finishes, calmDown rebuilds the move-over-idle list.
		calmDown();
		yield return null;
	}

	public override Drone getNew()
	{
		 return new AlienBeeBoss();
	}

	public override int getDamage()
	{
		// Reading the damage also drops the bee back into its calm, vulnerable cycle.
		calmDown();
		 return (int)damage;
	}

	public override void badHitMe()
	{
		ActionNode bounceAnimationAction = new ActionNode("bounceSetup", new CompilerGenerated.ActionCoroutine(bounceSetup), new CompilerGenerated.ActionHandler(keepRagingBehind));
		// A bounce is only added when none is running, the bee is not moving to the front and it
		// can be hit.
		if (!getState().Contains("bounce") && (invincible == false) && (!getState().Contains("moveToFront")))
		{
			actions.Insert(0, bounceAnimationAction);
		}
	}

	public override void survivedAHit()
	{
		CompilerGenerated.ActionCoroutine flash = new CompilerGenerated.ActionCoroutine(getAngry);
		actions[0] = new ActionNode("gettingAngry", flash);
		// Each survived hit speeds up movement and attack by 2.5%, compounding: after four hits
		// movingSpeed is about 80 × 1.1038 ≈ 88.3.
		movingSpeed *= 1.025f;
		attackSpeed *= 1.025f;
	}

	public override void doHitMe()
	{
		if (!invincible)
		{
			// hitpoints is checked before it is lowered, and the decrement itself happens in
			// getAngry, which survivedAHit starts.
			if (hitpoints <= 0)
			{
				// Random.Range with ints excludes the upper bound, so this picks "swoop1" or
				// "swoop2".
				Globals.playClipByName(Smash.getInstance().gameObject, RuntimeServices.op_Addition("swoop", UnityEngine.Random.Range(1, 3)));
				die();
				Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(eatTex, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.3f, this)));
			}
			else
			{
				survivedAHit();
			}
		}
		else
		{
			// While the shield's hit row is already playing, further hits neither restart it nor
			// replay the sound; resetShield ends the row through the callback.
			if (shieldAnimator.props["rowNum"] != 1f)
			{
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"] = 1f;
				shieldAnimator.props["mode"] = 2f;
				shieldAnimator.setStaticProps();
				Globals.playClipByName(GameObject.Find("Enemies"), "buzz");
				 shieldAnimator.registerCallback(new ActionCallable(resetShield));
				 shieldAnimator.resume();
			}
		}
	}

	public override void die()
	{
		// Stops the boss track and restores the regular music according to the current setting.
		Globals.stopClipByName(GameObject.Find("Levelmarker"), "walt_wald_zwg");
		Frogo.getMe().finishedEatingClip = "alienbee";
		Globals.musicOn(Globals.musicEnabled);
		base.die();
	}

	internal IEnumerator idleForever(ActionNode action)
	{
		// Never ends, so it sits below move as a fallback.
		for (; ; )
		{
			yield return null;
		}
	}

	/// <summary>
	/// Handler that pushes the action above the current one.
	/// </summary>
	internal void storeInFront(ActionNode action)
	{
		actions.Insert(0, action);
	}

	/// <summary>
	/// Handler that swaps out the running action.
	/// </summary>
	internal void replaceCurrent(ActionNode action)
	{
		actions[0] = action;
	}

	internal void takeOverAttackSuper(ActionNode action)
	{
		if (action.label == "attackSuper")
		{
			actions[0] = action;
		}
	}

	/// <summary>
	/// Handler that puts a startRaging action second, so raging resumes after the bounce chain at
	/// the front.
	/// </summary>
	internal void keepRagingBehind(ActionNode action)
	{
		if (action.label == "startRaging")
		{
			actions.Insert(1, action);
		}
	}

	internal IEnumerator startRaging(ActionNode action)
	{
		setMeInvincible(true);
		props = animator.props;
		animator.reset();
		props["rowNum"] = 0f;
		props["mode"] = 0f;
		props["maxCol"] = 8f;
		animator.setStaticProps();
		animator.resume();
		Vector2 target = targets[0];
		targets.RemoveAt(0);
		targets.Add(target);
		actualTarget = target;
		// Flies in a straight line to the untouched target, stopping within one frame's step.
		while ((coordinates - actualTarget).magnitude >= Globals.getSmoothDeltaTime() * movingSpeed)
		{
			addToAbstractCoords((actualTarget - coordinates).normalized * Globals.getSmoothDeltaTime() * movingSpeed);
			yield return null;
		}
		animator.reset();
		props["mode"] = 0f;
		props["fps"] = 40f;
		props["rowNum"] = 1f;
		animator.setStaticProps();
		enraged = true;
		animator.resume();
		float starttime;
		int i = 0;
		// Fires three shots 0.2 seconds apart before the attack starts.
		while (i < 3)
		{
			spawnProjectile(new Vector3(0.4f, -0.1f, -0.01f), new Vector2(0f, -1f));
			starttime = Time.time;
			while (Time.time < starttime + 0.2f) yield return null;
			i++;
		}
		startAttack();
		yield return null;
	}

	internal IEnumerator bounceSetup(ActionNode action)
	{
		setMeInvincible(true);
		setAnimationSpeed(0.0);
		hitTime = Time.time;
		// The tongue's x and z map to the bee's 2D coordinates; bounceVector points from root to
		// tip.
		Vector2 tip = new Vector2(Tongue.getInstance().tip.x, Tongue.getInstance().tip.z);
		Vector2 root = new Vector2(Tongue.getInstance().root.x, Tongue.getInstance().root.z);
		bounceVector = (tip - root).normalized;
		action.addChild(new ActionNode("bounceAnimation", new CompilerGenerated.ActionCoroutine(bounceAnimation), new CompilerGenerated.ActionHandler(keepRagingBehind)));
		yield return true;
	}

	internal IEnumerator bounceAnimation(ActionNode action)
	{
		action.addChild(new ActionNode("BackAnimation", new CompilerGenerated.ActionCoroutine(backAnimation), new CompilerGenerated.ActionHandler(keepRagingBehind)));
		// Queues the return bounce first, then moves along -bounceVector at bounceSpeed.
		while (doBounce(-bounceVector, bounceSpeed).MoveNext())
		{
			yield return null;
		}
		hitTime = Time.time;
	}

	internal IEnumerator backAnimation(ActionNode action)
	{
		action.addChild(animationStarter);
		// Queues animationStarter, then moves along bounceVector at bounceBackSpeed.
		while (doBounce(bounceVector, bounceBackSpeed).MoveNext())
		{
			yield return null;
		}
	}

	internal IEnumerator getAngry(ActionNode action)
	{
		Smash.getInstance().show(1f);
		Smash.getInstance().playSound("hit_zwischengegner");
		setMeInvincible(true);
		// The only place in this class where hitpoints is lowered.
		hitpoints--;
		float starttime = Time.time;
		props = animator.props;
		animator.reset();
		props["rowNum"] = 2f;
		props["mode"] = 0f;
		props["maxCol"] = 2f;
		animator.setStaticProps();
		animator.resume();
		// The anger flash lasts 0.3 seconds and is followed by moveEnrage, which restores the full
		// eight-column row and resumes move.
		action.addChild(new ActionNode("moveEnrage", new CompilerGenerated.ActionCoroutine(moveEnrage)));
		while (Time.time < starttime + 0.3f)
		{
			yield return null;
		}
	}

	internal IEnumerator moveEnrage(ActionNode action)
	{
		animator.reset();
		props["rowNum"] = 0f;
		props["mode"] = 0f;
		props["maxCol"] = 8f;
		animator.setStaticProps();
		animator.resume();
		action.addChild(new ActionNode("move", new CompilerGenerated.ActionCoroutine(move), new CompilerGenerated.ActionHandler(replaceCurrent)));
		yield return null;
	}

	/// <summary>
	/// Callback for the shield's hit row: restores the idle shield row and stops the buzz sound.
	/// </summary>
	internal void resetShield()
	{
		shieldAnimator.props["rowNum"] = 0f;
		shieldAnimator.props["mode"] = 0f;
		shieldAnimator.setStaticProps();
		shieldAnimator.resume();
		Globals.stopClipByName(GameObject.Find("Enemies"), "buzz");
	}

	internal IEnumerator attackAnimationInvoker(Vector2 attackVector, Vector2 target)
	{
		// Lets the attackAnimation and returnFromAttack overrides step through the
		// IntermediateEnemy implementations.
		return base.attackAnimation(attackVector, target);
	}

	internal IEnumerator returnFromAttackInvoker()
	{
		return base.returnFromAttack();
	}
}
