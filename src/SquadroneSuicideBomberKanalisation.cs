/*
 * Squadron bomber whose init runs the base setup, then restates speeds and waypoints with a first
 * attack delay of 5. It also restarts animation at speed 1 and sets its own eat row and texture.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class SquadroneSuicideBomberKanalisation : SquadroneSuicideBomber {
	public override void init(GameObject g) {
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
		eatAnimationRow = 1;
		eatTex = Resources.Load("Textures/zungenspitze_drohne_02") as Texture;
	}

	public override void setAnimationSpeed (double speed) {
		// Sets the speed on every state of the first Animation found among the children, and does
		// nothing if there is none.
		if (gameObject.GetComponentInChildren(typeof(Animation))) {
			foreach (AnimationState a in (Animation)gameObject.GetComponentInChildren(typeof(Animation))) {
				a.speed = (float)speed;
			}
		}
	
	}


	public override Drone getNew() {
		return new SquadroneSuicideBomberKanalisation ();
	}

	public override bool wantsToAttack() {
		return UnityEngine.Random.Range (0, 10 * SquadroneCoordinator.getInstance (spawnerName).squadron.Count) == 0;
	}

}
