/*
 * A hit target for one fifth boss tentacle. Building it finds the parent object by walking up the
 * hierarchy, sets up the child named schild as an animated shield sprite and hides it, then looks
 * up the LevelFiveBoss. A hit calls the callback with this collidable only while the tentacle is
 * active and not invincible. The hit then opens a short invincibility window that
 * FifthBossTenti.Update closes. setInvincibility sets both invincible and realInvincible and
 * switches the shield's animation row, and damage follows the boss's own invincible flag.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FifthBossTentiCollidable : Drone{
	public Boo.Lang.ICallable fun;
	public Boo.Lang.ICallable backupFun;
	public bool active;
	public string suffix;
	public UnityEngine.GameObject parent;
	public float invTime;
	public LevelFiveBoss boss;
	public int done;
	public UnityEngine.GameObject shield;
	public SpriteAnimator shieldAnimator;
	public bool realInvincible;

	public FifthBossTentiCollidable(UnityEngine.GameObject obj, Boo.Lang.ICallable f, string s){
		active = true;
		// Starts true, so the tentacle stays invincible until a setInvincibility call produces
		// false.
		realInvincible = true;
		gameObject = obj;
		collisionRadius = 20.0f;
		innerCollisionRadius = 20.0f;
		fun = f;
		backupFun = fun;
		suffix = s;
		damage = 1.0f;
		init(obj);
		setParent();
	}

	public override void init(UnityEngine.GameObject g){
		gameObject = g;
		invincible = true;
		// getParentTransform reads gameObject, so gameObject must be assigned first.
		parent = getParentTransform().gameObject;
		actions = new System.Collections.Generic.List<ActionNode>();
		actions.Add(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(idleLoop), new CompilerGenerated.ActionHandler(pushAction)));
		initShieldStuff(g);
		toggleShield(false);
	}

	public virtual void initShieldStuff(UnityEngine.GameObject g){
		// Looks up the shield child and its animator only when either is missing, so later calls
		// reuse them.
		if(!shield || shieldAnimator == null)
		{
			shield = g.transform.Find("schild").gameObject;
			setShieldProperties();
			shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		}
		// If the AnimateMe component's animator has no props yet, runs its Awake now and fetches
		// the animator again.
		if(shieldAnimator.props == null)
		{
			((AnimateMe)shield.GetComponent(typeof(AnimateMe))).Awake();
			shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		}
	}

	public virtual void toggleShield(bool b){
		if(shield)
			shield.renderer.enabled = b;
	}

	public virtual System.Collections.Generic.Dictionary<string, float> setShieldAnimatorProperties(){
		System.Collections.Generic.Dictionary<string, float> dictionary = new System.Collections.Generic.Dictionary<string, float>();
		// Shield sheet of 7 columns by 3 rows at 20 fps, starting on row 0; setInvincibility later
		// switches rowNum between 0 and 2.
		dictionary.Add("colCount", 7.0f);
		dictionary.Add("rowCount", 3.0f);
		dictionary.Add("rowNum", 0.0f);
		dictionary.Add("fps", 20.0f);
		return dictionary;
	}

	public virtual void setShieldProperties(){
		System.Collections.Generic.Dictionary<string, float> dictionary = setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(dictionary);
		// The dictionary is keyed by the shield object, so shield must be found before this runs,
		// as initShieldStuff does.
		AnimatorProperties.getInstance().map[shield] = dictionary;
	}

	public virtual void setParent(){
		boss = ((DroneBehaviour)UnityEngine.GameObject.Find("kopf_fifthboss").transform.GetComponent(typeof(DroneBehaviour))).instance as LevelFiveBoss;
	}

	public virtual UnityEngine.Transform getParentTransform(){
		if(!parent)
		{
			// Climbs at most 10 levels, starting with this object itself. It looks for an object
			// whose name without _01 equals this name without _spitze and _thing, e.g. a_spitze
			// under a_01 matches a_01.
			int levels = 10;
			UnityEngine.Transform transform = gameObject.transform;
			for(; levels > 0; levels--)
			{
				if(transform.gameObject.name.Replace("_01", string.Empty) == gameObject.name.Replace("_spitze", string.Empty).Replace("_thing", string.Empty))
				{
					parent = transform.gameObject;
					break;
				}
				transform = transform.parent;
			}
		}
		return parent.transform;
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
		// true is honoured only while active, so setInvincibility(true) on an inactive tentacle
		// leaves it not invincible.
		invincible = realInvincible = state ? active : false;
		if(shield)
		{
			if(shieldAnimator == null || shieldAnimator.props == null)
				initShieldStuff(gameObject);
			// Row 2 is set when the tentacle is active and not invincible, and row 0 when it is
			// invincible. An inactive, non-invincible tentacle keeps its current row.
			if(shieldAnimator.props != null)
				if(!invincible && active)
				{
					shieldAnimator.props["rowNum"] = 2.0f;
					shieldAnimator.setStaticProps();
				}
				else if(invincible)
				{
					shieldAnimator.props["rowNum"] = 0.0f;
					shieldAnimator.setStaticProps();
				}
		}
	}

	public virtual void setActive(bool state){
		active = state;
	}

	public override void doHitMe(){
		if(fun == null && Globals.debug())
			UnityEngine.Debug.Log(gameObject);
		// Invincibility is set before the callback runs, so further hits during or just after it
		// are ignored. invTime lets FifthBossTenti.Update lift it 0.2 s later unless
		// realInvincible is set.
		if(fun != null && active && !invincible)
		{
			invincible = true;
			invTime = UnityEngine.Time.time;
			fun.Call(new object [1] {this});
		}
	}

	public override void hitMe(){
		doHitMe();
	}

	public override void badHitMe(){
		hitMe();
	} //bzw doHitMe.

	public override int getDamage(){
		// Deals 1 damage while the boss itself is not invincible and 0 otherwise; needs boss to
		// have been found.
		return (!boss.invincible) ? (int)damage : 0;
	}

	public override UnityEngine.Vector3 transformToNaturalCoords(){
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}

	public virtual void reset(){
		// Restores the callback last given by the constructor or setFun.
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
