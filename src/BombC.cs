/*
 * Collidable for a carried bomb with collision radius 50, whose action list starts with an idle
 * coroutine that yields every frame.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BombC : Collidable
{
	public BombC(GameObject obj)
	{
		gameObject = obj;
		collisionRadius = 50;
		initActions();
	}
	public virtual void initActions()
	{
		actions = new List<ActionNode>();
		actions.Add(new ActionNode("idle", new CompilerGenerated.ActionCoroutine(idle)));
	}
	internal IEnumerator idle(ActionNode action)
	{
		while (true)
			yield return null;
	}
}
