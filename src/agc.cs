using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class agc : MonoBehaviour
{
	public virtual void Awake()
	{
		Globals.freshStart = true;
	}
	public Dictionary<string, bool> loaderMap;
	public string loadingLevel;
	public Boo.Lang.ICallable isStillLoading;
	public virtual void Start()
	{
		GameObject o = GameObject.Find("IntroDragonfly/libelle");
		if (o != null)
		{
			o.renderer.enabled = false;
			o.animation.Stop();
		}
		if (GameObject.Find("Meteor"))
			Globals.showMeteorEffects(false);
		// Starts as a no-op and is replaced by loaderChecker while a level is loading, so Update
		// can call it every frame without a null check.
		isStillLoading = new CallableAdapter(delegate()
		{
		});
		loaderMap = new Dictionary<string, bool>();
		loaderMap["0107"] = false;
		loaderMap["0207"] = false;
		loaderMap["0208"] = false;
		loaderMap["0209"] = false;
		loaderMap["0210"] = false;
		loaderMap["0311"] = false;
		loaderMap["0312"] = false;
		loaderMap["0406"] = false;
		loaderMap["0407"] = false;
		// Low priority keeps the additive async loads from stalling gameplay frames as the player
		// scrolls.
		Application.backgroundLoadingPriority = ThreadPriority.Low;
		// Markers 0107, 0210, 0311 and 0410 show the world-completed screen, but only after
		// freshStart has been cleared elsewhere, so a fresh boot does not pop it.
		Observer.getInstance().registerListener("levelmarker0107", this, new CallableAdapter(delegate()
		{
			if (!Globals.freshStart)
			{
				Globals.pauseGame(true);
				Menu.setShowMainMenu(false);
				Menu.setShowWorldCompleted(true);
			}
		}));
		Observer.getInstance().registerListener("levelmarker0207", this, new CallableAdapter(delegate()
		{
			// Loads the next world part only if it is absent and this marker's own load is not the
			// one in progress, so repeated triggers do not queue duplicate loads.
			if (!Globals.worldLoaded("02", "b") && loaderChecker() != "0207")
			{
				Application.LoadLevelAdditiveAsync("world02b");
				loaderMap["0207"] = true;
			}
		}));
		Observer.getInstance().registerListener("levelmarker0208", this, new CallableAdapter(delegate()
		{
			// The previous part is unloaded before the boss scene loads; markers 0208 and 0209
			// both do this, so whichever is reached first starts the load, and 0209 starts none
			// while the load of 0208 runs.
			Globals.unloadWorld("02", "a");
			if (!Globals.bossLoaded("02") && loaderChecker() != "0208")
			{
				Application.LoadLevelAdditiveAsync("endboss02");
				loaderMap["0208"] = true;
			}
		}));
		Observer.getInstance().registerListener("levelmarker0209", this, new CallableAdapter(delegate()
		{
			Globals.unloadWorld("02", "a");
			if (!Globals.bossLoaded("02") && loaderChecker() != "0209" && !loaderMap["0208"])
			{
				Application.LoadLevelAdditiveAsync("endboss02");
				loaderMap["0209"] = true;
			}
		}));
		Observer.getInstance().registerListener("levelmarker0210", this, new CallableAdapter(delegate()
		{
			if (!Globals.freshStart)
			{
				Globals.pauseGame(true);
				Menu.setShowMainMenu(false);
				Menu.setShowWorldCompleted(true);
			}
		}));
		Observer.getInstance().registerListener("levelmarker0311", this, new CallableAdapter(delegate()
		{
			if (!Globals.freshStart)
			{
				Globals.pauseGame(true);
				Menu.setShowMainMenu(false);
				Menu.setShowWorldCompleted(true);
			}
		}));
		Observer.getInstance().registerListener("levelmarker0410", this, new CallableAdapter(delegate()
		{
			if (!Globals.freshStart)
			{
				Globals.pauseGame(true);
				Menu.setShowMainMenu(false);
				Menu.setShowWorldCompleted(true);
			}
		}));
		// No saved progress means a first run: default tilt sensitivity is written and a new game
		// starts before the highscore component is started by hand.
		if (!PlayerPrefs.HasKey("world") || !PlayerPrefs.HasKey("level"))
		{
			PlayerPrefs.SetFloat("tiltSens", 0.7f);
			PlayerPrefs.Save();
			Globals.newGame();
		}
		((HighscoreBehaviour)GameObject.Find("Highscore").GetComponent(typeof(HighscoreBehaviour))).Start();
	}
	public virtual void Update()
	{
		isStillLoading.Call(new object[0]);
	}
	/// <summary>
	/// Returns the first key flagged as loading, or an empty string when none is; the order depends
	/// on dictionary enumeration, so at most one flag should be true at a time.
	/// </summary>
	public virtual string findLoadingLevel()
	{
		foreach (string level in loaderMap.Keys)
		{
			if (loaderMap[level])
				return level;
		}
		return string.Empty;
	}
	/// <summary>
	/// Returns an empty string when Unity reports no level loading, and clears every flag, as no
	/// load is in progress; otherwise it records the flagged key and arms a per-frame check that
	/// clears that flag once loading ends and then resets itself to a no-op.
	/// </summary>
	public virtual string loaderChecker()
	{
		string loadLev = String.Empty;
		if (Application.isLoadingLevel)
		{
			loadLev = findLoadingLevel();
			loadingLevel = loadLev;
			isStillLoading = new CallableAdapter(delegate()
			{
				// if application is no longer loading, set the bool back
				if (!Application.isLoadingLevel)
				{
					loaderMap[loadingLevel] = false;
					isStillLoading = new CallableAdapter(delegate()
					{
					});
				}
			});
		}
		else
		{
			foreach (string level in new List<string>(loaderMap.Keys))
				loaderMap[level] = false;
		}
		return loadLev;
	}
	public virtual void Main()
	{
	}
}
