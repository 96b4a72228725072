/*
 * A BumbleBee that uses eat row 6. The texture is loaded after base.init, so it replaces the
 * inherited one.
 */
using UnityEngine;

[System.Serializable]
public class BumbleBee2:BumbleBee {
   

	public BumbleBee2():base(){
	}
	
	public override void init( GameObject g ){
		base.init(g);
		
		this.eatAnimationRow = 6;
		eatTex = Resources.Load("Textures/zungenspitze_hummel_02") as Texture;
	}


	public override Drone getNew()
	{ return new BumbleBee2(); }

}
