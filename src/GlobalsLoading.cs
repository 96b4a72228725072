using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class Globals
{
	/// <summary>
	/// Blurs the game behind the menu while paused, through the blur effect on the main camera.
	/// </summary>
	public static void toggleBlur(bool b)
	{
		BlurEffect blur = GameObject.Find("Main Camera").GetComponent(typeof(BlurEffect)) as BlurEffect;
		if (blur)
			blur.enabled = b;
	}

	/// <summary>
	/// Brings the game to the marker behind the loading screen: its world is loaded (and the other
	/// worlds unloaded), the container stands at the marker, and the saved hit points, the world's
	/// eaten counts, the score and the music are restored. With deferLoading the load waits a
	/// frame, so the caller's frame ends first.
	/// </summary>
	public static IEnumerator reallyLoad(LevelMarker inst, bool deferLoading)
	{
		showLoadingScreen();
		if (deferLoading)
			yield return null;
		// A marker that was not found (its world is not loaded) is looked up again, from the saved
		// world and level, once its world is there.
		string world = inst != null ? inst.world : PlayerPrefs.GetString("world");
		if (world != string.Empty && !worldLoaded(world))
		{
			yield return Application.LoadLevelAdditiveAsync("world" + world);
			// One frame, so the loaded objects have started.
			yield return null;
		}
		if (inst == null)
			inst = getLevelMarker(world, PlayerPrefs.GetString("level"));
		if (inst == null)
		{
			hideLoadingScreen();
			yield break;
		}
		unloadOtherWorlds(inst.world);
		setCurrentWorld(inst.world);
		MovingContainer.getInstance().setLastLevelMarker(inst);
		Transform container = GameObject.Find("MovingContainer").transform;
		container.position = new Vector3(inst.gameObject.transform.position.x, container.position.y, container.position.z);
		if (PlayerPrefs.HasKey("waltHitpoints"))
			Frogo.getMe().hitPoints = PlayerPrefs.GetFloat("waltHitpoints");
		(GameObject.Find("Highscore").GetComponent(typeof(HighscoreBehaviour)) as HighscoreBehaviour).highscore.showHighscore(getHighscore());
		// The world's eaten counts go on from its stats, loaded by getHighscore (world 01's stand under "00").
		Dictionary<string, object> stats = worldStats["world" + (inst.world == "01" ? "00" : inst.world)];
		enemiesEaten = int.Parse(stats["enemiesEaten"].ToString());
		interEnemiesEaten = int.Parse(stats["interEnemiesEaten"].ToString());
		foodEaten = int.Parse(stats["foodEaten"].ToString());
		musicOn(musicEnabled);
		// The loading screen stays for this frame.
		yield return null;
		hideLoadingScreen();
	}
}
