/*
 * Drives a drone that always wants to attack, using a queue of ActionNode coroutines in actions.
 * startAttack hands a chain of setup, a dive toward the frog and a return to the node at the
 * front. badHitMe pushes a bounce chain in front of it, and a shared "flyAway" event swaps the
 * front action for a flight off the top. getDamage zeroes hitpoints, switches the sprite row and
 * sends "stopAttack", so the return step becomes a falling death, while doHitMe kills the drone
 * and feeds it to the tongue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SuicideBomber : Drone
{
	public SuicideBomber ()
	{
	}

	/// <summary>
	/// Values set here override whatever base.init set, so base.init has to run first; subclasses
	/// call this and then overwrite attackSpeed, eatAnimationRow and eatTex.
	/// </summary>
	public override void init (GameObject g)
	{
		base.init (g);
		setAnimationSpeed (0);
		attackSpeed = 12f;
		firstAttackDelay = 0.1f;
		attackDelay = 0.5f;
		points = 5;
		eatAnimationRow = 0;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne") as Texture;
		Globals.playClipByName (GameObject.Find ("Enemies"), "biene_03_long", true);
		// Each initialised drone subscribes to the global "flyAway" event, which replaces its
		// current action with the flight away.
		Observer.getInstance ().registerListener ("flyAway", this, delegate {
			flyAway ();
		});
		if (gameObject.transform.Find ("bomb")) {
			// Random.Range with int bounds excludes 30, so 0 comes up in 1 of 30 draws, and the
			// bomb child is shown only then.
			hasBomb = (Random.Range (0, 30) == 0);
			gameObject.transform.Find ("bomb").gameObject.renderer.enabled = hasBomb;
		}
	}

	public virtual void flyAway ()
	{
		// Overwrites the current front action rather than queueing behind it, so an attack or
		// bounce in progress is dropped; with an empty queue the flight becomes the only action.
		ActionNode action = new ActionNode ("flyAway", flyAwayMovement);
		if (actions.Count > 0) {
			actions [0] = action;
		} else
			actions.Add (action);
	}

	internal IEnumerator flyAwayMovement (ActionNode node)
	{
		// Target x is an integer from -100 to 99 at height 100; each frame the drone moves toward
		// it by attackSpeed times the smoothed frame time, and dieHard removes it on arrival.
		Vector2 target = new Vector2 ((float)Random.Range (-100, 100), 100f);
		while ((target - coordinates).sqrMagnitude > Globals.getSmoothDeltaTime () * attackSpeed) {
			addToAbstractCoords ((target - coordinates).normalized * Globals.getSmoothDeltaTime () * attackSpeed);
			yield return null;
		}
		dieHard ();
		yield return null;
	}

	public override bool wantsToAttack ()
	{
		return true;
	}

	public override void startAttack ()
	{
		// Builds attackSuper with attackSetup as its child and sends it to the front action; with
		// no action queued, the attack never starts.
		ActionNode action = new ActionNode ("attackSuper", attackSuper);
		action.addChild (new ActionNode ("attackSetup", attackSetup));
		if (actions.Count > 0) {
			actions [0].send (action);
		}
	}

	internal IEnumerator attackSuper (ActionNode node)
	{
		yield return true;
	}

	internal IEnumerator attackSetup (ActionNode node)
	{
		setAnimationSpeed (0);
		yield return new WaitForSeconds (0.5f);
		// The frog's position is captured once, after the half-second pause, so the dive goes to
		// that spot even if the frog moves later.
		Vector2 target = Frogo.getMe ().coordinates;
		Vector2 attackVector = target - coordinates;
		// returnPosition is the first child's world position converted to abstract coordinates,
		// and it is where returnFromAttack later heads.
		returnPosition = getAbstractCoords (gameObject.transform.GetChild (0).position);
		// The second callback reacts to messages sent to this node: on "stopAttack", which
		// getDamage sends, the front action is replaced by its child, cutting the dive short.
		node.addChild (new ActionNode ("attackAnimation", (ActionNode n) => runAttackAnimation (n, attackVector, target), (ActionNode n) => {
			if (n.label == "stopAttack") {
				actions [0] = actions [0].getChild ();
			}
		}));
		yield return true;
	}

	internal IEnumerator runAttackAnimation (ActionNode node, Vector2 attackVector, Vector2 target)
	{
		// The return step is attached before the dive runs, so it is in place whether the dive
		// finishes or is cut off.
		node.addChild (new ActionNode ("attackReturn", (ActionNode a) => runAttackReturn (a, attackVector)));
		IEnumerator generator = attackAnimation (attackVector, target);
		while (generator.MoveNext()) {
			yield return null;
		}
	}

	internal IEnumerator runAttackReturn (ActionNode node, Vector2 attackVector)
	{
		node.addChild (animationStarter);
		IEnumerator gen = null;
		// getDamage sets hitpoints to 0, so a hit drone falls away through dieMovement instead of
		// flying back.
		if (hitpoints > 0) {
			gen = returnFromAttack ();
		} else {
			gen = dieMovement (attackVector);
		}
		while (gen.MoveNext()) {
			yield return null;
		}
	}

	public virtual IEnumerator dieMovement (Vector2 attackVector)
	{
		if (Globals.sfxEnabled) {
			Globals.playClipByName (GameObject.Find ("Enemies"), "bee_high");
		}
		// Example: a dive to the right (attackVector.x > 0) gives dieVector an x between -1.5 and
		// -0.5 and a y of 1, so the drone rises back the way it came.
		Vector2 dieVector = new Vector2 (-Mathf.Sign (attackVector.x) * Random.Range (0.5f, 1.5f), 1f);
		// The drone rises until it is 20 units higher relative to the frog than at the start:
		// starting 30 above the frog, it stops at 50 above. Meanwhile z drops by 10 per unit of
		// Drone.deltatime.
		int target = (int)(coordinates.y - Frogo.getMe ().coordinates.y + 20);
		while (coordinates.y - Frogo.getMe ().coordinates.y < target) {
			addToAbstractCoordinates (dieVector * 4f * attackSpeed * Drone.deltatime, false);
			float newZ = gameObject.transform.position.z - 10 * Drone.deltatime;
			Vector3 position = gameObject.transform.position;
			position.z = newZ;
			gameObject.transform.position = position;

			yield return null;
		}
		// Then it falls: y flips to -1, x shrinks by a factor of 1.6, and y loses 0.05 more each
		// frame, so the fall speeds up until coordinates.y reaches -100.
		dieVector.y = -dieVector.y;
		dieVector.x = dieVector.x / 1.6f;
		while (coordinates.y > -100) {
			addToAbstractCoordinates (dieVector * 8f * attackSpeed * Drone.deltatime, false);
			dieVector.y -= 0.05f;
			yield return null;
		}

		dieHard ();
		yield return null;
	}

	public override void setAnimationSpeed (double speed)
	{
		if (gameObject.GetComponentInChildren (typeof(Animation))) {
			foreach (AnimationState state in (Animation)gameObject.GetComponentInChildren (typeof(Animation))) {
				state.speed = 0f;
			}
		}
	}

	public override Dictionary<string, float> setAnimatorProperties ()
	{
		Dictionary<string, float> props = new Dictionary<string, float> ();
		// The sprite sheet has 8 columns and 2 rows and plays at 20 fps; getDamage later switches
		// to row 1 and mode 2.
		props.Add ("colCount", 8);
		props.Add ("rowCount", 2);
		props.Add ("fps", 20);
		props.Add ("mode", 0);
		return props;
	}

	public override Drone getNew ()
	{
		// Returns a fresh instance of the same class; each subclass overrides this so that copies
		// keep their type.
		return new SuicideBomber ();
	}

	public override void badHitMe ()
	{
		if (hitpoints > 0) {
			ActionNode bounce = new ActionNode ("bounceSetup", startBounce);
			// Only a living drone bounces, and no second bounce is queued while the state already
			// contains "bounce"; the bounce goes ahead of the current action.
			if (!getState ().Contains ("bounce")) {
				actions.Insert (0, bounce);
			}
		}
	}

	internal IEnumerator startBounce (ActionNode node)
	{
		setAnimationSpeed (0);
		hitTime = Time.time;
		// The bounce direction is the tongue's root-to-tip direction in the x/z plane, normalized;
		// bounceAway moves against it and bounceBack moves along it.
		Vector2 tip2 = new Vector2 (Tongue.getInstance ().tip.x, Tongue.getInstance ().tip.z);
		Vector2 root2 = new Vector2 (Tongue.getInstance ().root.x, Tongue.getInstance ().root.z);
		bounceVector = (tip2 - root2).normalized;
		node.addChild (new ActionNode ("bounceAnimation", bounceAway));
		yield return true;
	}

	internal IEnumerator bounceAway (ActionNode node)
	{
		node.addChild (new ActionNode ("bounceBackAnimation", bounceBack));
		while (doBounce(-bounceVector, bounceSpeed).MoveNext()) { 
			yield return null;}
		hitTime = Time.time;
	}

	internal IEnumerator bounceBack (ActionNode node)
	{
		node.addChild (animationStarter);
		while (doBounce(bounceVector, bounceBackSpeed).MoveNext()) { 
			yield return null;}
	}

	public override void doHitMe ()
	{
		if (hitpoints > 0 && !invincible) {
			// Random.Range(1, 3) yields 1 or 2, picking one of two swoop clips.
			Globals.playClipByName (Smash.getInstance ().gameObject, "swoop" + Random.Range (1, 3));
			die ();

			// The tongue receives, through a "tongueHit" node, the eat texture, 70% of the first
			// child's scale and this drone.
			Tongue.getInstance ().actions [0].send (new ActionNode ("tongueHit", Tongue.getInstance ().hitEnemy (eatTex, gameObject.transform.GetChild (0).renderer.transform.localScale * .7f, this)));
		}

	}

	public virtual void spawnProjectile ()
	{
		// The projectile spawns 1 unit below the drone and 0.01 further along negative z.
		new DroneProjectile ().clone (gameObject.transform.position + new Vector3 (0, -1, -0.01f));
	}

	public override void die ()
	{
		base.die ();
	}

	public override int getDamage ()
	{
		try {
			// Zeroing hitpoints makes runAttackReturn choose dieMovement, and makes badHitMe and
			// doHitMe do nothing afterwards.
			hitpoints = 0;
			animator = ((AnimateMe)gameObject.transform.GetComponentInChildren (typeof(AnimateMe))).animator;
			props = animator.props;
			animator.reset ();
			props ["rowNum"] = 1;
			props ["mode"] = 2; 
			animator.setStaticProps ();
			animator.resume ();
		} catch (System.Exception) {
		}
		;
		// This "stopAttack" message is what the attackAnimation callback set up in attackSetup
		// listens for.
		actions [0].send (new ActionNode ("stopAttack", new ActionCallable (delegate {
		})));
		return (int)damage;
	}
}
