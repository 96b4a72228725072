/*
 * Works as a one-shot stop trigger on the x axis. On contact with a MovingContainer, collides
 * returns an action that runs the stored callback and replaces that callback with a no-op, so
 * later contacts do nothing until reset restores it and refreshes the coordinates.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class StopHere : Collidable
{
	public Boo.Lang.ICallable fun;
	public Boo.Lang.ICallable backupFun;
	public StopHere(GameObject obj, Boo.Lang.ICallable fun)
	{
		gameObject = obj;
		collisionRadius = 1.0f;
		this.fun = fun;
		backupFun = fun;
	}
	public override Action collides(Collidable other)
	{
		Boo.Lang.ICallable c;
		if (other is MovingContainer)
		{
			float distance = Mathf.Abs(other.coordinates.x - coordinates.x);
			// Contact counts when the x gap is at most the summed radii. For example, radii 1 and
			// 0.5 with a gap of 1.5 still count as a hit.
			if (!(distance > collisionRadius + other.collisionRadius))
			{
				Boo.Lang.ICallable stopAction = fun;
				fun = new CallableAdapter(delegate()
				{
				});
				c = new CallableAdapter(delegate()
				{
					return stopAction.Call(new object[0]);
				});
			}
			else
			{
				c = new CallableAdapter(delegate()
				{
				});
			}
		}
		else
		{
			c = new CallableAdapter(delegate()
			{
			});
		}
		return () => c.Call(new object[0]);
	}
	public override Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}
	public virtual void reset()
	{
		fun = backupFun;
		transformToNaturalCoords();
	}
}
