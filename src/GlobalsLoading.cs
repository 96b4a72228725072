using System;
using System.Collections;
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
	/// worlds unloaded), the container stands at the marker, and the saved hit points, the score
	/// and the music are restored. With deferLoading the load waits a frame, so the caller's frame
	/// ends first. A marker that was not found only hides the loading screen again.
	/// </summary>
	public static IEnumerator reallyLoad(LevelMarker inst, bool deferLoading)
	{
		showLoadingScreen();
		if (deferLoading)
			yield return null;
		if (inst == null)
		{
			hideLoadingScreen();
			yield break;
		}
		if (!worldLoaded(inst.world))
			yield return Application.LoadLevelAdditiveAsync("world" + inst.world);
		unloadOtherWorlds(inst.world);
		// One frame behind the loading screen, so the loaded objects have started.
		yield return null;
		setCurrentWorld(inst.world);
		MovingContainer container = MovingContainer.getInstance();
		container.setLastLevelMarker(inst);
		Vector3 pos = container.gameObject.transform.position;
		pos.x = inst.gameObject.transform.position.x;
		container.gameObject.transform.position = pos;
		if (PlayerPrefs.HasKey("waltHitpoints"))
			Frogo.getMe().hitPoints = PlayerPrefs.GetFloat("waltHitpoints");
		(GameObject.Find("Highscore").GetComponent(typeof(HighscoreBehaviour)) as HighscoreBehaviour).highscore.showHighscore(getHighscore());
		musicOn(musicEnabled);
		hideLoadingScreen();
	}
}
