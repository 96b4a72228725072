/*
 * A two-headed boss enemy with 2 hitpoints that never turns invincible. On spawn it starts its
 * move action, listens for "TongueReachedTarget", and sets its spawn probability to 0. die sets
 * that back to lastSpawnProb, drops the listener and adds its points.
 */
using System;
using System.Collections;
using Object = System.Object;
using System.Collections.Generic;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
public class TwoFace : TwoFaceBoss {
	public TwoFace () {}

	public override void init(GameObject g){
		base.init(g);
		this.hitpoints = 2;
		this.damage = 1;
		this.invincible = false;
	}

	public override void gotSpawned() {
		this.actions[0].send(new ActionNode("move", new CallableAdapter(new Func<ActionNode, IEnumerator>(delegate (ActionNode action) {	return this.move(action); })), new CallableAdapter(new Action<ActionNode>(delegate (ActionNode action) {
			// Replaces the first action slot when an action labelled "attackSuper" comes back.
			if(action.label == "attackSuper") this.actions[0] = action;
		}	))));
		Observer.getInstance().registerListener("TongueReachedTarget",this,new CallableAdapter(new Action(this.tongueDropped)));
		base.setSpawnProb(0);
	}
	
	public override Drone getNew () {	return new TwoFace(); }
	
	public override void setMeInvincible(bool b) {
		// The argument is ignored: invincible stays false and material 1 is made fully
		// transparent.
		this.invincible = false;
		this.gameObject.transform.GetChild(0).gameObject.renderer.materials[1].SetColor("_Color", new Color(1,1,1,0));
	}
	
	public override void die () {
		this.setSpawnProb(this.lastSpawnProb);
		this.showComboTail();
		Observer.getInstance().deregisterListener("TongueReachedTarget",this);
		Globals.addToHighscore(this.points);
		this.showPoints();
		// Finishes with dieHard instead of calling base.die.
		this.dieHard();
	}


}
