/*
 * A boss enemy that sits idle: init gives it one hitpoint, collision radii of 9 and a single
 * "idle" action whose coroutine never finishes. reset runs init again on the stored gameObject and
 * then recomputes the abstract coordinates. showPoints clones the "EarnedPoints" object under
 * "MovingContainer" and shows points times the current multiplier above Walt.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Boss:IntermediateEnemy{
	public Transform child;

	public Boss():base(){
	}
	
	
	public override Vector3 getSecCamPos(){
		return new Vector3(21.02317f, 29.19864f, 268.2752f);
	}
	
	public override Vector3 getSecCamEndPos(){
		return new Vector3(18.05554f, 25.15753f, 242.2086f);
	}

	public override Drone getNew (){
		return new Boss();
	}
	
	public override void init(GameObject g){
		hitpoints = 1;
		gameObject = g;
		deltatime = Globals.getSmoothDeltaTime();
		attackSpeed = 100;
		idle = true;
		invincible = false;
		lastpos = new Vector2(0,0);
		bounceVector = new Vector2(0,0);
		hitTime = 0;
		bounceTime = 0.5f;
		bounceSpeed = 20;
		// The return bounce is a quarter of the outward one: 20 / 4 = 5.
		bounceBackSpeed = bounceSpeed/4;
		returnToLastPos = false;
		collisionRadius = 9;
		innerCollisionRadius = 9;
		points = 0;
		this.damage = 1f;
		eatSprite = "zungenspitze_hummel";
		eatTex = Resources.Load("Textures/"+eatSprite) as Texture;
		actions = new List<ActionNode>();
		// Any node handed to this callback is inserted at index 0, ahead of the idle node.
		actions.Add(new ActionNode("idle",idleLoop,delegate(ActionNode action){
			actions.Insert(0,action);
		}));
	}
	
	public override void showPoints(){
		GameObject walt = Globals.getWalt();
		GameObject earnedPoints = GameObject.Instantiate(GameObject.Find("EarnedPoints")) as GameObject;
		earnedPoints.transform.parent = GameObject.Find("MovingContainer").transform;
		(earnedPoints.transform.GetComponent(typeof(EarnedPointsBehaviour)) as EarnedPointsBehaviour).show(""+Multiplyers.getInstance().getValue()*points,walt.transform.position + new Vector3(0,10,-5));
	}
	
	public virtual void reset(){
	    // init reads nothing from g beyond storing it, so gameObject must already be set from an
	    // earlier init.
	    this.init(gameObject);
		transformToNaturalCoords();
	}
	
	IEnumerator  idleLoop( ActionNode action ){
		// Yields once per frame forever, so this action never completes by itself.
		while(true){
			yield return null;
		}
	}
	
	public override Vector3 transformToNaturalCoords(){
		// Coordinates come from the first child's world position, while the root position is what
		// gets returned.
		child = gameObject.transform.GetChild(0);
		this.coordinates = getAbstractCoords(child.position);
		return gameObject.transform.position;
	}
}
