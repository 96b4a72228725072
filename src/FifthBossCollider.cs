/*
 * On Start, wraps its GameObject in a FifthBossCollidable with a do-nothing callback, registers
 * it, starts its action processing, and marks it for removal on destroy.
 */
using System;

[Serializable]
public class FifthBossCollider : UnityEngine.MonoBehaviour{
	public FifthBossCollidable instance;

	public virtual void Start(){
		instance = new FifthBossCollidable(gameObject, new ActionCallable(doNothing));
		StringInstanceMap.addObject(gameObject, instance);
		StartCoroutine(instance.processActions());
	}

	public virtual void OnDestroy(){
		StringInstanceMap.registerObjectForRemoval(gameObject);
	}

	public virtual void setParent(ThirdBoss boss){
		instance.setParent(boss);
	}

	public virtual void Main(){
	}

	internal void doNothing(){
	}
}
