using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// One squadron per spawner name: the drones that one spawner releases, in the formation that their
/// pattern names (snakeN, deltaLineN, deltaN, rhombus; N is how many drones the spawner releases).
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
		// A drone's width (its collisionRadius is 9) and a little more, so that the drones do not overlap.
		interDroneDistance = new Vector2(20, 12);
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
	/// Moves s from the spawn point, where its spawner put every drone, to its place in the formation
	/// behind the leader (the squadron sets off to the left, so behind is to the right), and sends
	/// the idle drone its "moveSquadron" node. A snake is a row, a deltaLine a diagonal line, a delta
	/// a wedge filled above and below in turn, a rhombus a wedge of three closed by a fourth.
	/// Returns the drone that s follows: the one registered before it, or s itself for the leader.
	/// </summary>
	public virtual SquadroneSuicideBomber registerSquadrone(SquadroneSuicideBomber s, string pattern)
	{
		SquadroneSuicideBomber predecessor = squadron.Count == 0 ? s : squadron[squadron.Count - 1];
		int k = squadron.Count, row = (k + 1) / 2;
		if (pattern.StartsWith("snake"))
			s.squadronePosition = new Vector2(k * interDroneDistance.x, 0);
		else if (pattern.StartsWith("deltaLine"))
			s.squadronePosition = k * interDroneDistance;
		else if (pattern == "rhombus" && k == 3)
			s.squadronePosition = new Vector2(2 * interDroneDistance.x, 0);
		else
			s.squadronePosition = new Vector2(row * interDroneDistance.x, (k % 2 == 1 ? row : -row) * interDroneDistance.y);
		// The places are abstract units; at the drone's depth a world unit is abstractZ / depth of them.
		s.gameObject.transform.position += (Vector3)s.squadronePosition * (s.gameObject.transform.position.z - Globals.getCam().transform.position.z) / (float)s.getAbstractZ();
		squadron.Add(s);
		s.actions[0].send(new ActionNode("moveSquadron", s.move, s.moveInterruptHandler));
		return predecessor;
	}

	/// <summary>
	/// Takes s out of the squadron; the drone that followed s follows s's predecessor instead, or
	/// leads when s led, so that the gap closes up.
	/// </summary>
	public virtual void deregisterSquadrone(SquadroneSuicideBomber s)
	{
		squadron.Remove(s);
		foreach (SquadroneSuicideBomber f in squadron)
		{
			if (f.predecessor == s)
			{
				f.predecessor = s.predecessor == s ? f : s.predecessor;
			}
		}
	}
}
