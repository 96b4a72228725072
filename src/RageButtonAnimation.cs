using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RageButtonAnimation : MonoBehaviour
{
	/** Size of animation on screen (in px). */
	public Vector2 size;
	/** Instance of the nice animation script. */
	public GuiTextureAnimator instance;
	/** List of Textures of the animation */
	public List<Texture2D> texs;
	/** Amount of Textures in the animation */
	public int texCount;

	public virtual void Start() {
		size = new Vector2(128f, 128f);
		size.x *= Globals.screenScale.x;
		size.y *= Globals.screenScale.y;
		
		// Set the rage buttons to it's correct position (or game play feel)
		int side;
		if (gameObject.name.Contains("Left")) side = 0;
		else side = 1;
		
		GUITexture gt = (GUITexture)transform.GetComponent(typeof(GUITexture));
		Rect pi = gt.pixelInset;
		// Side 0 puts the button flush with the left edge and side 1 flush with the right, e.g.
		// width 1024 and size 128 give x = 896.
		pi.x = side*(Screen.width-size.x);
		gt.pixelInset = pi;
		
		// Integer division, so the vertical offset is a quarter of the screen height rounded down.
		int quarter = Screen.height / 4;
		pi = gt.pixelInset;
		pi.y = quarter;
		gt.pixelInset = pi;
		
		float x = size.x;
		pi = gt.pixelInset;
		pi.width = x;
		gt.pixelInset = pi;
		
		float y = size.y;
		pi = gt.pixelInset;
		pi.height = y;
		gt.pixelInset = pi;

		texCount = 5;
		
		// Create instances
		instance = new GuiTextureAnimator(gameObject);
		
		// Fill textures list
		for(int i = 1; i <= texCount; ++i) {
			// Two-digit padding loads ragebutton_01 to ragebutton_05 in order; the list is only
			// ever appended to here.
			texs.Add((Texture2D)(Resources.Load("Textures/ragebutton_" + i.ToString().PadLeft(2, '0')) as Texture));
		}
		
		instance.setTextures(texs);
		instance.mode = 0;
		instance.paused = true;
		instance.fps = 10;
		
		// Add events
		Action rageTutorial = delegate() {
			Sidekick.getInstance().appear(true);
			Sidekick.getInstance().meSays("rageButtons", delegate() {
				Sidekick.getInstance().meSays("rageInvincible", delegate() {
					Sidekick.getInstance().actions.Clear();
					Sidekick.getInstance().disappear(true);

					Sidekick.getInstance().actions[0].send(new ActionNode("idle", idleForever, delegate(ActionNode action) {
						Sidekick.getInstance().actions.Insert(0, action);
					}));
				});
			});
		};

		Observer.getInstance().registerListener("enrageWalt", this, delegate () {
			Globals.showRageButtons(true);
			// While enraged, frame 0 is left out so the animation cycles frames 1 to 4; "rageUsed"
			// and "died" restore the full list and park on frame 0.
			instance.setTextures(texs.GetRange(1, texCount-1));
			instance.paused = false;
			
			if(MovingContainer.getInstance().lastLevelMarker.world == "01") {
				// First Tutorial: the sidekick explains the rage buttons only once
				rageTutorial();
				// The lambda captured the variable, not the delegate, so swapping in an empty body
				// makes later enrages skip the tutorial.
				rageTutorial = delegate() {};
			}
		});

		Observer.getInstance().registerListener("rageUsed", this,
		                                        delegate() {
			instance.setTextures(texs);
			instance.showTex(0);
			instance.index = 0;
			instance.paused = true;
		});

		Observer.getInstance().registerListener("died", this,
		                                        delegate() {
			instance.setTextures(texs);
			instance.showTex(0);
			instance.index = 0;
			instance.paused = true;
		});
	}

	/** Keeps the sidekick's idle action running forever. */
	private IEnumerator idleForever(ActionNode action) {
		// This coroutine never finishes, so the idle action it drives never completes.
		while(true) {
			yield return null;
		}
	}
	
	public virtual void Update() {
		instance.animate();
	}
}
