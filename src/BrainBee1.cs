/*
 * A two-hitpoint BrainBeeBoss whose shield never stays up. Its spawn and death handlers replace
 * the base ones instead of chaining, so the boss music switch in BrainBeeBoss is skipped.
 */
using UnityEngine;

[System.Serializable]
public class BrainBee1:BrainBeeBoss {
	
	public BrainBee1():base(){
	}
	
	public override void init( GameObject g ){
		base.init(g);
		this.hitpoints = 2;
		this.damage = 1;
		this.invincible = false;
		
	}
	
	public override void gotSpawned(){
		// The move node goes to the current front action, and its callback replaces the front only
		// with a node labelled "attackSuper".
		actions[0].send(new ActionNode("move",move,delegate(ActionNode action){
			if(action.label == "attackSuper") actions[0] = action;
		}));
		Observer.getInstance().registerListener("TongueReachedTarget",this,tongueDropped);
		// Spawning is switched off while this bee lives, and die restores lastSpawnProb.
		setSpawnProb(0);
	}

	public override Drone getNew() { 
		return new BrainBee1();
	}
	
	/// <summary>
	/// The shield row may still be reset, but invincible always ends false and the shield is
	/// hidden.
	/// </summary>
	public override void setMeInvincible( bool b ){
		if(this.shieldAnimator.props != null) {
			if(b){
				this.shieldAnimator.props["rowNum"] = 0f;
				this.shieldAnimator.setStaticProps();
			} 
		}
		invincible = false;
		toggleShield(false);
	}
	
	public override void die(){
		setSpawnProb(lastSpawnProb);
		showComboTail();
		Observer.getInstance().deregisterListener("TongueReachedTarget",this);
		Globals.addToHighscore(points);
		showPoints();
		dieHard();
	}
	
}
