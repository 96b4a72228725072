/*
 * A boss variant with 2 hitpoints whose shield is never raised. While alive it listens for
 * TongueReachedTarget and sets spawn probability to zero. On death it restores lastSpawnProb and
 * awards its points.
 */
using UnityEngine;

[System.Serializable]
public class BigMouth1: BigMouthBoss {
	public override void init(GameObject g){
		base.init(g);
		hitpoints=2;
		damage=1;
		invincible=false;
	}
	public override void gotSpawned(){
		actions[0].send(new ActionNode("move",DelegateCallable.FromCoroutine(move),DelegateCallable.FromHandler(action=>{
			if(action.label=="attackSuper")this.actions[0]=action;
		})));
		Observer.getInstance().registerListener("TongueReachedTarget",this,DelegateCallable.FromAction(tongueDropped));
		setSpawnProb(0f);
	}
	public override Drone getNew(){
		return new BigMouth1();
	}
	/// <summary>
	/// Whatever b is, invincibility is cleared and the shield hidden. b only resets the shield
	/// frame to row 0.
	/// </summary>
	public override void setMeInvincible(bool b){
		if(shieldAnimator.props!=null){
			if(b){
				shieldAnimator.props["rowNum"]=0f;
				shieldAnimator.setStaticProps();
			}
		}
		invincible=false;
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
