/*
 * Wabe drone with the snake2 pattern, which is set before base.init; the values set after
 * base.init match the Wabe defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SquadroneSuicideBomberWabe1 : SquadroneSuicideBomberWabe
{
	public SquadroneSuicideBomberWabe1 ()
	{
	}
	public override void init (GameObject g)
	{
		squadronePattern = "snake2";
		base.init (g);
		attackSpeed = 24;
		attackDelay = 3;
		firstAttackDelay = 5;
		movingSpeed = 15;
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (-100, 30));
		targets.Add (new Vector2 (100, 30));
		origSpeed = movingSpeed;

		setAnimationSpeed (1);

	}

	public override Drone getNew ()
	{
		return new SquadroneSuicideBomberWabe1 ();
	}
}
