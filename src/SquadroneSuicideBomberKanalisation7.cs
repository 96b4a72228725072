/*
 * Drone for the syncAttack pattern that never chooses to attack on its own; instead moveStraight
 * slides it sideways to x -40 and then starts the attack of every squadron member at once.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SquadroneSuicideBomberKanalisation7 : SquadroneSuicideBomberKanalisation
{
	public SquadroneSuicideBomberKanalisation7 ()
	{
	}
	public override void init (GameObject g)
	{
		squadronePattern = "syncAttack";
		base.init (g);
		attackSpeed = 24;
		attackDelay = 3;
		firstAttackDelay = 1;
		movingSpeed = 15;
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (-40, 0));
		origSpeed = movingSpeed;
	}

	public override IEnumerator moveStraight (ActionNode action)
	{
	
		// Moves the first waypoint to the end so that calls cycle through the list; with the
		// single entry the target is always (-40, 0).
		Vector2 target = targets [0];
		targets.RemoveAt (0);
		targets.Add (target);
	
		// Each frame moves one step; at speed 15 and a delta of 0.02 the step is 0.3, and the loop
		// stops once the drone is within 0.3 of the target.
		while (Mathf.Abs (coordinates.x - target.x) >= Globals.getSmoothDeltaTime () * movingSpeed) {
			float dx = Mathf.Sign (target.x - coordinates.x) * Globals.getSmoothDeltaTime () * movingSpeed;
			addToAbstractCoords (new Vector2 (dx, 0));
			yield return null;
		}
		// Closes the leftover gap so that x lands exactly on target.x; y is never changed.
		addToAbstractCoords (new Vector2 (target.x - coordinates.x, 0));
		yield return null;
		foreach (SquadroneSuicideBomber s in SquadroneCoordinator.getInstance (spawnerName).squadron) {
			s.startAttack ();
		}

		yield return null;
	}

	public override Drone getNew ()
	{
		return new SquadroneSuicideBomberKanalisation7 ();
	}

	public override bool wantsToAttack ()
	{
		return false;
	}
}
