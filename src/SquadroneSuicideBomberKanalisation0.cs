/*
 * Sets the pattern to snake1 before base.init, so the base picks moveSnake and registers under
 * that pattern. It then restates the parent's settings with a first attack delay of 5.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class SquadroneSuicideBomberKanalisation0 : SquadroneSuicideBomberKanalisation {
	public override void init(GameObject g) {
		squadronePattern = "snake1";
		base.init(g);
		attackSpeed = 24.0f;
		attackDelay = 3.0f;
		firstAttackDelay = 5.0f;
		movingSpeed = 15.0f;
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (-100.0f, 30.0f));
		targets.Add (new Vector2 (100.0f, 30.0f));

		origSpeed = movingSpeed;
		
		setAnimationSpeed (1);
	}

	
	public override Drone getNew() {
		return new SquadroneSuicideBomberKanalisation0 ();
	}

}
