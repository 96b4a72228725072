/*
 * Wasp variant using eat animation row 3 and its own tongue-tip texture; getNew keeps the variant.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Wasp2 : Wasp
{
	public override void init(GameObject g)
	{
		base.init(g);
		eatSheet = (float)1;
		eatAnimationRow = (float)3;
		eatTex = Resources.Load("Textures/zungenspitze_wespe_02") as Texture;
	}

	public override Drone getNew()
	{
		return new Wasp2();
	}
}
