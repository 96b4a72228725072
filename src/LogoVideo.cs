/*
 * Plays the logo movie, waits four seconds and, if no world or level is saved yet, plays the intro
 * movie before starting the splash screen.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LogoVideo : MonoBehaviour
{
	public virtual void Start(){
		Screen.sleepTimeout = SleepTimeout.NeverSleep; 
	    Handheld.PlayFullScreenMovie("logoanimation_ipad.mp4", Color.black, FullScreenMovieControlMode.Hidden);
		StartCoroutine(waitForVideoEnd());	
	}
	
	public virtual IEnumerator waitForVideoEnd(){
		float startTime = Time.time;
		while (Time.time < startTime + 4){
			yield return null;
		}
		
		// Missing either key counts as a fresh start.
		if(!PlayerPrefs.HasKey("world") || !PlayerPrefs.HasKey("level")){ 
		   Handheld.PlayFullScreenMovie("intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
		   Globals.introVideoPlayed = true;
		   yield return null;
		}
		((SplashScreen)gameObject.GetComponent(typeof(SplashScreen))).StartSplash();
		yield return null;
	}

	public virtual void Update()
	{
	}
}
