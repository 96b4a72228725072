/*
 * A TwoFace that, after base init, uses eat sheet 2, row 0 and its own eat sprite loaded from
 * Resources/Textures.
 */
using System;
using Object = System.Object;
using Boo.Lang.Runtime;

using UnityEngine;

using Boo.Lang;

[Serializable]
public class TwoFace2 : TwoFace {
	public TwoFace2 () {}

	public override void init(GameObject g){
		base.init(g);
		this.eatSheet = 2f;
		this.eatAnimationRow = 0;
		this.eatSprite = "zungenspitze_zweikopf_03";
		// The as-cast leaves eatTex null if the resource is missing or is not a Texture.
		this.eatTex = Resources.Load("Textures/"+this.eatSprite) as Texture;
	}
	
	public override Drone getNew () { return new TwoFace2(); }
}
