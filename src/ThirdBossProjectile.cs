/*
 * A boss projectile built on the suicide bomber. init places it at the level-three boss's height,
 * straight above the player's x, and puts an "attack" action first. That attack queues a dive
 * toward the player's recorded position. Once the boss's "shoota" clip stops, it moves the
 * projectile back above the boss. Hits do nothing, it never asks to attack, and its death path
 * flings it aside before dropping it below y = -100.
 */
using System;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
public class ThirdBossProjectile : SuicideBomber
{
	public ThirdBossProjectile () {}

	public override void init(GameObject g){
		base.init(g);
		this.attackSpeed = 32;
		this.firstAttackDelay = 0;
		this.attackDelay = 0;
		Vector2 bossCoordinates = LevelThreeBoss.instance.coordinates;
		bossCoordinates.x = Frogo.getMe().coordinates.x;
		this.coordinates = bossCoordinates;
		
		// Inserting at index 0 makes the attack run ahead of any actions queued by the base init.
		if(this.actions.Count > 0) this.actions.Insert(0,new ActionNode("attack", new CallableAdapter(new Func<ActionNode, IEnumerator>(delegate (ActionNode action) {	return this.attack(action); }))));
		else this.actions.Add(new ActionNode("attack", new CallableAdapter(new Func<ActionNode, IEnumerator>(delegate (ActionNode action) {	return this.attack(action); }))));
	}


	public virtual IEnumerator attack (ActionNode action) {
			Vector2 target = Frogo.getMe().coordinates;
			Vector2 attackVector = target - this.coordinates;
			action.addChild(new ActionNode("attackAnimation", new CallableAdapter(new Func<ActionNode, IEnumerator>(delegate(ActionNode _action) {
			return	this.attackAnimation(attackVector,target);
			}))));
			yield return null;
			// Polls once per frame, so the repositioning below waits for the boss's "shoota" clip
			// to finish.
			while (LevelThreeBoss.instance.bossObject.animation.IsPlaying("shoota")) {yield return null;}
			Vector2 newCoordinates = LevelThreeBoss.instance.coordinates;
			newCoordinates.x = Frogo.getMe().coordinates.x; ;
			newCoordinates.y += 10;
			// Moves by the difference, so the projectile lands exactly on newCoordinates wherever
			// it was.
			this.addToAbstractCoordinates(-this.coordinates+newCoordinates);
			yield return null;

		}
		
	public override Drone getNew () {	return new ThirdBossProjectile(); }
	
	public override IEnumerator attackAnimation (Vector2 attackVector, Vector2 target) {
		this.addToAbstractCoordinates(attackVector.normalized*attackSpeed*deltatime);
		// Atan of x/y is the tilt from vertical in radians; dividing by PI and multiplying by 180
		// gives degrees, so a vector (1,1) turns the sprite 45 degrees. Rotate adds to the current
		// rotation.
		float angle = Mathf.Atan(attackVector.x/attackVector.y);
		this.gameObject.transform.Rotate(new Vector3(0,0,(angle/(float)(System.Math.PI))*180));
		var rest = this.coordinates-target;
		// The side test depends on the sign of attackVector.y; each frame moves straight down by
		// attackSpeed times deltatime.
		while((attackVector.y>=0) ? rest.y < 0 : rest.y > 0  ) {
			this.addToAbstractCoordinates((Vector2) new Vector3(0,-1,0)*attackSpeed*deltatime);
			rest = this.coordinates-target;
			yield return null;
		}
		this.dieHard();
		yield return null;
	}

	public override void hitMe () {}
	public override void badHitMe () {}


	public override IEnumerator dieMovement (Vector2 attackVector) {
		// x takes the sign opposite to attackVector.x with a random size from 0.5 to 1.5, and y is
		// 1, so the first phase flies up and away.
		Vector2 dieVector = new Vector2(-Mathf.Sign(attackVector.x)*UnityEngine.Random.Range(0.5f,1.5f),1);
		// The goal is 20 above the current height relative to the player, truncated to int: a gap
		// of 5.7 gives 25.
		int target = (int) (this.coordinates.y- Frogo.getMe().coordinates.y+20);
		while(this.coordinates.y- Frogo.getMe().coordinates.y<target) {
			this.addToAbstractCoordinates(dieVector*4*attackSpeed*deltatime);
			Vector3 position = this.gameObject.transform.position;
			position.z = position.z - 10*deltatime;
			this.gameObject.transform.position = position;
			yield return null;
		}
		// Second phase: y turns downward, x shrinks by 1.6, and y drops another 0.05 each frame,
		// so the fall speeds up.
		dieVector.y = - dieVector.y;
		dieVector.x = dieVector.x/1.6f;
		while(this.coordinates.y>-100) {
			this.addToAbstractCoordinates(dieVector*8*attackSpeed*deltatime);
			dieVector.y = dieVector.y - 0.05f;
			yield return null;
		}
		this.dieHard();
		yield return null;
	}

	public override IEnumerator returnFromAttack () {
		// Steps attackAnimation once per frame until it ends, which includes its dieHard call.
		IEnumerator gen = this.attackAnimation(-(this.returnPosition - this.coordinates),(-10)*returnPosition);
		while(gen.MoveNext()) yield return null;
	}

	public override Dictionary<string,float> setAnimatorProperties() {
		Dictionary<string,float> dictionary = new Dictionary<string, float>();
		dictionary.Add("colCount",8);
		dictionary.Add("rowCount",1);
		dictionary.Add("fps",10);
		dictionary.Add("mode",0);
		return dictionary;
	}
	
	public override bool wantsToAttack () {	return false; }

}
