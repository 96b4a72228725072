/*
 * Gates enemy deaths through one lazily created shared instance: mayIDie counts the deaths that
 * fall within epsilonTime frames of a window's first death, and refuses any death beyond
 * maxKillsAtOnce.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class EnemyDeathCoordinator
{
	public int lastTime;

	public int maxKillsAtOnce;

	public int killCounter;

	public int epsilonTime;

	[NonSerialized]
	public static EnemyDeathCoordinator instance;

	public EnemyDeathCoordinator()
	{
		maxKillsAtOnce = 1;
		epsilonTime = 5;
	}

	public static EnemyDeathCoordinator getInstance()
	{
		if (instance == null)
		{
			instance = new EnemyDeathCoordinator();
		}
		return instance;
	}

	public virtual bool mayIDie()
	{
		// Example with the defaults: deaths at frames 100 and 103 give counters 0 and then 1, so
		// the second death fires the event and is refused.
		if (Time.frameCount - lastTime <= epsilonTime)
		{
			killCounter++;
		}
		else
		{
			lastTime = Time.frameCount;
			killCounter = 0;
		}
		// The second death in a window counts as two bugs at once.
		if (killCounter == 1)
		{
			Observer.getInstance().fireEvent("2beesatonce");
		}
		return killCounter < maxKillsAtOnce;
	}
}
