/*
 * Adds collision tests: a cheap box test on another object's point, an exact circle test on summed
 * radii, and a reaction that does nothing.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[System.Serializable]
public class Collidable : Transformer
{
	public Vector2 boundingBox;
	public float collisionRadius;
	public bool isInitiator;
	
	public Collidable()
	{
		boundingBox=new Vector2(200f,200f);
		collisionRadius=1;
	}

	public virtual bool boundingBoxCheck(Collidable other)
	{
		// The other point must lie within boundingBox of this one on each side, so the default 200
		// by 200 covers 400 units per axis; each later test runs only if the earlier one passed.
		var is_intersecting = ((!((coordinates.x - boundingBox.x) > other.coordinates.x)));
		if (is_intersecting)
		{
			is_intersecting = ((!(other.coordinates.x > (coordinates.x + boundingBox.x))));
		}
		if (is_intersecting)
		{
			is_intersecting = ((!((coordinates.y - boundingBox.y) > other.coordinates.y)));
		}
		if (is_intersecting)
		{
			is_intersecting = ((!(other.coordinates.y > (coordinates.y + boundingBox.y))));
		}
		return is_intersecting;
	}

	public virtual bool exactMatch(Collidable other)
	{
		// Touching circles count as a match: distance 5 with radii 2 and 3 returns true.
		return ((!(Mathf.Sqrt((Mathf.Pow((coordinates.x - other.coordinates.x), 2) + Mathf.Pow((coordinates.y - other.coordinates.y), 2))) > (collisionRadius + other.collisionRadius))));
	}

	public virtual Action collides(Collidable other)
	{
		return delegate() {
		};
	}
}
