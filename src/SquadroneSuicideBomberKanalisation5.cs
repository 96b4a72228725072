/*
 * Sets up a squadron drone with the delta3 pattern, a first attack delay of 5 and two waypoints at
 * x -100 and 100, height -20.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SquadroneSuicideBomberKanalisation5 : SquadroneSuicideBomberKanalisation
{
	public SquadroneSuicideBomberKanalisation5 ()
	{
	}
	public override void init (GameObject g)
	{
		// Assigned before base.init so the pattern is already set during that call.
		squadronePattern = "delta3";
		base.init (g);
		attackSpeed = 24;
		attackDelay = 3;
		firstAttackDelay = 5;
		movingSpeed = 15;
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (-100, -20));
		targets.Add (new Vector2 (100, -20));
		origSpeed = movingSpeed;

		setAnimationSpeed (1);

	}

	public override Drone getNew ()
	{
		return new SquadroneSuicideBomberKanalisation5 ();
	}
}
