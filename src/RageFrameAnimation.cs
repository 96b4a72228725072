using UnityEngine;

/**
* Configures and instantiates a frame animation for the rage who displays a decreasing progress bar.
*/[System.Serializable]
public class RageFrameAnimation : MonoBehaviour
{
	/** Size of animation on screen (in px). */
	public Vector2 size;
	/** Instance of the nice animation script. */
	public GuiTextureAnimator instance;
	/** List of Textures of the animation */
	public System.Collections.Generic.List<Texture2D> texs;
	/** Amount of Textures in the animation */
	public int texCount;

	public virtual void Start() {
		
		// This resizes your textures! Make sure they fit every screen properly!
		// I'm writing this in case the sizes of the other textures are gonna vary too much.
		size = new Vector2(220f, 35f);
		size.x *= Globals.screenScale.x;
		size.y *= Globals.screenScale.y;
		
		texCount = 4;
		
		// Create instances
		instance = new GuiTextureAnimator(gameObject);
		
		// Fill textures list
		for(int i = 1; i <= texCount; ++i) {
			// Loads ragebar_01 to ragebar_04 in order.
			texs.Add((Texture2D)(Resources.Load("Textures/ragebar_" + i.ToString().PadLeft(2, '0')) as Texture));
		}
		
		instance.setTextures(texs);
		instance.mode = 0;
		instance.paused = false;
		instance.fps = 20;
	}
	
	public virtual void OnGUI() {
		// The bar is drawn only while the game is not paused, rage is below its maximum and rage
		// has not been used.
		if(!(Globals.paused || RageThing.getInstance().amount >= RageThing.getInstance().maxAmount || RageThing.getInstance().rageUsed)) {
			GUI.depth = 22;
			// GUI rects count y from the top, so the bar sits one pixel in from the right edge,
			// offset down by its own height.
			GUI.DrawTexture(new Rect((Screen.width-size.x)-1, size.y, size.x, size.y), ((GUITexture)GetComponent(typeof(GUITexture))).texture);
		}
	}
	
	public virtual void Update() {
		instance.animate();
	}
}
