/*
 * A SuicideBomber variant that changes only the attack speed to 20, the eat animation row to 2 and
 * the tongue-tip texture.
 */
using UnityEngine;

[System.Serializable]
public class SuicideBomberWueste : SuicideBomber
{
	public SuicideBomberWueste ()
	{
	}

	public override void init (GameObject g)
	{
		base.init (g);
		attackSpeed = 20f;
		eatAnimationRow = 2;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne_03") as Texture;
	}

	public override Drone getNew ()
	{
		return new SuicideBomberWueste ();
	}
}
