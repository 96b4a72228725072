/*
 * A Unity component for one fifth boss tentacle. Start builds a FifthBossTentiCollidable from the
 * public fun and suffix fields, registers it and runs its actions. It also listens for bombPicked
 * and detonateBomb. Picking a bomb makes the tentacle invincible, and detonation lifts that only
 * if it was not invincible before.
 */
using System;

[Serializable]
public class FifthBossTenti : UnityEngine.MonoBehaviour{
	public FifthBossTentiCollidable instance;
	public Boo.Lang.ICallable fun;
	public string suffix;
	public bool hasBeenInvincibleBefore;

	public virtual void Start(){
		instance = new FifthBossTentiCollidable(gameObject, fun, suffix);
		StringInstanceMap.addObject(gameObject, instance);
		StartCoroutine(instance.processActions());
		Observer.getInstance().registerListener("bombPicked", this, new ActionCallable(onBombPicked));
		Observer.getInstance().registerListener("detonateBomb", this, new ActionCallable(onDetonateBomb));
	}

	public virtual void Update(){
		// Ends the hit cooldown: a hit at 5.0 s is cleared on the first frame after 5.2 s, unless
		// setInvincibility made the tentacle invincible (realInvincible).
		if(instance.invTime + 0.2f < UnityEngine.Time.time && !instance.realInvincible)
			instance.invincible = false;
		// Repeats the boss lookup each frame while boss is null, since getDamage reads
		// boss.invincible.
		if(instance.boss == null)
			instance.setParent();
	}

	public virtual void OnDestroy(){
		StringInstanceMap.registerObjectForRemoval(gameObject);
		Observer.getInstance().deregisterListener("bombPicked", this);
		Observer.getInstance().deregisterListener("detonateBomb", this);
	}

	public virtual void Main(){
	}

	internal void onBombPicked(){
		try
		{
			// Saves the state from before the bomb so onDetonateBomb can restore it; any exception
			// is ignored.
			hasBeenInvincibleBefore = instance.invincible;
			instance.setInvincibility(true);
		}
		catch(System.Exception){}
	}

	internal void onDetonateBomb(){
		try
		{
			// setInvincibility(false) also clears realInvincible, so after detonation Update's
			// cooldown check can run again.
			if(!hasBeenInvincibleBefore)
				instance.setInvincibility(false);
		}
		catch(System.Exception){}
	}
}
