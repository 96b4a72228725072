/*
 * Wabe drone with the snake1 pattern, which is set before base.init; the values set after
 * base.init match the Wabe defaults.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[Serializable]
public class SquadroneSuicideBomberWabe0 : SquadroneSuicideBomberWabe
{
	public SquadroneSuicideBomberWabe0 ()
	{
	}
	public override void init (GameObject g)
	{
		squadronePattern = "snake1";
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
		return new SquadroneSuicideBomberWabe0 ();
	}
}
