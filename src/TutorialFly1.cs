/*
 * A tutorial fly that stays still and spawns at four fixed offsets from the "Enemies" object,
 * repeating. getRandomSpawnPos fires "newSpawnLoc", whose listener from the constructor advances
 * the generator, then reads its current value. Spawn and death are announced as
 * "TutorialFlySpawned" and "TutorialFlyDied".
 */
using System;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
public class TutorialFly1 : Fly {

	public IEnumerator spawnposgenerator;

	public TutorialFly1 () {
		this.spawnOutside = false;
		this.spawnposgenerator = spawnPointGenerator();
		// This listener is what moves spawnposgenerator forward; getRandomSpawnPos relies on it
		// before reading Current.
		Observer.getInstance().registerListener("newSpawnLoc",this,new CallableAdapter(new Action(this.genMoveNext)));
	}

	public override void init(GameObject g){
		base.init(g);
		Observer.getInstance().fireEvent("TutorialFlySpawned");
	}

	public override IEnumerator move (ActionNode action) {
		// Yields once and ends, so the fly never moves.
		yield return null;
	}



	public override Drone getNew () {	return new TutorialFly1(); }

	public override void die () {
		base.die();
		Observer.getInstance().fireEvent("TutorialFlyDied");
	}

	
	public override void doHitMe() {
		Texture tex = Resources.Load("Textures/zungenspitze_fly") as Texture;
		// Range with int bounds excludes the top value, so this plays "swoop1" or "swoop2".
		Globals.playClipByName(Smash.getInstance().gameObject, "swoop" + UnityEngine.Random.Range(1,3));
		this.die();
		// The tongue's first action gets the hit texture and half the scale of the fly's first
		// child.
		Tongue.getInstance().actions[0].send(new ActionNode("tongueHit",Tongue.getInstance().hitEnemy(tex,this.gameObject.transform.GetChild(0).renderer.transform.localScale*0.5f,this)));
	}

	public override Vector3 getRandomSpawnPos() {
		Observer.getInstance().fireEvent("newSpawnLoc");
		return (Vector3) this.spawnposgenerator.Current;
	}

	public virtual void genMoveNext() {
		this.spawnposgenerator.MoveNext();
	}

	internal IEnumerator spawnPointGenerator() {
		// Read only on the generator's first MoveNext, so later moves of "Enemies" are not
		// followed.
		Vector3 enemyContPos = GameObject.Find("Enemies").transform.position;
		while(true) {
			yield return new Vector3(enemyContPos.x+7,enemyContPos.y+27,enemyContPos.z);
			yield return new Vector3(enemyContPos.x+27,enemyContPos.y+34,enemyContPos.z);
			yield return new Vector3(enemyContPos.x+32,enemyContPos.y+29,enemyContPos.z);
			yield return new Vector3(enemyContPos.x+16,enemyContPos.y+35,enemyContPos.z);
		}
	}

}
