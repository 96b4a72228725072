using System;
using UnityEngine;

/// <summary>
/// The sewage in the scene: like FireBehaviour for the fire steam, it registers its Abwasser, so
/// that the frog's collisions reach it.
/// </summary>
[Serializable]
public class AbwasserBehaviour : MonoBehaviour
{
	public Abwasser instance;

	public void Start()
	{
		instance = new Abwasser(transform.gameObject);
		StringInstanceMap.addObject(transform.gameObject, instance);
	}
}
