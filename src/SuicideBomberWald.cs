/*
 * A SuicideBomber variant with attack speed 24, eat row 3 and its own texture, which can also fire
 * projectiles through shoot.
 */
using UnityEngine;

[System.Serializable]
public class SuicideBomberWald : SuicideBomber
{
	public SuicideBomberWald ()
	{
	}

	public override void init (GameObject g)
	{
		base.init (g); 
		attackSpeed = 24f;
		eatAnimationRow = 3;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne_04") as Texture;
	}

	public override Drone getNew ()
	{
		return new SuicideBomberWald ();
	}

	public override void shoot ()
	{
		// A shot happens only while |x| is below 100 and y is above 10, and then on 1 in 10 calls,
		// since Random.Range(0, 10) excludes 10.
		if (Mathf.Abs (coordinates.x) >= 100 || coordinates.y <= 10) {
			return;
		}
		if (Random.Range (0, 10) != 0) {
			return;
		}
		Globals.playClipByName (GameObject.Find ("Enemies"), "slimeball_shoot_fast");
		spawnProjectile ();
	}
}
