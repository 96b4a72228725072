/*
 * A tutorial fly that spawns outside the screen near the "Enemies" object. It flies sideways
 * toward the side the frog was on when move began, and is removed once its |x| passes 200.
 */
using System;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
 public class TutorialFly3 : TutorialFly1 {
	
	public TutorialFly3() {
		this.spawnOutside = true;
	}


	public override IEnumerator move (ActionNode action) {
		// Taken once, so the direction never changes; only the sign of x is used, at 10 units per
		// second of smoothed time.
		Vector2 frogvec = Frogo.getMe().coordinates - this.coordinates;
		while(true) {
			this.addToAbstractCoords(new Vector2(Mathf.Sign(frogvec.x)*Globals.getSmoothDeltaTime()*10,0));
			yield return null;
			if(Mathf.Abs(this.coordinates.x)>200) this.dieHard();
		}
		
	}

	public override Drone getNew () {	return new TutorialFly3(); }

	public override Vector3 getRandomSpawnPosOutsideScreen() {
		Vector3 spawnPos = new Vector3();
		Vector3 enemyContPos = GameObject.Find("Enemies").transform.position;
		spawnPos.y = UnityEngine.Random.Range(25,35) + enemyContPos.y;
		if(spawnPos.y - enemyContPos.y < 35){
						// Both int ranges exclude the top value: x lands from -5 to 2 or from 36
						// to 41 past the container, each side with even odds.
						spawnPos.x = ( (UnityEngine.Random.Range(0,2)==0) ? UnityEngine.Random.Range(-5,3) : UnityEngine.Random.Range(36,42) ) + enemyContPos.x;
		} else {
						spawnPos.x = UnityEngine.Random.Range(-5,42) + enemyContPos.x;
		}
		return spawnPos;
	}
}
