/*
 * Drives the shared MovingContainer from a scene object: Start hands it the inspector colors,
 * registers the object and runs its actions, and each Update moves it right while moving, bobs its
 * height, then updates river color and spawning.
 */
using System;
using UnityEngine;

[Serializable]
public class MovingContainerBehaviour : MonoBehaviour
{
	public double normalY;
	public MovingContainer instance;

	public Color32[] colorWorld;
	public Color32 standardColor;

	public MovingContainerBehaviour()
	{
	}

	public virtual void Start()
	{
		normalY = transform.position.y;
		instance = MovingContainer.getInstance();
		instance.setColors(colorWorld);
		instance.setStandardColor(standardColor);
		StringInstanceMap.addObject(transform.gameObject, instance);
		instance.setGameObject(transform.gameObject);
		StartCoroutine(instance.processActions());
	}

	public virtual void Update()
	{
		if (instance.moving)
		{
			var newPosition = transform.position;
			newPosition.x = transform.position.x + instance.speed * Globals.getSmoothDeltaTime();
			transform.position = newPosition;
		}
		// Phase follows x, not time, so bobbing freezes when movement stops; the two sines keep y
		// within 0.4 of normalY.
		var phase = instance.waveratio / instance.speed * transform.position.x;
		double newY = normalY + 0.2f * (Mathf.Sin(phase) + Mathf.Sin(2 * phase + 1));
		var set = transform.position;
		set.y = (float) newY;
		transform.position = set;
		instance.changeRiverColor();
		instance.spawnEnemies();
	}

	public new virtual void Main()
	{
	}
}
