/*
 * A SuicideBomber variant that keeps all its behaviour but attacks at speed 16 and uses eat
 * animation row 1 with its own tongue-tip texture.
 */
using UnityEngine;

[System.Serializable]
public class SuicideBomberKanalisation : SuicideBomber
{
	public SuicideBomberKanalisation ()
	{
	}

	public override void init (GameObject g)
	{
		base.init (g);
		attackSpeed = 16f; 
		eatAnimationRow = 1;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne_02") as Texture;
	}

	public override Drone getNew ()
	{
		return new SuicideBomberKanalisation ();
	}
}
