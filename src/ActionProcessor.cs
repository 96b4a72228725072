/*
 * Drives a queue of actions from a coroutine, advancing the head action once per frame until its
 * next call returns false, then dropping it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class ActionProcessor
{
	public List<ActionNode> actions;
	public ActionNode currentAction;
	
	public ActionProcessor()
	{
		actions=new List<ActionNode>();
	}

	virtual public IEnumerator processActions()
	{
		while (true)
		{
			if ((actions.Count > 0))
			{
				while (actions.Count > 0 && actions[0].next(this.ToString()))
				{
					currentAction = actions[0].current;
					yield return null;
				}
				if (actions.Count > 0) actions.RemoveAt(0);
			}
			yield return null;
		}
	}

	public virtual string getState()
	{
		// Empty queue gives an empty string; otherwise the head action's label.
		return (((actions.Count <= 0))) ? string.Empty : actions[0].getLabel();
	}
}
