using System;
using UnityEngine;

/// <summary>
/// The sewage of world 02. Like FireSteam it reaches the frog, while it flows, on horizontal
/// distance alone and only once until reset; the frog, not burning, jumps into the water away from
/// it.
/// </summary>
[Serializable]
public class Abwasser : Collidable
{
	public bool hit;

	public bool flowing;

	public Abwasser(GameObject obj)
	{
		gameObject = obj;
		collisionRadius = 20;
	}

	public override Action collides(Collidable other)
	{
		if (other is Frogo && flowing && !hit)
		{
			float abstand = Mathf.Abs(other.coordinates.x - coordinates.x);
			if (!(abstand > collisionRadius + other.collisionRadius))
			{
				hit = true;
				return delegate
				{
					// burning is cleared so the jump is the sewage one, not the fire one.
					Frogo.getMe().burning = false;
					// +1 when the frog is right of the sewage or level with it, -1 when left.
					Frogo.getMe().jumpIntoTheWater((int)Mathf.Sign(Frogo.getMe().coordinates.x - coordinates.x));
				};
			}
		}
		return delegate
		{
		};
	}

	public virtual void reset()
	{
		// Re-arms the single hit and resyncs coordinates with the object's current position.
		hit = false;
		transformToNaturalCoords();
	}

	public override Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}
}
