/*
 * Draws the game's menu screens with Unity's immediate-mode GUI and switches between them through
 * static flags. Start scales the layout sizes by Globals.screenScale, finds the button, game-over
 * and world-completed audio sources on "MainContainer", and builds the world hotspot,
 * locked-overlay and highlight tables keyed "01" to "05". OnGUI draws four corner frames whenever
 * any screen flag is set, then renders at most one screen, chosen by an if/else chain in a fixed
 * priority order. Each static setShow* method sets one flag and activates or deactivates
 * Globals.guiObject. Transitions clear the current flag before setting the next, because a flag
 * left set would win the chain.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Menu : MonoBehaviour {

	/// <summary>
	/// Screen flags, tested by OnGUI in this order: game over, main menu, FB confirmation, Twitter
	/// confirmation, highscore, options, confirmation, achievements, credits, map, world stats. Set
	/// them through the setShow* methods so that Globals.guiObject stays in step.
	/// </summary>
	public static bool showMainMenu;
	public static bool showOptionsMenu;
	public static bool showGameOver;
	public static bool showConfirmation;
	public static bool showFBConfirmation;
	public static bool showTwitterConfirmation;
	public static bool showAchievements;
	public static bool showHighscore;
	public static bool showCredits;
	public static bool showMap;
	public static bool showWorldStats;
	public static bool showWorldCompleted;
	/// <summary>
	/// Holds only keys "02" to "05". World "01" never gets a locked overlay.
	/// </summary>
	public static Dictionary<String, Texture2D> hiddenWorldTexs;
	public static Dictionary<String, Texture2D> mapSelectionTexs;
	/// <summary>
	/// For each world key, the clickable areas in unscaled pixels of the 1024x791 map image. A
	/// world may have several rectangles.
	/// </summary>
	public static Dictionary<String, List<Rect>> worldCoordRects;

	public Texture2D newGameTex;
	public Texture2D contGameTex;
	public Texture2D optionsTex;
	public Texture2D creditsTex;
	public Texture2D achievementsTex;
	public Texture2D confirmationTex;
	public Texture2D confirmationFBTex;
	public Texture2D confirmationTwitterTex;
	public Texture2D quitTex;
	public Texture2D okTex;
	public Texture2D highscoreOkTex;
	public Texture2D cancelTex;
	public Texture2D mapBG;
	public Texture2D mapFrame;
	public Texture2D map2Hidden;
	public Texture2D map3Hidden;
	public Texture2D map4Hidden;
	public Texture2D map5Hidden;
	public Texture2D map1Select;
	public Texture2D map2Select;
	public Texture2D map3Select;
	public Texture2D map4Select;
	public Texture2D map5Select;
	public Texture2D chooseWorld;

	public Texture2D newGameTexPop;
	public Texture2D contGameTexPop;
	public Texture2D optionsTexPop;
	public Texture2D creditsTexPop;
	public Texture2D achievementsTexPop;
	public Texture2D quitTexPop;
	public Texture2D feedbackTexPop;
	public Texture2D okTexPop;
	public Texture2D highscoreOkTexPop;
	public Texture2D cancelTexPop;

	public float bgWidth;
	public float bgHeight;
	public Texture2D bgTex;
	public Texture2D backTex;
	public Texture2D backTexPop;
	public Texture2D yesTexPop;
	public Texture2D noTexPop;
	public Texture2D yesTex;
	public Texture2D noTex;
	public Texture2D fbTex;
	public Texture2D fbTexPop;
	public Texture2D twitterTex;
	public Texture2D twitterTexPop;
	public Texture2D highscoreTex;
	public Texture2D highscoreTexPop;
	public Texture2D gameOverTex;
	public Texture2D tryAgainTex;
	public Texture2D tryAgainTexPop;
	public Texture2D mapTex;
	public Texture2D mapTexPop;
	public Texture2D buttonOffTex;
	public Texture2D buttonOnTex;

	/// <summary>
	/// Start overwrites these with reference sizes multiplied by screenScale, so values set in the
	/// inspector are replaced.
	/// </summary>
	public int buttonHeight;
	public int buttonWidth;
	public float toggleHeight;
	public float toggleWidth;
	public int backButtonHeight;
	public int backButtonWidth;
	public int socialButtonHeight;
	public int socialButtonWidth;
	public int labelHeight;
	public int labelWidth;

	public GUISkin mySkin;

	/// <summary>
	/// mapRect is the on-screen map area, origMapRect is the map's reference size after scaling,
	/// and cwRect is the "choose world" header area.
	/// </summary>
	public Rect mapRect;
	public Rect origMapRect;
	public Rect cwRect;

	public Texture2D frameTex;
	public Texture2D frameTexBL;
	public Texture2D frameTexTR;

	/// <summary>
	/// Set from the map screen: "00" when world "01" is picked, otherwise the world key itself.
	/// </summary>
	public static String worldChosen;

	/// <summary>
	/// Counts the GUI calls in which a map hotspot reports being held. One counter is shared by all
	/// hotspots and is only reset after a selection.
	/// </summary>
	public int frameCounter;

	/// <summary>
	/// Assigned in Start from the sources on MainContainer. They stay unset if no clip name
	/// matches.
	/// </summary>
	public static AudioSource buttonAudioSource;
	public static AudioClip buttonAudioClip;
	public static AudioSource gameOverAudioSource;
	public static AudioClip gameOverAudioClip;
	public static AudioSource completedAudioSource;
	public static AudioClip completedAudioClip;

	/// <summary>
	/// mapRect must take its aspect from origMapRect while origMapRect is still 1024x791. The
	/// scaling further down would change that ratio.
	/// </summary>
	public virtual void Start () {
		buttonWidth = 300;
		buttonHeight = 120;
		socialButtonWidth = 120;
		socialButtonHeight = 120;
		
		toggleWidth = 240;
		toggleHeight = 80;
		
		backButtonHeight = 150;
		backButtonWidth = 150;

		labelWidth = 100;
		labelHeight = 100;
		
		showGameOver = false;
		
		bgWidth = 512;
		bgHeight = 400;
		
		origMapRect = new Rect(0, 0, 1024, 791);
		// Height is Globals.originalHeight - 90 and width keeps the 1024:791 aspect. For example,
		// if originalHeight were 881, the rect would be 1024x791 at (120, 90) before scaling.
		mapRect = new Rect(120, 90, (Globals.originalHeight - 90) * (origMapRect.width / origMapRect.height), Globals.originalHeight - 90);
		// x centres on the header texture's pixel width against the real screen width, so it is
		// not scaled later. Only width and height are.
		cwRect = new Rect((Screen.width - chooseWorld.width) / 2f, 5, 550, 65);

		// Casting to int truncates. For example, 300 * 0.75 = 225 and 120 * 0.55 = 66.
		buttonWidth = (int)(buttonWidth * Globals.screenScale.x);
		buttonHeight = (int)(buttonHeight * Globals.screenScale.y);
		socialButtonWidth = (int)(socialButtonWidth * Globals.screenScale.x);
		socialButtonHeight = (int)(socialButtonHeight * Globals.screenScale.y);
		
		toggleWidth *= Globals.screenScale.x;
		toggleHeight *= Globals.screenScale.y;
		
		backButtonWidth = (int)(backButtonWidth * Globals.screenScale.x);
		backButtonHeight = (int)(backButtonHeight * Globals.screenScale.y);
		
		labelWidth = (int)(labelWidth * Globals.screenScale.x);
		labelHeight = (int)(labelHeight * Globals.screenScale.y);

		bgWidth *= Globals.screenScale.x;
		bgHeight *= Globals.screenScale.y;
		
		// origMapRect gets the same factors as mapRect, so in OnGUI both ratio components come out
		// as (originalHeight - 90) / 791 and the screen scale cancels.
		origMapRect.width *= Globals.screenScale.x;
		origMapRect.height *= Globals.screenScale.y;
		mapRect.width *= Globals.screenScale.x;
		mapRect.height *= Globals.screenScale.y;
		mapRect.x *= Globals.screenScale.x;
		mapRect.y *= Globals.screenScale.y;
		cwRect.width *= Globals.screenScale.x;
		cwRect.height *= Globals.screenScale.y;
		
		GameObject mainContainer = GameObject.Find("MainContainer");

		// Each loop scans every AudioSource and keeps the last one whose clip name matches.
		foreach(AudioSource source in mainContainer.GetComponents(typeof(AudioSource))) if(source.clip.name == "menue_taste") {
			buttonAudioSource = source;
			buttonAudioClip = source.clip;
		}
		
		foreach(AudioSource source in mainContainer.GetComponents(typeof(AudioSource))) if(source.clip.name == "game_over") {
			gameOverAudioSource = source;
			gameOverAudioClip = source.clip;
		}
		
		foreach(AudioSource source in mainContainer.GetComponents(typeof(AudioSource))) if(source.clip.name == "world_completed") {
			completedAudioSource = source;
			completedAudioClip = source.clip;
		}
		
		// Fresh dictionaries are built on every Start, so the Add calls never collide with earlier
		// keys.
		worldCoordRects = new Dictionary<String, List<Rect> >();
		worldCoordRects.Add("01", new List<Rect>());
		worldCoordRects.Add("02", new List<Rect>());
		worldCoordRects.Add("03", new List<Rect>());
		worldCoordRects.Add("04", new List<Rect>());
		worldCoordRects.Add("05", new List<Rect>());
		
		// Coordinates are in unscaled map pixels. OnGUI converts them with screenScale and the map
		// ratio.
		worldCoordRects["01"].Add(new Rect(50, 75, 420, 300));
		worldCoordRects["01"].Add(new Rect(50, 375, 195, 210));
		worldCoordRects["02"].Add(new Rect(245, 375, 300, 380));
		worldCoordRects["02"].Add(new Rect(105, 615, 140, 140));
		worldCoordRects["03"].Add(new Rect(545, 330, 440, 440));
		worldCoordRects["04"].Add(new Rect(495, 205, 490, 125));
		worldCoordRects["04"].Add(new Rect(465, 85, 150, 120));
		worldCoordRects["05"].Add(new Rect(615, 10, 370, 195));
		
		hiddenWorldTexs = new Dictionary<String, Texture2D>();
		hiddenWorldTexs.Add("02", map2Hidden);
		hiddenWorldTexs.Add("03", map3Hidden);
		hiddenWorldTexs.Add("04", map4Hidden);
		hiddenWorldTexs.Add("05", map5Hidden);
		
		mapSelectionTexs = new Dictionary<String, Texture2D>();
		mapSelectionTexs.Add("01", map1Select);
		mapSelectionTexs.Add("02", map2Select);
		mapSelectionTexs.Add("03", map3Select);
		mapSelectionTexs.Add("04", map4Select);
		mapSelectionTexs.Add("05", map5Select);
		
		frameCounter = 0;
		
		Globals.loadWorldStats();
	}

	/// <summary>
	/// Relies on buttonAudioSource having been found in Start, and plays nothing while sound
	/// effects are off.
	/// </summary>
	public static void playButtonSound() {
		if(Globals.sfxEnabled)
			buttonAudioSource.PlayOneShot(buttonAudioClip);
	}

	/// <summary>
	/// Every setShow* call passes its flag here, so the last setShow* call in a transition decides
	/// whether Globals.guiObject ends up active.
	/// </summary>
	public static void toggleGuiObject(bool b) {
		Globals.guiObject.SetActive(b);
	}

	/// <summary>
	/// The start time is recorded whenever the screen is shown; the game-over sound plays only when
	/// sound effects are on.
	/// </summary>
	public static void setShowGameOver(bool b) {
		toggleGuiObject(b);
		showGameOver = b;
		if(b)
			ZwischenScreenBehaviour.showGameOverStart = Time.time;
		if(Globals.sfxEnabled) {
			if(b) {
				gameOverAudioSource.PlayOneShot(gameOverAudioClip);
			}
		}
	}
	public static void setShowMainMenu(bool b) {
		toggleGuiObject(b);
		showMainMenu = b;
	}

	public static void setShowOptionsMenu(bool b) {
		toggleGuiObject(b);
		showOptionsMenu = b;
	}

	/// <summary>
	/// Clears the three HighscoreList status flags on both show and hide.
	/// </summary>
	public static void setShowHighscore(bool b) {
		toggleGuiObject(b);
		showHighscore = b;
		HighscoreList.loading = false;
		HighscoreList.error = false;
		HighscoreList.success = false;
	}

	public static void setShowConfirmation(bool b) {
		toggleGuiObject(b);
		showConfirmation = b;
	}

	public static void setShowFBConfirmation(bool b) {
		toggleGuiObject(b);
		showFBConfirmation = b;
	}

	public static void setShowTwitterConfirmation(bool b) {
		toggleGuiObject(b);
		showTwitterConfirmation = b;
	}

	public static void setShowWorldStats(bool b) {
		toggleGuiObject(b);
		showWorldStats = b;
	}

	public static void setShowAchievements(bool b) {
		toggleGuiObject(b);
		showAchievements = b;
	}

	public static void setShowCredits(bool b) {
		toggleGuiObject(b);
		showCredits = b;
	}

	public static void setShowMap(bool b) {
		toggleGuiObject(b);
		showMap = b;
	}

	/// <summary>
	/// The completion sound plays only when showing, and only with sound effects on.
	/// </summary>
	public static void setShowWorldCompleted(bool b) {	
		toggleGuiObject(b);
		showWorldCompleted = b;
		if(Globals.sfxEnabled) {
			if(b)
				completedAudioSource.PlayOneShot(completedAudioClip);
		}
	}

	/// <summary>
	/// Draws a back button in the bottom-left corner, 30 px from the left edge. The callback runs
	/// on a click or on the Escape key going down, after the button sound.
	/// </summary>
	public virtual void showBackButton(Action cb) {

		GUIStyle btnStyle = new GUIStyle();
		btnStyle.active.background = backTexPop;
		btnStyle.normal.background = backTex;
		
		if(GUI.Button(new Rect(30, Screen.height - backButtonHeight, backButtonWidth, backButtonHeight), String.Empty, btnStyle) || Input.GetKeyDown(KeyCode.Escape)) {
			playButtonSound();
			cb();
		}
	}

	/// <summary>
	/// The matrix saved here is restored at the end, so nothing drawn later inherits a changed
	/// transform.
	/// </summary>
	public virtual void OnGUI() {
		GUI.skin = mySkin;
		GUI.depth = 0;
		Matrix4x4 savedMatrix = GUI.matrix;
		
		// Top-left of a centred main button. For example, on a 1280-wide screen with buttonWidth
		// 300, left is 640 - 150 = 490.
		int screenImageLeft = Screen.width / 2 - buttonWidth / 2;
		int screenImageTop = Screen.height / 2 - buttonHeight / 2;
		
		// While Globals.firstTime is set, no menu is drawn at all.
		if(!Globals.firstTime) {
			
			if(showGameOver || showMainMenu || showOptionsMenu || showConfirmation || showAchievements || showCredits || showMap || showWorldStats || showWorldCompleted || showFBConfirmation || showHighscore || showTwitterConfirmation) {
			
				// Corner frame, 300x227 at reference scale, drawn first at the top-left.
				Rect cornerRect = new Rect(0, 0, 300 * Globals.screenScale.x, 227 * Globals.screenScale.y);

				GUI.DrawTexture(cornerRect, frameTex);
				cornerRect.x = Screen.width - cornerRect.width;
				cornerRect.y = Screen.height - cornerRect.height;
				Vector2 aroundPivot = new Vector2(cornerRect.xMin + cornerRect.width * 0.5f, cornerRect.yMin + cornerRect.height * 0.5f);
				Matrix4x4 mat = GUI.matrix;	
				// Scaling by (-1, -1) around the bottom-right rect's centre rotates the texture
				// 180 degrees into that corner. The matrix is restored straight after.
				GUIUtility.ScaleAroundPivot(new Vector2(-1.0f, -1.0f), aroundPivot);
				GUI.DrawTexture(cornerRect, frameTex);
				GUI.matrix = mat;
				
				// Width and height are swapped so the two remaining corners use 227x300 rects at
				// bottom-left and top-right.
				float hh = cornerRect.width;
				cornerRect.width = cornerRect.height;
				cornerRect.height = hh;
				cornerRect.x = 0;	
				cornerRect.y = Screen.height - cornerRect.height;
				GUI.DrawTexture(cornerRect, frameTexBL);
				cornerRect.x = Screen.width - cornerRect.width;
				cornerRect.y = 0;
				GUI.DrawTexture(cornerRect, frameTexTR);
			}

			if(showGameOver) {
			}
			else if(showMainMenu) {
				GUIStyle fbStyle = new GUIStyle();
				fbStyle.active.background = fbTexPop;
				fbStyle.normal.background = fbTex;
				
				// The social, credits and achievements buttons are placed in multiples of the
				// social button size, away from the central column.
				if (GUI.Button(new Rect(Screen.width - 1.3f * socialButtonWidth, 1.3f * socialButtonHeight, socialButtonWidth, socialButtonHeight), String.Empty, fbStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowFBConfirmation(true);
				}

				GUIStyle twitterStyle = new GUIStyle();
				twitterStyle.active.background = twitterTexPop;
				twitterStyle.normal.background = twitterTex;
				
				if (GUI.Button(new Rect(Screen.width - 2 * socialButtonWidth, 0.45f * socialButtonHeight, socialButtonWidth, socialButtonHeight), String.Empty, twitterStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowTwitterConfirmation(true);
				}
				
				GUIStyle creditsStyle = new GUIStyle();
				creditsStyle.active.background = creditsTexPop;
				creditsStyle.normal.background = creditsTex;
				
				if (GUI.Button(new Rect(0.3f * socialButtonWidth, 1.3f * socialButtonHeight, socialButtonWidth, socialButtonHeight), String.Empty, creditsStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowOptionsMenu(false);
					setShowAchievements(false);
					setShowCredits(true);
					Observer.getInstance().fireEvent("credits");
				}
		
				GUIStyle achievementsStyle = new GUIStyle();
				achievementsStyle.active.background = achievementsTexPop;
				achievementsStyle.normal.background = achievementsTex;
				
				if (GUI.Button(new Rect(1 * socialButtonWidth, 0.45f * socialButtonHeight, socialButtonWidth, socialButtonHeight), String.Empty, achievementsStyle)) {
					playButtonSound();
					setShowOptionsMenu(false);
					setShowCredits(false);
					setShowMainMenu(false);
					setShowAchievements(true);
				}
		
				GUIStyle newGameStyle = new GUIStyle();
				newGameStyle.active.background = newGameTexPop;
				newGameStyle.normal.background = newGameTex;
				
				// Five main buttons are stacked around the screen centre, buttonHeight + 10 apart.
				// New game is two slots up, continue one up, map in the centre, options one down
				// and highscore two down.
				if (GUI.Button(new Rect(screenImageLeft, screenImageTop - 2 * (buttonHeight + 10), buttonWidth, buttonHeight), String.Empty, newGameStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					// New game does not start anything directly. It opens the confirmation screen.
					setShowConfirmation(true);
				}
				
				GUIStyle continueStyle = new GUIStyle();
				// When Globals.end is set, this button shows the try-again textures. Clicking it
				// reloads the level saved in PlayerPrefs under "world" and "level".
				continueStyle.active.background = (Globals.end ? tryAgainTexPop : contGameTexPop);
				continueStyle.normal.background = (Globals.end ? tryAgainTex : contGameTex);
				
				if (GUI.Button(new Rect(screenImageLeft, screenImageTop - (buttonHeight + 10), buttonWidth, buttonHeight), String.Empty, continueStyle)) {
					playButtonSound();
					if(Globals.end) {
						Globals.setup();
						Globals.load(Globals.getLevelMarker(PlayerPrefs.GetString("world"), PlayerPrefs.GetString("level")));
						MovingContainer.getInstance().start();
					}
					Globals.pauseGame(false);
					Globals.freshStart = false;
				}
		
				GUIStyle mapStyle = new GUIStyle();
				mapStyle.active.background = mapTexPop;
				mapStyle.normal.background = mapTex;
				
				if (GUI.Button(new Rect(screenImageLeft, screenImageTop, buttonWidth, buttonHeight), String.Empty, mapStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowMap(true);
				}
						
				GUIStyle optionsStyle = new GUIStyle();
				optionsStyle.active.background = optionsTexPop;
				optionsStyle.normal.background = optionsTex;
				
				if (GUI.Button(new Rect(screenImageLeft, screenImageTop + (buttonHeight + 10), buttonWidth, buttonHeight), String.Empty, optionsStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowOptionsMenu(true);
				}
			
				GUIStyle highscoreStyle = new GUIStyle();
				highscoreStyle.active.background = highscoreTexPop;
				highscoreStyle.normal.background = highscoreTex;
				
				if (GUI.Button(new Rect(screenImageLeft, screenImageTop + 2 * (buttonHeight + 10), buttonWidth, buttonHeight), String.Empty, highscoreStyle)) {
					playButtonSound();
					setShowMainMenu(false);
					setShowHighscore(true);
					SocialStuff.getInstance().getFBScores();
				}
				
				// Both helpers draw only in debug builds, on top of the main menu.
				showLevelSelectors();
				showGodModeButton();
			}
			else if(showFBConfirmation) {
				// Dialog sizes at reference scale are 256x256 buttons and a 681x150 label. The
				// label is centred, then shifted right by 75 scaled px.
				int btnW = 256;
				int btnH = 256;
				int lblW = 681;
				int lblH = 150;
				
				btnW = (int)(btnW * Globals.screenScale.x);
				btnH = (int)(btnH * Globals.screenScale.y);
				lblW = (int)(lblW * Globals.screenScale.x);
				lblH = (int)(lblH * Globals.screenScale.y);
				
				GUI.Label(new Rect((Screen.width - lblW) / 2 + 75 * Globals.screenScale.x, screenImageTop - lblH / 2, lblW, lblH), confirmationFBTex);

				GUIStyle okStyle = new GUIStyle();
				okStyle.active.background = highscoreOkTexPop;
				okStyle.normal.background = highscoreOkTex;
		
				// Buttons sit on either side of screenImageLeft, which comes from buttonWidth
				// rather than btnW. At scale 1 on a 1280-wide screen, OK is at x = 490 - 138 = 352
				// and Cancel at x = 628.
				if (GUI.Button(new Rect(screenImageLeft - (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, okStyle)) {
					playButtonSound();
					setShowFBConfirmation(false);
					// OK switches to the highscore screen before asking SocialStuff to share.
					setShowHighscore(true);
					SocialStuff.getInstance().shareOnFB();
				}
				
				GUIStyle cancelStyle = new GUIStyle();
				cancelStyle.active.background = cancelTexPop;
				cancelStyle.normal.background = cancelTex;
				
				if (GUI.Button(new Rect(screenImageLeft + (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, cancelStyle)) {
					playButtonSound();
					setShowFBConfirmation(false);
					setShowMainMenu(true);
				}
			}
			else if(showTwitterConfirmation) {
				int btnW = 256;
				int btnH = 256;
				int lblW = 681;
				int lblH = 150;
				
				btnW = (int)(btnW * Globals.screenScale.x);
				btnH = (int)(btnH * Globals.screenScale.y);
				lblW = (int)(lblW * Globals.screenScale.x);
				lblH = (int)(lblH * Globals.screenScale.y);
				
				GUI.Label(new Rect((Screen.width - lblW) / 2 + 75 * Globals.screenScale.x, screenImageTop - lblH / 2, lblW, lblH), confirmationTwitterTex);
		
				GUIStyle okStyle = new GUIStyle();
				okStyle.active.background = highscoreOkTexPop;
				okStyle.normal.background = highscoreOkTex;
		
				if (GUI.Button(new Rect(screenImageLeft - (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, okStyle)) {
					playButtonSound();
					setShowTwitterConfirmation(false);
					setShowHighscore(true);
					SocialStuff.getInstance().shareOnTwitter();
				}
				
				GUIStyle cancelStyle = new GUIStyle();
				cancelStyle.active.background = cancelTexPop;
				cancelStyle.normal.background = cancelTex;
				
				if (GUI.Button(new Rect(screenImageLeft + (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, cancelStyle)) {
					playButtonSound();
					setShowTwitterConfirmation(false);
					setShowMainMenu(true);
				}
			}
			else if(showHighscore) {
				showBackButton(() => {
					setShowHighscore(false);
					setShowMainMenu(true);
				});
			}
			else if(showOptionsMenu) {
				
				// The options screen replaces the centred-button origin with one that centres the
				// bgTex panel.
				screenImageLeft = (int)((Screen.width - bgWidth) / 2);
				screenImageTop = (int)((Screen.height - bgHeight) / 2);
				
				GUI.DrawTexture(new Rect(screenImageLeft, screenImageTop, bgWidth, bgHeight), bgTex);
				
				// Toggles form a column 150 scaled px left of the panel's right edge, at top +
				// (0.4 + i * 0.965) * toggleHeight for i = 0 to 3. With toggleHeight 80 the rows
				// are 32, 109.2, 186.4 and 263.6 px below the panel top.
				float curToggle = 150 * Globals.screenScale.x;
				float dist = 0.965f;
				float start = 0.4f;
				
				bool musicEnabled = GUI.Toggle(new Rect(screenImageLeft + bgWidth - curToggle, screenImageTop + start * toggleHeight, labelWidth, labelHeight), Globals.musicEnabled, String.Empty);
				// GUI.Toggle returns the new state, so a difference from the stored value means a
				// click. It is saved at once as 1 or 0.
				if(musicEnabled != Globals.musicEnabled) {
					playButtonSound();
					Globals.musicEnabled = musicEnabled;
					PlayerPrefs.SetInt("music", !musicEnabled ? 0 : 1);
					PlayerPrefs.Save();
					Globals.musicOn(musicEnabled);
				}
				
				bool sfxEnabled = GUI.Toggle(new Rect(screenImageLeft + bgWidth - curToggle, screenImageTop + (start + dist) * toggleHeight, labelWidth, labelHeight), Globals.sfxEnabled, String.Empty);
				if(sfxEnabled != Globals.sfxEnabled) {
					playButtonSound();
					Globals.sfxEnabled = sfxEnabled;
					PlayerPrefs.SetInt("sfx", !sfxEnabled ? 0 : 1);
					PlayerPrefs.Save();
					Globals.sfxOn(sfxEnabled);
				}
				
				// Subtitles and vibration are only stored. Unlike music and sfx, no Globals call
				// applies them immediately.
				bool subEnabled = GUI.Toggle(new Rect(screenImageLeft + bgWidth - curToggle, screenImageTop + (start + 2 * dist) * toggleHeight, labelWidth, labelHeight), Globals.subEnabled, String.Empty);
				if(subEnabled != Globals.subEnabled) {
					playButtonSound();
					Globals.subEnabled = subEnabled;
					PlayerPrefs.SetInt("subtitles", !subEnabled ? 0 : 1);
					PlayerPrefs.Save();
				}
				
				bool vibrationEnabled = GUI.Toggle(new Rect(screenImageLeft + bgWidth - curToggle, screenImageTop + (start + 3 * dist) * toggleHeight, labelWidth, labelHeight), Globals.vibEnabled, String.Empty);
				if(vibrationEnabled != Globals.vibEnabled) {
					playButtonSound();
					Globals.vibEnabled = vibrationEnabled;
					PlayerPrefs.SetInt("vibration", !vibrationEnabled ? 0 : 1);
					PlayerPrefs.Save();				
				}
					
				showBackButton(() => {
					setShowOptionsMenu(false);
					setShowMainMenu(true);
				});
			}
			else if(showConfirmation) {
				int btnW = 256;
				int btnH = 256;
				int lblW = 681;
				int lblH = 150;
				
				btnW = (int)(btnW * Globals.screenScale.x);
				btnH = (int)(btnH * Globals.screenScale.y);
				lblW = (int)(lblW * Globals.screenScale.x);
				lblH = (int)(lblH * Globals.screenScale.y);
			
				GUI.Label(new Rect((Screen.width - lblW) / 2 + 75 * Globals.screenScale.x, screenImageTop - lblH / 2, lblW, lblH), confirmationTex);

				GUIStyle yesStyle = new GUIStyle();
				yesStyle.active.background = yesTexPop;
				yesStyle.normal.background = yesTex;
				
				if (GUI.Button(new Rect(screenImageLeft - (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, yesStyle)) {
					playButtonSound();
					
					// Confirming resets the intro flag, starts a new game and unpauses. It hides
					// the confirmation without showing another screen, so guiObject ends inactive,
					// and it disables all timers.
					Globals.introVideoPlayed = false;
					Globals.newGame();
					Globals.pauseGame(false);
					
					setShowConfirmation(false);
					
					TimerList.getInstance().disableAll();
				}
				
				GUIStyle noStyle = new GUIStyle();
				noStyle.active.background = noTexPop;
				noStyle.normal.background = noTex;
				
				if (GUI.Button(new Rect(screenImageLeft + (btnW / 2 + 10), screenImageTop, btnW, btnH), String.Empty, noStyle)) {
					playButtonSound();
					setShowConfirmation(false);
					setShowMainMenu(true);
				}
			}	
			
			else if(showAchievements) {
				showBackButton(() => {
					setShowAchievements(false);
					setShowMainMenu(true);
				});
			}
			else if(showCredits) {
				showBackButton(() => {
					setShowCredits(false);
					setShowMainMenu(true);
				});
			}
			else if(showMap) {
				GUI.DrawTexture(cwRect, chooseWorld);
				GUI.DrawTexture(mapRect, mapBG);
				
				// Both components equal (originalHeight - 90) / 791, because screenScale appears
				// in both numerator and denominator.
				Vector2 ratio = new Vector2(mapRect.width / origMapRect.width, mapRect.height / origMapRect.height);
				
				GUIStyle gsEmpty = new GUIStyle();
				
				foreach(String world in worldCoordRects.Keys) {
					// World "01" is always selectable. Other worlds are clickable only when
					// Globals.worldEnabled allows it, and otherwise are covered by their locked
					// overlay.
					if(world == "01" || Globals.worldEnabled(world)) {
						foreach(Rect area in worldCoordRects[world]) {
							// Each hotspot is placed at the mapRect origin plus its area scaled by
							// screenScale and ratio. With scale 1 and ratio 1, world 03 lands at
							// (665, 420). RepeatButton reports true on every call while held.
							if(GUI.RepeatButton(new Rect(mapRect.x + area.x * Globals.screenScale.x * ratio.x, mapRect.y + area.y * Globals.screenScale.y * ratio.y, area.width * Globals.screenScale.x * ratio.x, area.height * Globals.screenScale.y * ratio.y), String.Empty, gsEmpty)) {
								// The highlight is drawn for as long as the hotspot is held. The
								// selection itself waits until the counter passes 3, that is, on
								// the fourth reported press.
								GUI.DrawTexture(mapRect, mapSelectionTexs[world]);
								frameCounter++;
								if(frameCounter > 3) {
									frameCounter = 0;
									playButtonSound();
									// World "01" is recorded as "00". Every other world keeps its
									// own key.
									worldChosen = (world == "01") ? "00" : world;
									if(Globals.debug())
										Debug.Log(worldChosen);
									setShowMap(false);
									setShowWorldStats(true);
								}
							}
						}
					}
					else if(world != "01") {
						showLockedOverlay(world);
					}
				}

				// The frame is drawn after the overlays and highlights so it sits on top of them.
				GUI.DrawTexture(mapRect, mapFrame);

				showBackButton(() => {
					setShowMap(false);
					setShowMainMenu(true);
				});
			}
			else if(showWorldStats) {
			}
		}

		// Undoes any matrix change made during this call.
		GUI.matrix = savedMatrix;
	}

	/// <summary>
	/// Draws a map-sized overlay for a locked world. The key must be "02" to "05", or the
	/// dictionary lookup throws KeyNotFoundException.
	/// </summary>
	public virtual void showLockedOverlay(String world) {
		GUI.DrawTexture(mapRect, hiddenWorldTexs[world]);
	}

	/// <summary>
	/// Debug-only button that flips Globals.godMode on each click.
	/// </summary>
	public virtual void showGodModeButton() {
		if(Globals.debug()) {
			if(GUI.Button(new Rect(Screen.width - 100, 200, 100, 50), "GODMODE")) {
				Globals.godMode = !Globals.godMode;
				if(Globals.debug())
					Debug.Log("GODMODE: " + (!Globals.godMode ? "off" : "on"));
			}	
		}
	}

	/// <summary>
	/// Debug grid of level buttons, 12 per column, each 111 px apart horizontally. After the second
	/// column the index jumps from 2 to 6: markers 0 to 11 sit at x = 50, markers 12 to 23 at x =
	/// 161, and marker 24 starts at x = 716.
	/// </summary>
	public virtual void showLevelSelectors() {
		if(Globals.debug()) {
			int row = 0;
			int column = 0;
			
			foreach(LevelMarker marker in Globals.getAllLevelMarkers()) {
				if(GUI.Button(new Rect(50 + column * 3 * 37, 10 + row * 37, 60, 30), marker.world + ": " + marker.level)) {
					// Stores the same PlayerPrefs keys that the continue button reads when
					// Globals.end is set.
					PlayerPrefs.SetString("world", marker.world);
					PlayerPrefs.SetString("level", marker.level);
					Globals.stopAllMusic();
					Globals.setCurrentWorld(marker.world);
					Globals.load(marker);
					MovingContainer.getInstance().setLastLevelMarker(marker);
				}

				row++;
				if(row > 11) {
					column++;
					if(column == 2)
						column += 4;
					row = 0;		
				
				}
			}
		}
	}

	public virtual void Update () {

	}

	public virtual void Main () {}
}
