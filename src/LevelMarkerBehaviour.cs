/*
 * Sets up a checkpoint marker from its GameObject's name, and through the callback handed to
 * LevelMarker broadcasts an event, saves progress and cross-fades music. Start builds the
 * LevelMarker, registers it in StringInstanceMap, computes its abstract coordinates and restores
 * the game if PlayerPrefs point at this marker. save writes the current world, level and
 * hitpoints, has several singletons save their own state, and then saveWorldStats stores
 * Globals.worldStats as JSON. After that it shows the checkpoint GUI and, if music is enabled,
 * starts crossFadeMusic.
 */
using System;
using Boo.Lang.Runtime;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

[Serializable]
public class LevelMarkerBehaviour : MonoBehaviour
{
	public LevelMarker levelMarkerInstance;
	public virtual void Start(){
		// The name must have at least three '_'-separated parts: "marker_02_05" gives world "02"
		// and level "05", and fewer parts throws an IndexOutOfRangeException.
		levelMarkerInstance = new LevelMarker (gameObject
			, gameObject.name.Split('_')[1]
			, gameObject.name.Split('_')[2]
			, new CallableAdapter(delegate(System.Object self) {
			// The event name joins world and level with no separator, so the example above fires
			// "levelmarker0205".
			Observer.getInstance().fireEvent("levelmarker" + (self as LevelMarker).world + (self as LevelMarker).level);
			this.save(self as LevelMarker);
		}));
		levelMarkerInstance.theTransform = gameObject.transform;
		StringInstanceMap.addObject(gameObject, levelMarkerInstance);
		levelMarkerInstance.coordinates = levelMarkerInstance.getAbstractCoords(gameObject.transform.position);
		// A restore happens only when both saved strings match this marker and Globals.firstTime
		// is false.
		if (PlayerPrefs.GetString("world") == levelMarkerInstance.world &&
		    PlayerPrefs.GetString("level") == levelMarkerInstance.level &&
		    !Globals.firstTime) Globals.load(levelMarkerInstance);
	}
	
	public virtual IEnumerator crossFadeMusic(){
		if (gameObject.audio != null){
			GameObject lastPlaying = Globals.findPrevLevelMarkerWithAudio(levelMarkerInstance, Globals.getAllLevelMarkers());
			if (lastPlaying){
				gameObject.audio.volume = 0;
				gameObject.audio.Play();
				// Captured once, so the target stays fixed while the old track fades.
				float volume = lastPlaying.audio.volume;
				float volumeDelta = Globals.getSmoothDeltaTime()/10;
				// Ramps in steps of smooth delta time / 10 per frame until this track is as loud
				// as the previous one was at the start, fading the old one by the same amount.
				while (gameObject.audio.volume < volume){
					gameObject.audio.volume += volumeDelta;
					lastPlaying.audio.volume -= volumeDelta;
					yield return null;
				}
				lastPlaying.audio.Stop();
			}
			else {
				// With no earlier marker playing audio, the track starts at half volume with no
				// fade.
				gameObject.audio.volume = 0.5f;
				gameObject.audio.Play();
			}
		}
	}
	
	public virtual void saveWorldStats(LevelMarker instance)
	{
		// World "01" shares the "world00" stats entry.
		string worldIndex = instance.world == "01" ? "00": instance.world;
		// Both values are parsed as long from their string form, so bestHighscore only ever rises.
		if (long.Parse(Globals.worldStats["world" + worldIndex]["highscore"].ToString()) >
		    long.Parse(Globals.worldStats["world" + worldIndex]["bestHighscore"].ToString()))
			Globals.worldStats["world" + worldIndex]["bestHighscore"] = Globals.worldStats["world" + worldIndex]["highscore"];
		
		Globals.worldStats["world" + worldIndex]["waltHitpoints"] = Frogo.getMe().hitPoints;
		Globals.worldStats["world" + worldIndex]["enemiesEaten"] = Globals.enemiesEaten;
		Globals.worldStats["world" + worldIndex]["interEnemiesEaten"] = Globals.interEnemiesEaten;
		Globals.worldStats["world" + worldIndex]["foodEaten"] = Globals.foodEaten;
		Globals.worldStats["world" + worldIndex]["enabled"] = 1;
		
		string worldStats = Json.Serialize(Globals.worldStats);
		if (Globals.debug()) Debug.Log(worldStats);
		PlayerPrefs.SetString("worldStats", worldStats);
		PlayerPrefs.Save();
	}
	
	public virtual void save(LevelMarker instance){
		if (Globals.debug()) Debug.Log("saving game using PlayerPrefs " + instance.world + " " + instance.level);
		MovingContainer.getInstance().setLastLevelMarker(instance);
		RageThing.getInstance().setParams(instance);
		PlayerPrefs.SetString("world", instance.world);
		PlayerPrefs.SetString("level", instance.level);
		PlayerPrefs.SetFloat("waltHitpoints", Frogo.getMe().hitPoints);
		Multiplyers.getInstance().save();
		Achievements.getInstance().save();
		PlayerPrefs.Save();
		saveWorldStats(instance);
		CheckpointGUI.show();
		Globals.setCurrentWorld(instance.world);
		if (Globals.musicEnabled) StartCoroutine(crossFadeMusic());
	}
}
