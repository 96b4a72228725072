using System;
using System.Collections.Generic;

/// <summary>
/// The random waves of one level (SpawnerProperties.levelEnemyMap): each listed enemy type spawns
/// with its weight as probability, and the next wave follows after a time drawn from
/// avgEnemySpawnTime and enemySpawnTimeSigma (Globals.normallyDistributedRandomValue).
/// </summary>
[Serializable]
public class EnemyProbMap
{
	public Dictionary<Type, float> map;
	public float avgEnemySpawnTime;
	public float enemySpawnTimeSigma;

	/// <summary>
	/// A level that sets no timing keeps these, the values that the table uses most.
	/// </summary>
	public EnemyProbMap()
	{
		this.map = new Dictionary<Type, float>();
		this.avgEnemySpawnTime = 1f;
		this.enemySpawnTimeSigma = 1f;
	}

	public virtual void setSpawnProb(Type t, float p)
	{
		this.map[t] = p;
	}
}
