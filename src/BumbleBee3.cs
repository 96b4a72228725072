/*
 * A BumbleBee that uses eat row 7. The texture is loaded after base.init, so it replaces the
 * inherited one.
 */
using UnityEngine;

[System.Serializable]
public class BumbleBee3:BumbleBee {
   

	public BumbleBee3():base(){
	}
	
	public override void init( GameObject g ){
		base.init(g);
		
		this.eatAnimationRow = 7;
		eatTex = Resources.Load("Textures/zungenspitze_hummel_03") as Texture;
	}
	

	public override Drone getNew()
	{ return new BumbleBee3(); }

}
