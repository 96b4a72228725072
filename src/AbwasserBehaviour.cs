using System;
using UnityEngine;

/// <summary>
/// The sewage in the scene: like FireBehaviour for the fire steam, it registers its Abwasser, so
/// that the frog's collisions reach it, and lets it flow for 2s of every 5s, so that it can be
/// passed.
/// </summary>
[Serializable]
public class AbwasserBehaviour : MonoBehaviour
{
	public Abwasser instance;

	public void Start()
	{
		instance = new Abwasser(transform.gameObject);
		StringInstanceMap.addObject(transform.gameObject, instance);
		InvokeRepeating("flowOn", 1f, 5f);
		InvokeRepeating("flowOff", 3f, 5f);
	}

	public void flowOn()
	{
		instance.flowing = true;
	}

	public void flowOff()
	{
		instance.flowing = false;
	}
}
