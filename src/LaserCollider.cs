/*
 * Gives a laser object a collidable that runs its stored callback when a Frogo comes within range,
 * and wires it into the scene from a MonoBehaviour. LaserCollider.Start builds the LaserCollidable
 * with a callback that hurts Frogo by the laser's damage. It then registers the collidable in
 * StringInstanceMap and runs its action queue as a coroutine, and OnDestroy marks the object for
 * removal. Both laser_links and laser_rechts are hidden by zeroing their material alpha at init
 * and again on reset.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class LaserCollidable : CollidableObj
{
	public System.Boolean active;
	public System.String suffix;
	public UnityEngine.GameObject parent;
	public System.Single invTime;
	public System.Single damage;
	public System.Boolean effectsActive;
	public LaserCollidable(UnityEngine.GameObject obj, Boo.Lang.ICallable f) : base(obj, f)
	{
		active = true;
		gameObject = obj;
		collisionRadius = 10f;
		damage = 1f;
		init(obj);
	}
	/// <summary>
	/// Leaves the action list holding a single idle node, then hides both laser renderers; if
	/// GameObject.Find returns null for either object, the renderer access throws.
	/// </summary>
	public virtual void init(UnityEngine.GameObject g)
	{
		gameObject = g;
		actions = new System.Collections.Generic.List<ActionNode>{new ActionNode("idle", idleAction, queueAction)};
		UnityEngine.Color leftColor = UnityEngine.GameObject.Find("laser_links").renderer.material.color;
		leftColor.a = 0;
		UnityEngine.GameObject.Find("laser_links").renderer.material.color = leftColor;
		UnityEngine.Color rightColor = UnityEngine.GameObject.Find("laser_rechts").renderer.material.color;
		rightColor.a = 0;
		UnityEngine.GameObject.Find("laser_rechts").renderer.material.color = rightColor;
	}
	public virtual void effects(System.Boolean b)
	{
	}
	/// <summary>
	/// A hit needs a Frogo, an active laser and a centre distance no greater than the two radii
	/// summed: with radius 10 and another of 5, distance 15 hits and 15.1 misses. The returned
	/// action rechecks that the game object still exists before calling the callback, and a miss
	/// returns an action that does nothing.
	/// </summary>
	public override System.Action collides(Collidable other)
	{
		if (other is Frogo && active)
		{
			System.Single dist = (other.coordinates - coordinates).magnitude;
			if (dist <= (collisionRadius + other.collisionRadius))
			{
				var callback = fun;
				return delegate()
				{
					if (gameObject)
					{
						callback.Call(new object[0]);
					}
				};
			}
		}
		return delegate()
		{
		};
	}
	public virtual void setFun(Boo.Lang.ICallable f)
	{
		fun = f;
		backupFun = f;
	}
	public virtual void setActive(System.Boolean state)
	{
		active = state;
	}
	/// <summary>
	/// The cast truncates toward zero, so a damage of 1.9 gives 1.
	/// </summary>
	public virtual System.Int32 getDamage()
	{
		return (System.Int32)damage;
	}
	public override UnityEngine.Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		// Calls effects(true) once the abstract y is -20 or lower.
		if (!(coordinates.y > -20))
		{
			effects(true);
		}
		return gameObject.transform.position;
	}
	public override void reset()
	{
		fun = backupFun;
		UnityEngine.Color leftColor = UnityEngine.GameObject.Find("laser_links").renderer.material.color;
		leftColor.a = 0;
		UnityEngine.GameObject.Find("laser_links").renderer.material.color = leftColor;
		UnityEngine.Color rightColor = UnityEngine.GameObject.Find("laser_rechts").renderer.material.color;
		rightColor.a = 0;
		UnityEngine.GameObject.Find("laser_rechts").renderer.material.color = rightColor;
	}
	public override System.String getState()
	{
		return "attackAnimation";
	}
	internal System.Collections.IEnumerator idleAction(ActionNode action)
	{
		while (true)
		{
			yield return null;
		}
	}
	/// <summary>
	/// Puts the action at the front of the list, ahead of idle.
	/// </summary>
	internal void queueAction(ActionNode action)
	{
		actions.Insert(0, action);
	}
}

[Serializable]
public class LaserCollider : UnityEngine.MonoBehaviour
{
	public LaserCollidable instance;
	public virtual void Start()
	{
		// The callback reads instance when it runs, so a later change to damage takes effect.
		instance = new LaserCollidable(gameObject, new ActionCallable(delegate()
		{
			Frogo.getMe().hurt((System.Single)instance.getDamage());
		}));
		StringInstanceMap.addObject(gameObject, instance);
		StartCoroutine(instance.processActions());
	}
	public virtual void OnDestroy()
	{
		StringInstanceMap.registerObjectForRemoval(gameObject);
	}
	public virtual void Main()
	{
	}
}
