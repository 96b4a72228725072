/*
 * A falling projectile built on SuicideBomber that never attacks on its own timer and ignores all
 * hits. init places an attack action at the front of the action list. When that action runs, it
 * captures the player's current coordinates and adds a child action that moves the projectile
 * along y until it drops below -23, then destroys it. Death movement and returning from an attack
 * also destroy it straight away.
 */
using System;
using UnityEngine;
using System.Collections.Generic;
using System.Collections;

[Serializable]
public class DroneProjectile : SuicideBomber
{
	public override void init (GameObject g)
	{
		base.init (g);
		attackSpeed = 60f;
		firstAttackDelay = 0;
		attackDelay = 0;
		hitpoints = 0;
		// Inserting at index 0 makes the attack run before any inherited actions; an empty list
		// gets a plain Add.
		if (actions.Count <= 0) {
			actions.Add (new ActionNode ("attack", attack));
		} else {
			actions.Insert (0, new ActionNode ("attack", attack));
		}
	}

	public virtual IEnumerator attack (ActionNode action)
	{
		Vector2 target = Frogo.getMe ().coordinates;
		Vector2 attackVector = (target - coordinates);
		// The target is captured when the action runs, so the projectile aims at where the player
		// was then.
		action.addChild (new ActionNode ("attackAnimation", delegate(ActionNode action2) {
			return runAttackAnimation (attackVector, target);
		}));
		yield return null;
	}

	private IEnumerator runAttackAnimation (Vector2 attackVector, Vector2 target)
	{
		var gen = attackAnimation (attackVector, target);
		// Yields once per animation step, so the projectile moves one step per frame.
		while (gen.MoveNext ()) {
			yield return null;
		}
	}

	public override Drone getNew ()
	{
		return new DroneProjectile();
	}

	public override IEnumerator attackAnimation (Vector2 attackVector, Vector2 target)
	{
		// Only the y component is used. For example, a vector of (3,-4) normalises to a y of -0.8,
		// which gives -48 units per second at a speed of 60.
		addToAbstractCoordinates (new Vector2 (0, attackVector.normalized.y * attackSpeed * deltatime), false);
		while (coordinates.y > -23) {
			yield return null;
			addToAbstractCoordinates (new Vector2 (0, attackVector.normalized.y * attackSpeed * deltatime), false);
		}
		dieHard ();
		yield return null;
	}

	public override IEnumerator dieMovement (Vector2 attackVector)
	{
		dieHard ();
		yield return null;
	}

	public override void hitMe ()
	{
	}

	public override void badHitMe ()
	{
	}

	public override void dieHard ()
	{
		base.dieHard ();
	}

	public override IEnumerator returnFromAttack ()
	{
		dieHard ();
		yield return null;
	}

	public override Dictionary<string,float> setAnimatorProperties ()
	{
		Dictionary<string,float> dict = new Dictionary<string, float> ();
		// These are sprite-sheet settings: 8 columns, 1 row and 16 frames per second.
		dict.Add ("colCount", 8f);
		dict.Add ("rowCount", 1f);
		dict.Add ("fps", 16f);
		dict.Add ("mode", 0);
		return dict;	
	}

	public override bool wantsToAttack ()
	{
		// Returning false means the timer in DroneBehaviour never starts an attack; the action
		// list drives the attack instead.
		return false;	
	}
}
