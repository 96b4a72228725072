/*
 * A collision target for the fifth boss with no behaviour of its own: every hit, good or bad, goes
 * to a callback called with no arguments, and damage depends on how close the player is along z.
 * reset restores the callback last given by the constructor or setFun. The action list holds an
 * idle loop that yields forever, and pushAction puts new actions in front of it.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FifthBossCollidable : Drone{
	public Boo.Lang.ICallable fun;
	public Boo.Lang.ICallable backupFun;
	public LevelFiveBoss boss;
	public bool active;
	public string suffix;
	public UnityEngine.GameObject parent;
	public float invTime;

	public FifthBossCollidable(UnityEngine.GameObject obj, Boo.Lang.ICallable f){
		active = true;
		gameObject = obj;
		collisionRadius = 23.0f;
		innerCollisionRadius = 23.0f;
		fun = f;
		backupFun = fun;
		damage = 1.0f;
		// The 'as' cast leaves boss null if the instance found there is not a LevelFiveBoss.
		boss = ((DroneBehaviour)UnityEngine.GameObject.Find("kopf_fifthboss").transform.GetComponent(typeof(DroneBehaviour))).instance as LevelFiveBoss;
		init(obj);
	}

	public override void init(UnityEngine.GameObject g){
		invincible = true;
		gameObject = g;
		actions = new System.Collections.Generic.List<ActionNode>();
		actions.Add(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(idleLoop), new CompilerGenerated.ActionHandler(pushAction)));
	}

	public override void die(){
	} //Nichts.

	public override void dieHard(){
	} //Nichts.

	public virtual void setFun(Boo.Lang.ICallable f){
		fun = f;
		backupFun = f;
	}

	public virtual void setInvincibility(bool state){
		invincible = state;
	}

	public virtual void setActive(bool state){
		active = state;
	}

	public override void doHitMe(){
		if(fun != null)
			fun.Call(new object [0] {});

	}

	public virtual void setParent(ThirdBoss b){
	}

	public override void hitMe(){
		doHitMe();
	}

	public override void badHitMe(){
		hitMe();
	} //bzw doHitMe.

	public override int getDamage(){
		// Deals damage only within 15 units of Walt along z, e.g. z 100 against 110 gives 1,
		// against 120 gives 0; any exception yields 0 and is logged only in debug mode.
		try{return (UnityEngine.Mathf.Abs(gameObject.transform.position.z - Globals.getWalt().transform.position.z) < 15) ? (int)damage : 0;}
		catch(System.Exception e){if(Globals.debug()) UnityEngine.Debug.Log(e);}
		return 0;
	}

	public override UnityEngine.Vector3 transformToNaturalCoords(){
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}

	public virtual void reset(){
		fun = backupFun;
	}

	public override string getState(){
		return "attackAnimation";
	}

	internal System.Collections.IEnumerator idleLoop(ActionNode action){
        for(;;)
            yield return null;
	}

	internal void pushAction(ActionNode action){
		// Index 0 puts the new action ahead of the idle loop.
		actions.Insert(0, action);
	}
}
