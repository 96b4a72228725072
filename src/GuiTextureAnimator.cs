/*
 * Cycles a GameObject's GUITexture through a list of textures, one step per call to animate, which
 * the owner must call each frame and which does nothing while paused is true. The mode field picks
 * looping, holding on the shown texture, or one pass that pauses and then fires the registered Boo
 * callback. The callback starts as a no-op and is set back to one on deregistering, so it can be
 * invoked without a null check.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class GuiTextureAnimator{

	public List<Texture2D> texs;
	public GameObject gameObject;
	public float fps = 20.0f;
	public int calls ;
	public float deltaTime;
	// mode: 
	// 0: always animate (for red light)
	// 1: static
	// 2: stop after one loop ends
	public int mode;
	public int  index;
	public bool paused;
	public Boo.Lang.ICallable callback;

	public GuiTextureAnimator(GameObject g, List<Texture2D> texs){
		setGameObject(g);
		setTextures(texs);
		callback = new ActionCallable(() => {});
	}

	public GuiTextureAnimator(GameObject g){
		texs = new List<Texture2D>();
		setGameObject(g);
		callback = new ActionCallable(() => {});
	}

	public virtual void setTextures(List<Texture2D> texs){
		this.texs = texs;
	}

	public virtual void setGameObject(GameObject g){
		gameObject = g;
	}

	public virtual void showTex(int i){
		if(i < texs.Count && i >= 0 ){
			GUITexture tex = (GUITexture) gameObject.GetComponent(typeof(GUITexture));
			tex.texture = texs[i];
		}
	}

	public virtual void registerCallback(object cb){
		if(!(cb is Boo.Lang.ICallable)){
			cb = Boo.Lang.Runtime.RuntimeServices.Coerce(cb, typeof(Boo.Lang.ICallable));
		}
		callback = (Boo.Lang.ICallable) cb;
	}

	public virtual void deregisterCallback(){
		callback = new ActionCallable(() => {});
	}

	public virtual void reset(){
		paused = true;
		index = 0;
		calls = 0;	
		// The callback is swapped for a no-op before it runs, so it fires once and any callback it
		// registers from inside itself is kept.
		Boo.Lang.ICallable cb = callback;
		deregisterCallback();
		cb.Call(new object[0]);
	}

	public virtual void animate(){
		if(!paused){
			GUITexture tex = (GUITexture) gameObject.GetComponent(typeof(GUITexture));
			deltaTime = 1.0f / (Globals.getSmoothDeltaTime());
			float framesPerTexture = deltaTime / (fps);
			calls++;
			// The reciprocal of the smoothed delta time divided by fps gives framesPerTexture;
			// e.g. a reciprocal of 60 and fps 20 gives 3, so calls goes 1, 2, 0 and the texture
			// changes on every third call.
			calls = (int) (calls % framesPerTexture);
			if(calls == 0){
				tex.texture = texs[index];
				index++;
				switch(mode){
					case 0:{
						index %= texs.Count;
						break;
					}
					case 1:{
						// Static: the index stays on the texture shown.
						index--;
						break;
					}
					case 2:{
						// Stops once the final texture in the list has been shown.
						if(index == texs.Count){
							index = 0;
							paused = true;
							callback.Call(new object[0]);
						}
						break;
					}
				}
			}
		}
	}

	public virtual bool isPaused(){
		return paused;
	}
	
}
