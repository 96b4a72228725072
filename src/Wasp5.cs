/*
 * Wasp variant using eat animation row 6 with the texture path Wasp4 also loads; getNew keeps the
 * variant.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Wasp5 : Wasp
{
	public override void init(GameObject g)
	{
		base.init(g);
		eatSheet = (float)1;
		eatAnimationRow = (float)6;
		eatTex = Resources.Load("Textures/zungenspitze_wespe_04") as Texture;
	}

	public override Drone getNew()
	{
		return new Wasp5();
	}
}
