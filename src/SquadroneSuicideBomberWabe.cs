/*
 * Base behaviour for a family of squadron drones. init sets speeds, waypoints and an eat texture.
 * Attacks are picked at random, scaled to the size of the squadron. Shots fire only inside a zone.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Random = UnityEngine.Random;


[Serializable]
public class SquadroneSuicideBomberWabe : SquadroneSuicideBomber {

	public SquadroneSuicideBomberWabe(){
	}

	
	
	public override void init (GameObject g){ 
		base.init(g);
		this.attackSpeed = 24; 
		this.attackDelay = 3;
		this.firstAttackDelay = 5;
		this.movingSpeed = 15;
		this.targets = new List<Vector2>(); 
		this.targets.Add(new Vector2(-100,30));
		this.targets.Add(new Vector2(100,30));
		this.origSpeed = movingSpeed;
		setAnimationSpeed(1);
		eatAnimationRow = 4;
		eatTex = Resources.Load("Textures/zungenspitze_drohne_05") as Texture;
	}

	public override void setAnimationSpeed(double speed){
		// Does nothing when no Animation component exists among the children.
		if (this.gameObject.GetComponentInChildren (typeof(Animation))) {
			foreach (AnimationState animState in (Animation)this.gameObject.GetComponentInChildren (typeof(Animation))) {
				animState.speed = (float)speed;
			}
		}
	}

	public override Drone getNew(){
		return new SquadroneSuicideBomberWabe();
	}

	public override bool wantsToAttack ()
	{
			// Range excludes its upper bound, so the chance is 1 in 10 times the squadron size; a
			// squadron of five gives 1 in 50.
			return UnityEngine.Random.Range (0, 10 * SquadroneCoordinator.getInstance (spawnerName).squadron.Count) == 0;
	}

	public override void shoot ()
	{
		// Fires only while |x| is below 100 and y is above 10, and then with a chance of 1 in 5
		// (Range gives 0 to 4).
		if (!(Mathf.Abs (coordinates.x) >= 100 || coordinates.y <= 10) && Random.Range (0, 5) == 0) {
			Globals.playClipByName (GameObject.Find ("Enemies"), "slimeball_shoot_fast");
			this.spawnProjectile ();
		} 
	}
} 
