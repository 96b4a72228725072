using System;
using UnityEngine;

/// <summary>
/// The screens between plays, drawn over the paused game: game over, a world's stats chosen on the
/// map, world completed. It sits on the GUI object that the menu shows with its screens, and shows
/// the game's end once the fireworks are done.
/// </summary>
[Serializable]
public class ZwischenScreenBehaviour : MonoBehaviour
{
	[NonSerialized]
	public static bool showHighscore;

	[NonSerialized]
	public static float showGameOverStart;

	public Texture2D worldStatsTex;
	public Texture2D worldCompletedTex;
	public Texture2D playTex;
	public Texture2D playTexPop;

	public Menu menu;

	public virtual void Awake()
	{
		// Registered in Awake, as this object is hidden during play and its Start may not have run.
		Observer.getInstance().registerListener("fireworksDone", this, new CallableAdapter(delegate()
		{
			Globals.pauseGame(true);
			Menu.setShowMainMenu(false);
			Menu.setShowCredits(true);
			Observer.getInstance().fireEvent("gamecomplete");
		}));
	}

	public virtual void Start()
	{
		menu = GameObject.Find("MainContainer").GetComponent(typeof(Menu)) as Menu;
	}

	/// <summary>
	/// The world that follows the completed one, from the marker saved when it was reached.
	/// </summary>
	public static string nextWorld()
	{
		return Globals.worldLoadingMap[PlayerPrefs.GetString("world") + PlayerPrefs.GetString("level")];
	}

	public virtual void Update()
	{
		// The score digits show on the game-over and world-completed screens.
		showHighscore = Menu.showGameOver || Menu.showWorldCompleted;
		if (Menu.showWorldCompleted && short.Parse(nextWorld()) > Globals.getMaxWorldEnabled())
		{
			Globals.worldStats["world" + nextWorld()]["enabled"] = 1;
			PlayerPrefs.SetString("worldStats", Json.Serialize(Globals.worldStats));
			PlayerPrefs.Save();
		}
	}

	/// <summary>
	/// Starts play at a marker behind the loading screen, as try again does from the main menu.
	/// </summary>
	public static void play(LevelMarker marker)
	{
		Globals.setup();
		Globals.load(marker, true);
		MovingContainer.getInstance().start();
		Globals.freshStart = false;
	}

	/// <summary>
	/// Starts a world ("00" stands for worlds 00 and 01, as in the world stats) at its first level
	/// marker, with full hit points and its score and counts started again; its best score stays.
	/// </summary>
	public static void startWorld(string world)
	{
		LevelMarker first = null;
		foreach (LevelMarker marker in Globals.getAllLevelMarkers())
		{
			if (first == null && marker.world == world)
				first = marker;
		}
		PlayerPrefs.SetString("world", first.world);
		PlayerPrefs.SetString("level", first.level);
		PlayerPrefs.SetFloat("waltHitpoints", Frogo.getMe().maxHitPoints);
		PlayerPrefs.Save();
		Globals.worldStats["world" + world]["highscore"] = 0;
		Globals.enemiesEaten = Globals.interEnemiesEaten = Globals.foodEaten = 0;
		Globals.stopAllMusic();
		// The container and the screen centre stand at the marker before setup re-arms the markers,
		// so the one left behind (out of view, its place measured from the old centre) does not fire
		// again while the world loads.
		Transform container = GameObject.Find("MovingContainer").transform;
		container.position = new Vector3(first.gameObject.transform.position.x, container.position.y, container.position.z);
		Globals.updateScreenCenter();
		play(first);
	}

	/// <summary>
	/// A heading and, for a world, its stats one line each, right of the pause button and left of
	/// showButton's button.
	/// </summary>
	public virtual void showStats(Texture2D heading, string world)
	{
		Rect r = new Rect(150 * Globals.screenScale.x, 40 * Globals.screenScale.y, 500 * Globals.screenScale.x, 150 * Globals.screenScale.y);
		GUI.DrawTexture(r, heading);
		if (world != null)
		{
			r.height = 40 * Globals.screenScale.y;
			foreach (string stat in new string[] { "highscore", "bestHighscore", "enemiesEaten", "interEnemiesEaten", "foodEaten" })
			{
				r.y += r.height;
				GUI.Label(r, stat + ": " + Globals.worldStats["world" + world][stat]);
			}
		}
	}

	/// <summary>
	/// A menu-sized button at the height of the main menu's continue button, clear of the water (a
	/// tap on the water also reaches the river), right of showStats' heading and lines; true when
	/// pressed, with the button sound.
	/// </summary>
	public virtual bool showButton(Texture2D tex, Texture2D texPop)
	{
		GUIStyle btnStyle = new GUIStyle();
		btnStyle.active.background = texPop;
		btnStyle.normal.background = tex;
		if (GUI.Button(new Rect(655 * Globals.screenScale.x, Screen.height / 2 - menu.buttonHeight / 2 - (menu.buttonHeight + 10), menu.buttonWidth, menu.buttonHeight), String.Empty, btnStyle))
		{
			Menu.playButtonSound();
			return true;
		}
		return false;
	}

	public virtual void OnGUI()
	{
		if (Menu.showGameOver)
		{
			showStats(menu.gameOverTex, null);
			// Try again shows a second after the screen, so a tap meant for the game does not hit it.
			if (Time.time > showGameOverStart + 1 && showButton(menu.tryAgainTex, menu.tryAgainTexPop))
			{
				Menu.setShowGameOver(false);
				play(Globals.getLevelMarker(PlayerPrefs.GetString("world"), PlayerPrefs.GetString("level")));
			}
		}
		else if (Menu.showWorldStats)
		{
			showStats(worldStatsTex, Menu.worldChosen);
			if (showButton(playTex, playTexPop))
			{
				Menu.setShowWorldStats(false);
				startWorld(Menu.worldChosen);
			}
			menu.showBackButton(() => {
				Menu.setShowWorldStats(false);
				Menu.setShowMap(true);
			});
		}
		else if (Menu.showWorldCompleted)
		{
			// World "01" keeps its stats under "00".
			showStats(worldCompletedTex, PlayerPrefs.GetString("world") == "01" ? "00" : PlayerPrefs.GetString("world"));
			if (showButton(playTex, playTexPop))
			{
				Menu.setShowWorldCompleted(false);
				startWorld(nextWorld());
			}
		}
	}
}
