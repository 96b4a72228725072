using UnityEngine;

[System.Serializable]
public class SuicideBomberKanalisationBomb : SuicideBomber
{
	public SuicideBomberKanalisationBomb ()
	{
	}

	/// <summary>
	/// Sewer variant in which every drone carries a bomb, not one in thirty.
	/// </summary>
	public override void init (GameObject g)
	{
		base.init (g);
		attackSpeed = 16f; 
		eatAnimationRow = 1;
		eatTex = Resources.Load ("Textures/zungenspitze_drohne_02") as Texture;
		if (gameObject.transform.Find ("bomb")) {
			hasBomb = true;
			gameObject.transform.Find ("bomb").gameObject.renderer.enabled = hasBomb;
			// The sidekick hint is shown until the "bomb" key is stored with a value above zero.
			if (!PlayerPrefs.HasKey ("bomb") || PlayerPrefs.GetInt ("bomb") <= 0) {
				Sidekick.getInstance ().appearSayDisappear ("pick_up_bombs");
				PlayerPrefs.SetInt ("bomb", 1);
				PlayerPrefs.Save ();
			}
		}
	}

	public override Drone getNew ()
	{
		return new SuicideBomberKanalisationBomb ();
	}
}
