using System;
using System.Collections.Generic;

/// <summary>
/// The drones that one named spawner releases (SpawnerProperties.map), in the order they were
/// added.
/// </summary>
[Serializable]
public class CollidableList
{
	public List<Drone> list;

	public CollidableList()
	{
		this.list = new List<Drone>();
	}

	public virtual void Add(Drone d)
	{
		this.list.Add(d);
	}
}
