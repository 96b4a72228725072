/*
 * Same as BigMouth1, except getNew creates BigMouth2 instances.
 */
using UnityEngine;

[System.Serializable]
public class BigMouth2: BigMouth1 {
	public override void init(GameObject g){
		base.init(g);
	}
	public override Drone getNew(){
		return new BigMouth2();
	}
}
