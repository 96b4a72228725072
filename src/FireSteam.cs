/*
 * A steam collider that, while burning, runs its stored callback once when Frogo comes within the
 * summed collision radii horizontally. reset restores the callback and resyncs the coordinates
 * from the transform.
 */
using System;
using Boo.Lang;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class FireSteam : Collidable
{
	public bool burning;

	public ICallable fun;

	public ICallable backupFun;

	public FireSteam(GameObject obj, ICallable fun)
	{
		gameObject = obj;
		collisionRadius = 20;
		this.fun = fun;
		backupFun = fun;
	}

	public override float getZValue()
	{
		return theTransform.position.z - Globals.getCam().transform.position.z - 30;
	}

	public override Action collides(Collidable other)
	{
		if (other is Frogo && burning)
		{
			float abstand = Mathf.Abs(other.coordinates.x - coordinates.x);
			if (!(abstand > collisionRadius + other.collisionRadius))
			{
				// The callback is swapped for a no-op before it is returned, so later overlaps do
				// nothing until reset puts backupFun back.
				ICallable callable = fun;
				fun = new AnonymousCallable(delegate
				{
				});
				return ((AnonymousCallable)callable).Invoke;
			}
		}
		return new Action(delegate
		{
		});
	}

	public virtual void reset()
	{
		fun = backupFun;
		transformToNaturalCoords();
	}

	public override Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}
}
