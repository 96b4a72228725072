/*
 * Ties a Drone model to its scene object and drives the model's attack and shoot calls on
 * repeating timers until the object is disabled. Start registers the object as an enemy,
 * initialises the Drone with the parent object, registers the pair in StringInstanceMap and
 * schedules both timers. OnDisable cancels those timers and coroutines and undoes the
 * registrations. init must assign instance before Start runs, because Start dereferences it at
 * once.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class DroneBehaviour : MonoBehaviour
{
	[NonSerialized]
	public static GameObject targetObject;
	public Tongue tongue;
	[NonSerialized]
	public static GameObject tip;
	public GameObject parentObject;
	public Drone instance;

	public virtual void Start ()
	{
		Globals.enemies.Add (gameObject);
		tongue = Tongue.getInstance ();
		tip = GameObject.Find ("TongueTip");
		if (animation) {
			foreach (AnimationState state in animation) {
				state.speed = 1f;
			}
		}
		parentObject = transform.parent.gameObject;
		instance.init (parentObject);
		StringInstanceMap.registerObjectForAdd (parentObject, instance);
		instance.coordinates = instance.getAbstractCoords (transform.position);
		// The delays come from the Drone itself, and the string names must match the method names
		// below for the invocation to find them.
		InvokeRepeating ("attack", (float) instance.firstAttackDelay, (float) instance.attackDelay);
		// Spawner prototypes are templates, so they add no points and run no action list; only
		// spawned copies do.
		if (!SpawnerProperties.getInstance ().prototypes.ContainsValue (instance.gameObject)) {
			Globals.enemyCounter += instance.points;
			StartCoroutine (instance.processActions ());
		}
		InvokeRepeating ("shoot", 0.5f, 1f);
	}

	public virtual void init (Drone i)
	{
		instance = i;
	}

	public virtual void shoot ()
	{
		if (!Globals.paused) {
			instance.shoot ();
		}
	}

	public virtual void attack ()
	{
		if (instance.wantsToAttack () && !Globals.paused) {
			instance.startAttack ();
		}
	}

	public virtual void Update ()
	{
	}

	public virtual void OnDisable ()
	{
		// Stopping the timers and coroutines first keeps attack and shoot from running on a drone
		// that has just been removed from DroneList.
		CancelInvoke ();
		StopAllCoroutines ();
		if (GetComponent<AnimateMe> () && GetComponent<AnimateMe> ().animator != null) {
			GetComponent<AnimateMe> ().animator.props = null;
		}
		StringInstanceMap.registerObjectForRemoval (parentObject);
		DroneList.Remove (instance);
	}
}
