/*
 * A one-hit WaspBoss variant that is never invincible. init sets its spawn probability to zero,
 * and die restores lastSpawnProb and scores the kill without running WaspBoss.die's music
 * handling.
 */
using System;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class Wasp : WaspBoss
{
	public override void init(GameObject g)
	{
		base.init(g);
		hitpoints = 1;
		setSpawnProb((float)0);
		eatSheet = (float)1;
		eatAnimationRow = (float)2;
		invincible = false;
	}

	public override void gotSpawned()
	{
		// Only an "attackSuper" action that follows the move replaces the current action.
		actions[0].send(new ActionNode("move", new AnonymousCoroutine(move), new ActionCallback(delegate(ActionNode action)
		{
			if (action.label == "attackSuper")
			{
				actions[0] = action;
			}
		})));
	}

	public override Drone getNew()
	{
		return new Wasp();
	}

	public override void setMeInvincible(bool b)
	{
		invincible = false;
		// Ignores b, and makes the second material's colour fully transparent.
		gameObject.transform.GetChild(0).gameObject.renderer.materials[1].SetColor("_Color", new Color((float)1, (float)1, (float)1, (float)0));
	}

	public override void die()
	{
		setSpawnProb(lastSpawnProb);
		showComboTail();
		Globals.addToHighscore(points);
		showPoints();
		dieHard();
	}
}
