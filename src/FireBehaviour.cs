/*
 * Runs a fire that goes on and off by timer, by driving every child particle emitter between its
 * recorded flame (max energy and upward velocity) and a dark state of near-zero energy with upward
 * velocity 20. Start records each emitter's starting values in two maps keyed by emitter, then
 * schedules fireOn and fireOff, which restore from those maps or overwrite them. A FireSteam
 * object shares the fire's burning flag, and its callback sets Frogo burning and calls
 * jumpIntoTheWater with the sign of Frogo's x offset from the steam. Ticks that fall while
 * Globals.paused is set are skipped, not delayed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FireBehaviour : MonoBehaviour
{
	public bool burning;

	/// <summary>
	/// Starting max energy per emitter; only emitters found in Start have entries, so a later child
	/// emitter makes the lookups in fireOn and toggleFire throw.
	/// </summary>
	public Dictionary<ParticleEmitter, float> energyMap;

	public Dictionary<ParticleEmitter, float> velocityMap;

	[NonSerialized]
	public static int startingTime;

	public FireSteam instance;

	public void Start()
	{
		// Each instance bumps the shared counter, so fires start a second apart, at 1s to 5s in
		// turn, also when a level is loaded again. A fire lights at its start and dies 2s later,
		// then every 5s it is lit for 2s and dark for 3s.
		InvokeRepeating("fireOn", startingTime = startingTime % 5 + 1, 5f);
		InvokeRepeating("fireOff", startingTime + 2, 5f);
		// The first scheduled call comes at least a second later, so filling the maps here still
		// comes first.
		energyMap = new Dictionary<ParticleEmitter, float>();
		velocityMap = new Dictionary<ParticleEmitter, float>();
		foreach (ParticleEmitter item in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			energyMap.Add(item, item.maxEnergy);
			velocityMap.Add(item, item.localVelocity.y);
		}
		instance = new FireSteam(transform.gameObject, new CompilerGenerated.AnonymousCallable(delegate
		{
			Frogo.getMe().burning = true;
			Frogo.getMe().jumpIntoTheWater((int)Mathf.Sign(Frogo.getMe().coordinates.x - instance.coordinates.x));
		}));
		StringInstanceMap.addObject(transform.gameObject, instance);
	}

	public void Update()
	{
	}

	public void toggleFire()
	{
		foreach (ParticleEmitter item in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			// Energy above 0.01 counts as lit, so each emitter is flipped on its own; the steam
			// flag ends matching the last emitter visited.
			if (item.maxEnergy > 0.01f)
			{
				item.maxEnergy = 0.01f;
				Vector3 localVelocity = item.localVelocity;
				localVelocity.y = 20f;
				item.localVelocity = localVelocity;
				instance.burning = false;
			}
			else
			{
				item.maxEnergy = energyMap[item];
				Vector3 localVelocity = item.localVelocity;
				localVelocity.y = velocityMap[item];
				item.localVelocity = localVelocity;
				instance.burning = true;
			}
		}
	}

	public void fireOn()
	{
		if (!Globals.paused)
		{
			foreach (ParticleEmitter item in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				item.maxEnergy = energyMap[item];
				Vector3 localVelocity = item.localVelocity;
				localVelocity.y = velocityMap[item];
				item.localVelocity = localVelocity;
				// Set inside the loop, so with no emitters the flag keeps its old value.
				instance.burning = true;
			}
			Globals.playClipByName(gameObject, "firesteam");
		}
	}

	public void fireOff()
	{
		if (!Globals.paused)
		{
			foreach (ParticleEmitter item in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				item.maxEnergy = 0.01f;
				Vector3 localVelocity = item.localVelocity;
				localVelocity.y = 20f;
				item.localVelocity = localVelocity;
				instance.burning = false;
			}
		}
	}
}
