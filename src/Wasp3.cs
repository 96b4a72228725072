/*
 * Wasp variant using eat animation row 4 and its own tongue-tip texture; getNew keeps the variant.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class Wasp3 : Wasp
{
	public override void init(GameObject g)
	{
		base.init(g);
		eatSheet = (float)1;
		eatAnimationRow = (float)4;
		eatTex = Resources.Load("Textures/zungenspitze_wespe_03") as Texture;
	}

	public override Drone getNew()
	{
		return new Wasp3();
	}
}
