/*
 * Extends the shooting SuicideBomberWald variant: it raises attack speed to 28 after Wald's init
 * has set 24, and uses eat row 4 with its own tongue-tip texture.
 */
using UnityEngine;

[System.Serializable]
public class SuicideBomberWabenhoehle : SuicideBomberWald
{
	public SuicideBomberWabenhoehle ()
	{
	}

	public override void init (GameObject g)
	{
		base.init (g);
		attackSpeed = 28f; 
		eatAnimationRow = 4;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne_05") as Texture;
	}

	public override Drone getNew ()
	{
		return new SuicideBomberWabenhoehle ();
	}
}
