/*
 * A one-hitpoint bee built on BumbleBeeBoss. Its spawn and death handlers replace the base
 * versions, and setMeInvincible never makes it invincible.
 */
using UnityEngine;


[System.Serializable]
public class BumbleBee:BumbleBeeBoss {
	
	public BumbleBee ():base() {
	}
	
	public override void init( GameObject g ){
		base.init(g);
		this.hitpoints = 1;
		this.damage = 1;
		
		this.eatAnimationRow = 5;
		this.invincible = false;
	}

	public override void gotSpawned(){
		// The callback swaps in only a node labelled "attackSuper".
		actions[0].send(new ActionNode("move",move,delegate(ActionNode action){
			if(action.label == "attackSuper") actions[0] = action;
		}));
		Observer.getInstance().registerListener("TongueReachedTarget",this,tongueDropped);
		setSpawnProb(0);
	}

	public override Drone getNew() {
		return new BumbleBee();
	}
	
	public override void setMeInvincible( bool b ){
		this.invincible = false;
		// Instead of showing a shield, this sets the alpha of the second material's colour to 0.
		this.gameObject.transform.GetChild(0).gameObject.renderer.materials[1].SetColor("_Color",new Color(1,1,1,0));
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
