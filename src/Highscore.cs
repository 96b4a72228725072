/*
 * Lays out and fills an on-screen score counter and a two-digit score multiplier, both made of
 * GUITexture objects looked up by name in the scene. The constructor sizes glyphs from
 * Globals.screenScale, subscribes to the multiplier events on the Observer so each change redraws
 * the multiplier, then positions everything around a screen-centred start point. showHighscore and
 * showMulti swap digit textures, and scaleMulti lays out the multiplier group again at a new size.
 * texs and mtexs are indexed by decimal digit, so each needs ten textures in digit order.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[System.Serializable]
public class Highscore {
	
	public List<Texture2D> texs;
	public List<Texture2D> mtexs;
	public List<GameObject> objs;
	public List<GameObject> multiObjs;
	[NonSerialized]
	public static Highscore instance;
	public int numDigits;
	public int width; 
	public int height;
	public int widthOffset;
	public int heightOffset;
	public  List<GUITexture> digitGUITextures;
	public  List<GUITexture> multiDigitGUITextures;
	public  GUITexture hsbegin;
	public  GUITexture hsend;
	public GUITexture multiSparkle;
	public GUITexture multiX;
	public GUITexture multiBegin;
	public GUITexture multiEnd;
	public Vector2 startPos;

	public Highscore(List<GameObject> objList, List<Texture2D> texs, List<GameObject> multiObjList, List<Texture2D> mtexs){
		digitGUITextures = new List<GUITexture>();
		multiDigitGUITextures = new List<GUITexture>();
		this.texs = texs;
		this.mtexs = mtexs;
		objs = objList;
		multiObjs = multiObjList;
		numDigits = 8;
		width = (int) (25 * Globals.screenScale.x);
		height = (int) (40  * Globals.screenScale.y);
		widthOffset = (int) (40 * Globals.screenScale.x);
		heightOffset = (int) (20 * Globals.screenScale.y);

		// On an increase the multiplier is redrawn, the Sparkle component on multiSparkle has its
		// instance unpaused, and the multiBling clip is played on that object.
		Observer.getInstance().registerListener("MultiplyerPlusPlus", this, new ActionCallable(() => {
			showMulti();
			((Sparkle)GameObject.Find("multiSparkle").GetComponent(typeof(Sparkle))).instance.paused = false;
			Globals.playClipByName(GameObject.Find("multiSparkle"), "multiBling");
		}));
		Observer.getInstance().registerListener("MultiplyerMinusMinus", this, new ActionCallable( () => showMulti() ));					
		Observer.getInstance().registerListener("MultiplyerPlusThree", this, new ActionCallable( ()=> {
			showMulti();
			((Sparkle)GameObject.Find("multiSparkle").GetComponent(typeof(Sparkle))).instance.paused = false;
			Globals.playClipByName(GameObject.Find("multiSparkle"), "multiBling");
		}));
		// The listener for this event only calls showMulti, so firing it draws the starting
		// multiplier value.
		Observer.getInstance().fireEvent("MultiplyerMinusMinus");
		hsbegin = (GUITexture) GameObject.Find("hsbegin").GetComponent(typeof(GUITexture));
		hsend = (GUITexture) GameObject.Find("hsend").GetComponent(typeof(GUITexture));
		multiSparkle = (GUITexture) GameObject.Find("multiSparkle").GetComponent(typeof(GUITexture));
		multiX = (GUITexture) GameObject.Find("multiX").GetComponent(typeof(GUITexture));
		multiBegin = (GUITexture) GameObject.Find("multibegin").GetComponent(typeof(GUITexture));
		multiEnd = (GUITexture) GameObject.Find("multiend").GetComponent(typeof(GUITexture));

		foreach(GameObject go in objs){
			digitGUITextures.Add((GUITexture) go.GetComponent(typeof(GUITexture)));
		}

		foreach(GameObject go in multiObjs){
			multiDigitGUITextures.Add((GUITexture) go.GetComponent(typeof(GUITexture)));
		}

		// startPos centres one width by height glyph on screen; the score row extends leftwards
		// from its x.
		startPos = new Vector2((Screen.width - width) / 2, (Screen.height - height) / 2);
		positionDigits();
		positionBeginAndEnd();

	}

	public virtual List<GUITexture> getTexList(){
		// The list is refilled from objs only while it is empty, so repeated calls add no
		// duplicates.
		if(digitGUITextures.Count == 0){
			foreach(GameObject go in objs){
				digitGUITextures.Add((GUITexture) go.GetComponent(typeof(GUITexture)));
			}
		}
		return digitGUITextures;
	}

	public virtual List<GUITexture> getMultiTexList(){
		if(multiDigitGUITextures.Count == 0){
			foreach(GameObject go in multiObjs){
				multiDigitGUITextures.Add((GUITexture) go.GetComponent(typeof(GUITexture)));
			}
		}
		return multiDigitGUITextures;
	}

	public virtual void positionBeginAndEnd(){
		GUITexture tex = hsbegin;
		Rect inset = tex.pixelInset;
		// hsbegin sits one glyph left of the first digit and hsend starts at startPos.x, just
		// after the last digit, each nudged two scaled pixels toward the digits.
		inset.x = startPos.x - (numDigits + 1) * width + 2*Globals.screenScale.x;
		inset.y = startPos.y - heightOffset;
		inset.width = width;
		inset.height = height;
		tex.pixelInset = inset;
		tex = hsend;
		inset = tex.pixelInset;
		inset.x = startPos.x - 2*Globals.screenScale.x;
		inset.y = startPos.y - heightOffset;
		inset.width = width;
		inset.height = height;
		tex.pixelInset = inset;
		tex = multiSparkle;
		inset = tex.pixelInset;
		inset.x = (Screen.width - widthOffset)/2 - (numDigits + 1.5f) * width + 2*Globals.screenScale.x - widthOffset/2;
		inset.y = (Screen.height - height*2f)/2 - heightOffset;
		inset.width = width * 2;
		inset.height = height * 2;
		tex.pixelInset = inset;
		tex = multiX;
		inset = tex.pixelInset;
		inset.x = startPos.x - (numDigits + 3) * width + 2*Globals.screenScale.x - widthOffset/2;
		inset.y = startPos.y - heightOffset;
		inset.width = width;
		inset.height = height;
		tex.pixelInset = inset;
		tex = multiBegin;
		inset = tex.pixelInset;
		inset.x = startPos.x - (numDigits + 4) * width + 4*Globals.screenScale.x  - widthOffset/2;
		inset.y = startPos.y - heightOffset;
		inset.width = width;
		inset.height = height;
		tex.pixelInset = inset;
		tex = multiEnd;
		inset = tex.pixelInset;
		inset.x = startPos.x - (numDigits + 0) * width - widthOffset/2;
		inset.y = startPos.y - heightOffset;
		inset.width = width;
		inset.height = height;
		tex.pixelInset = inset;

	}


	public virtual void positionDigits(){
		int i = 0;
		getTexList();
		foreach(GUITexture tex in digitGUITextures){
			Rect inset = tex.pixelInset;
			// Digit i starts numDigits - i glyphs left of startPos.x; with 8 digits and width 25,
			// digit 0 is at -200 and digit 7 at -25, so the row ends at startPos.x.
			inset.x = startPos.x - (numDigits - i) * width;
			inset.y = startPos.y - heightOffset;
			inset.width = width;
			inset.height = height;
			tex.pixelInset = inset;
			i++;
		}
		i = 0;
		getMultiTexList();
		foreach(GUITexture tex in multiDigitGUITextures){
			Rect inset = tex.pixelInset;
			// Multiplier digits sit further left, past the score and its begin mark, and are
			// shifted left by half of widthOffset.
			inset.x = startPos.x - (numDigits + 4 - i )* width + 2*Globals.screenScale.x  - widthOffset/2;
			inset.y = startPos.y - heightOffset;
			inset.width = width;
			inset.height = height;
			tex.pixelInset = inset;
			i++;
		}
	}
	
	public virtual void showHighscore(long count){
		Observer.getInstance().fireEvent("addedToHighscore");
		// PadLeft zero-fills but never truncates, so 1234 becomes 00001234, larger counts show
		// only their first numDigits characters, and a negative count makes int.Parse throw on the
		// minus sign.
		string s = count.ToString().PadLeft(numDigits, '0');
		getTexList();
		for(int i = 0; i < numDigits; i++){
			digitGUITextures[i].texture = texs[int.Parse(string.Empty + s[i])];
		}
	}
	
	public virtual void showMulti(){
		// Same digit lookup as showHighscore with two places, so 5 shows as 05 and values of 100
		// or more show only their first two digits.
		string s = Multiplyers.getInstance().getValue().ToString().PadLeft(2, '0');
		getMultiTexList();
		for(int i = 0; i < 2; i++){
			multiDigitGUITextures[i].texture = mtexs[int.Parse(string.Empty + s[i])];
		}
	}

	public virtual void scaleMulti(float scale){
		short counter = 0;
		foreach(GUITexture tex in multiDigitGUITextures){
			Rect inset = tex.pixelInset;
			// (scale + 1) / 2 is 1 at scale 1, which reproduces the positionDigits layout for
			// these digits; at scale 2 it is 1.5, spreading the offsets as the glyphs double in
			// size.
			inset.x = startPos.x - (numDigits + (4-counter) * (scale + 1)/2) * width + 2*Globals.screenScale.x  - widthOffset/2;
			inset.y = startPos.y - heightOffset * scale;
			inset.width = width * scale;
			inset.height = height * scale;
			tex.pixelInset = inset;
			counter++;
		}
		GUITexture gt = multiX;
		Rect r = gt.pixelInset;
		// multiX and multiBegin follow the same rule applied to their positionBeginAndEnd offsets,
		// while multiEnd keeps its x and only its y, width and height change with scale.
		r.x = startPos.x - (numDigits + 3 * (scale + 1) / 2) * width + 2*Globals.screenScale.x - widthOffset/2;
		r.y = startPos.y - heightOffset * scale;
		r.width = width * scale;
		r.height = height * scale;
		gt.pixelInset = r;
		gt = multiBegin;
		r = gt.pixelInset;
		r.x = startPos.x - (numDigits + 4 * (scale + 1)/2) * width + 4*Globals.screenScale.x  - widthOffset/2;
		r.y = startPos.y - heightOffset * scale;
		r.width = width * scale;
		r.height = height * scale;
		gt.pixelInset = r;
		gt = multiEnd;
		r = gt.pixelInset;
		r.x = startPos.x - (numDigits + 0) * width - widthOffset/2;
		r.y = startPos.y - heightOffset * scale;
		r.width = width * scale;
		r.height = height * scale;
		gt.pixelInset = r;
		gt = multiSparkle;
		r = gt.pixelInset;
		// The sparkle's size stays at six by four glyphs whatever the scale, and its x at scale 1
		// is not the one positionBeginAndEnd gives.
		r.x = (Screen.width - widthOffset)/2 - (numDigits + 3.5f * (scale + 1)/2) * width + 2*Globals.screenScale.x - widthOffset/2;
		r.y = startPos.y - heightOffset * 2 * scale;
		r.width = width * 6;
		r.height = height * 4;
		gt.pixelInset = r;
	}

}
