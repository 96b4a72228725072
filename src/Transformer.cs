/*
 * Maps abstract 2D coordinates to world positions by perspective scaling: values are defined at
 * the depth of the object returned by getBoeing and scaled by each object's own depth from the
 * camera around the screen center. getAbstractCoords inverts this mapping, and coordinate offsets
 * propagate to child objects that have a registered Transformer.
 */
using Boo.Lang.Runtime;
using System;
using UnityEngine;

[System.Serializable]
public class Transformer : ActionProcessor
{
	public Vector2 coordinates;
	public double zValue;
	public double abstractZ;
	public Transform theTransform;
	public Vector3 center;
	public Vector3 camPos;
	public GameObject gameObject;
	/// <summary>
	/// Makes the first isVisible call report true without touching the transform.
	/// </summary>
	public bool firstCall;
	
	public Transformer()
	{
		firstCall = true;
	}

	public virtual bool isVisible()
	{
		bool visible;
		if (firstCall)
		{
			firstCall = false;
			visible = true;
		}
		else
		{
			// Lazily resolves the transform; with no game object, the object counts as invisible.
			if ((!theTransform))
			{
				if (gameObject)
				{
					theTransform = gameObject.transform;
				}
				else
				{
					return false;
				}
			}
			// Visible means within 100 world units horizontally of the moving container.
			visible = ((!((Mathf.Abs((theTransform.position.x - MovingContainer.getInstance().gameObject.transform.position.x)) > 100))));
		}
		return visible;
	}

	public virtual double getAbstractZ()
	{
		// The reference depth is cached after the first nonzero result and recomputed while it is
		// 0.
		if (((RuntimeServices.EqualityOperator(abstractZ, null)) || (abstractZ == 0))) { abstractZ = (Globals.getBoeing().transform.position.z - Globals.getCam().transform.position.z); }
		return abstractZ;
	}

	public virtual float getZValue()
	{
		return (theTransform.position.z - Globals.getCam().transform.position.z);
	}
	
	public virtual Vector3 transformToNaturalCoords()
	{
		if ((!theTransform))
		{
			theTransform = gameObject.transform;
		}
		zValue = getZValue();
		center = Globals.getScreenCenter();
		camPos = Globals.getCam().transform.position;
		// Scaling by depth ratio: x 10 at reference depth 20 on an object at depth 40 becomes 20
		// world units from the center.
		var v = new Vector2(((float)((coordinates.x/getAbstractZ())*zValue)), ((float)((coordinates.y/getAbstractZ())*zValue)));
		return new Vector3((center.x + v.x), (center.y + v.y), (float)(zValue + camPos.z));
	}
	
	public virtual Vector2 getAbstractCoords(Vector3 v)
	{
		if ((!theTransform))
		{
			theTransform = gameObject.transform;
		}
		zValue = getZValue();
		center = Globals.getScreenCenter();
		// Inverse of transformToNaturalCoords at this object's depth; the camera z is not used.
		return new Vector2((float)(((-center.x + v.x)/zValue)*getAbstractZ()), (float)(((-center.y + v.y)/zValue)*getAbstractZ()));
	}
	
	public virtual void addToAbstractCoordinates(Vector2 v)
	{
		addToAbstractCoords(v);
	}

	public virtual void addToAbstractCoords(Vector2 v)
	{
		addToAbstractCoordinates(v, true);
	}

	/// <summary>
	/// Both one-argument overloads reach here with includeChildren true, so each child with a
	/// registered Transformer gets the same offset and passes it on to its own children.
	/// </summary>
	public virtual void addToAbstractCoordinates(Vector2 v, bool includeChildren)
	{
		coordinates = (coordinates + v);
		theTransform = gameObject.transform;
		if (includeChildren)
		{
			foreach (Transform child in theTransform)
			{
				Transformer childTransformer = StringInstanceMap.getInstanceByGameObject(child.gameObject);
				if (childTransformer != null)
				{
					childTransformer.addToAbstractCoordinates(v);
				}
			}
		}
	}
}
