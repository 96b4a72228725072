/*
 * Plays a meteor's falling sound and, on impact, brightens the "Point light" scene light, fires
 * "meteorCrashed" and plays the explosion clip.
 */
using System;
using UnityEngine;

[Serializable]
public class MeteorBehaviour : MonoBehaviour
{
	public MeteorBehaviour()
	{
	}

	public virtual void flash()
	{
		var pointLight = GameObject.Find("Point light").GetComponent<Light>();
		pointLight.range = 99999;
		pointLight.intensity = 8;
		Observer.getInstance().fireEvent("meteorCrashed");
		Globals.playClipByName(gameObject, "impactExplosion");
	}

	public virtual void sound()
	{
		Globals.playClipByName(gameObject, "fallingMeteor");
	}

	public new virtual void Main()
	{
	}
}
