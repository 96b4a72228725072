using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One squadron per spawner name: the drones that one spawner releases.
/// </summary>
[Serializable]
public class SquadroneCoordinator
{
	[NonSerialized]
	public static Dictionary<string, SquadroneCoordinator> instances = new Dictionary<string, SquadroneCoordinator>();

	public List<SquadroneSuicideBomber> squadron;
	public Vector2 interDroneDistance;

	public SquadroneCoordinator()
	{
		squadron = new List<SquadroneSuicideBomber>();
	}

	public static SquadroneCoordinator getInstance(string spawnerName)
	{
		if (!instances.ContainsKey(spawnerName))
		{
			instances[spawnerName] = new SquadroneCoordinator();
		}
		return instances[spawnerName];
	}

	/// <summary>
	/// Returns the drone that s follows: the one registered before it, or s itself for the leader.
	/// </summary>
	public virtual SquadroneSuicideBomber registerSquadrone(SquadroneSuicideBomber s, string pattern)
	{
		SquadroneSuicideBomber predecessor = squadron.Count == 0 ? s : squadron[squadron.Count - 1];
		squadron.Add(s);
		return predecessor;
	}

	public virtual void deregisterSquadrone(SquadroneSuicideBomber s)
	{
		squadron.Remove(s);
	}

	// Rest of this class: see issue 8
}
