/*
 * Holds game-wide static state and helpers for a Unity scene, including options, per-world
 * statistics, cached scene objects, audio, pausing, the loading screen and the intro sequence.
 * Awake stores the single instance in `self` so that static methods can start coroutines. Start
 * caches scene objects, loads options from PlayerPrefs and registers Observer listeners that raise
 * per-world counters. Every frame, Update refreshes the smoothed delta time and starts a coroutine
 * for each of the three callable slots (updateFun, lightDimmer, videoFader) that is set. World
 * statistics are a dictionary of dictionaries read from a JSON string in PlayerPrefs, and world
 * "01" is folded into "00" for counters and scores.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public partial class Globals : MonoBehaviour
{
	[NonSerialized]
	public static List<GameObject> enemies = new List<GameObject>();
	
	[NonSerialized]
	public static List<float> timelist = new List<float>();
	
	[NonSerialized]
	public static List<float> sortedTimelist = new List<float>();

	[NonSerialized]
	public static Dictionary<string, int> maxEnemiesMap = new Dictionary<string,int>();
	
	public Texture2D pauseButtonTex;
	
	public Texture2D skipButtonTex;
	
	[NonSerialized]
	public static bool sfxEnabled;
	
	[NonSerialized]
	public static bool musicEnabled;

	[NonSerialized]
	public static float tiltSens;
	
	/// <summary>
	/// Reference resolution of 960x640 that Awake divides the real screen size by to get
	/// screenScale.
	/// </summary>
	[NonSerialized]
	public static float originalWidth = 960f;
	
	[NonSerialized]
	public static float originalHeight = 640f;
	
	[NonSerialized]
	public static GameObject laser;
	
	[NonSerialized]
	public static GameObject walt;
	
	[NonSerialized]
	public static GameObject platform;
	
	[NonSerialized]
	public static GameObject boeing;
	
	[NonSerialized]
	public static Camera cam;
	
	[NonSerialized]
	public static Vector3 screenCenter;
	
	[NonSerialized]
	public static Vector3 localCenter;
	
	[NonSerialized]
	public static float smoothenedDeltaTime;

	/// <summary>
	/// Maps four-character keys to two-character world ids; filled in Awake.
	/// </summary>
	[NonSerialized]
	public static Dictionary<string, string> worldLoadingMap = new Dictionary<string,string>();
	
	
	[NonSerialized]
	public static int highscore;
	
	[NonSerialized]
	public static bool paused;

	[NonSerialized]
	public static Boo.Lang.ICallable updateFun;
	
	[NonSerialized]
	public static bool end;
	
	/// <summary>
	/// While true, musicOn fades music in through updateFun. fadeInMusic sets it to false once a
	/// fade finishes, so later calls play at once.
	/// </summary>
	[NonSerialized]
	public static bool fadeMusic;
	
	[NonSerialized]
	public static int maxEnemies;

	[NonSerialized]
	public static bool showPauseButton;
	
	[NonSerialized]
	public static float enemyCounter;
	
	[NonSerialized]
	public static Achievements achievements;
	
	[NonSerialized]
	public static Multiplyers multiplyers;
	
	[NonSerialized]
	public static bool godMode;
	
	[NonSerialized]
	public static int worldCount;
	
	[NonSerialized]
	public static GUITexture loadingTex;
	
	[NonSerialized]
	public static string currentWorld;
	
	[NonSerialized]
	public static List<AudioSource> sounds;
	
	[NonSerialized]
	public static List<AudioSource> eventSounds;

	[NonSerialized]
	public static GameObject rageAura;

	[NonSerialized]
	public static GameObject healAura;
	
	[NonSerialized]
	public static GameObject spritz;
	
	[NonSerialized]
	public static GameObject waltSchaum;
	
	[NonSerialized]
	public static ColorArray[] pointsTexsPixels;
	
	[NonSerialized]
	public static Texture2D[] pointsTexBuf;
	
	[NonSerialized]
	public static ColorArray[] comboPointsTexsPixels;
	
	[NonSerialized]
	public static bool firstTime;
	
	[NonSerialized]
	public static bool videoPlayed;
	
	[NonSerialized]
	public static bool introVideoPlayed;

	[NonSerialized]
	public static int tutorialFliesToEat;
	
	[NonSerialized]
	public static GameObject guiObject;
	
	[NonSerialized]
	public static GameObject bugwelleGO;
	
	[NonSerialized]
	public static GameObject rageBarButtonLeft;
	
	[NonSerialized]
	public static GameObject rageBarButtonRight;
	
	[NonSerialized]
	public static GameObject rageFrameGO;
	
	[NonSerialized]
	public static bool gameStart;
	
	[NonSerialized]
	public static bool vibEnabled;
	
	[NonSerialized]
	public static bool subEnabled;
	
	public Vector2 pauseButtonSize;
	
	public Vector2 skipButtonSize;
	
	[NonSerialized]
	public static Dictionary<string, Dictionary<string, object>> worldStats;
	
	[NonSerialized]
	public static int enemiesEaten;
	
	[NonSerialized]
	public static int interEnemiesEaten;
	
	[NonSerialized]
	public static int foodEaten;
	
	[NonSerialized]
	public static Vector3 screenScale;
	
	[NonSerialized]
	public static float blingCounter;
	
	[NonSerialized]
	public static float maxBlingCount;
	
	public Boo.Lang.ICallable lightDimmer;
	
	public Boo.Lang.ICallable videoFader;
	
	[NonSerialized]
	public static bool showSkipButton;
	
	[NonSerialized]
	public static Globals self;

	[NonSerialized]
	public static bool freshStart;
	
	[NonSerialized]
	public static SaturationPostEffect satEffect;

	public GameObject introDragonfly;
	
	internal Boo.Lang.ICallable onMeteorCrashed()
	{
		// This is the "meteorCrashed" listener. The callable is stored in lightDimmer so that the
		// next Update runs dimLight as a coroutine.
		Boo.Lang.ICallable dimmer = new CallableFunction(dimLight);
		lightDimmer = dimmer;
		return dimmer;
	}
	
	internal IEnumerator dimLight()
	{
		// Each frame, range falls by 5000*dt and intensity by 0.5*dt, both clamped at 0. With dt
		// 0.02, range drops 100 and intensity 0.01. The loop ends only when range reaches 0. While
		// paused, getSmoothDeltaTime returns 0, so dimming holds still.
		Light light = GameObject.Find("Point light").light;
		while (light.range > 0)
		{
			light.range = Mathf.Max(light.range - 5000 * getSmoothDeltaTime(), 0);
			light.intensity = Mathf.Max(light.intensity - 4 * getSmoothDeltaTime() / 8, 0);
			yield return null;
		}
		// Once the light is out, the meteor particles are switched off.
		lightDimmer = null;
		showMeteorEffects(false);
	}
	
	internal void onEnemyEaten()
	{
		// World "01" shares its counters with "00". The global counter is raised only inside the
		// branch, so nothing changes when the world has no stats entry.
		string widx = currentWorld == "01" ? "00" : currentWorld;
		if (worldStats.ContainsKey("world" + widx))
		{
			worldStats["world" + widx]["enemiesEaten"] = enemiesEaten += 1;
		}
	}
	
	internal void onInterEnemyEaten()
	{
		// Same scheme as onEnemyEaten, for the interEnemiesEaten counter.
		string widx = currentWorld == "01" ? "00" : currentWorld;
		if (worldStats.ContainsKey("world" + widx))
		{
			worldStats["world" + widx]["interEnemiesEaten"] = interEnemiesEaten += 1;
		}
	}
	
	internal void onFoodEaten()
	{
		// Same scheme as onEnemyEaten, for the foodEaten counter.
		string widx = currentWorld == "01" ? "00" : currentWorld;
		if (worldStats.ContainsKey("world" + widx))
		{
			worldStats["world" + widx]["foodEaten"] = foodEaten += 1;
		}
	}

	public void Awake()
	{
		// `self` must be set before any static method that calls self.StartCoroutine or sets
		// self.videoFader.
		self = this;

		worldStats = new Dictionary<string,Dictionary<string, object>>();
		
		// Scale against 960x640. A 1920x1280 screen gives (2, 2, 1), and the GUI button sizes are
		// multiplied by it.
		screenScale.x = Screen.width / originalWidth;
		screenScale.y = Screen.height / originalHeight;
		screenScale.z = 1;
		blingCounter = 0;
		maxBlingCount = 3f;
		
		worldLoadingMap["0107"] = "02";
		worldLoadingMap["0210"] = "03";
		worldLoadingMap["0311"] = "04";
		worldLoadingMap["0410"] = "05";
	}
	
	public static GameObject bugwelle()
	{
		// Unity's null check is also true for a destroyed object, so the cache is looked up again
		// after the object is gone.
		if (!bugwelleGO)
		{
				bugwelleGO = GameObject.Find("bugwelle");
		}
		
		return bugwelleGO;
	}
	
	public static GameObject rageFrame()
	{
		if (!rageFrameGO)
		{
				rageFrameGO = GameObject.Find("RageBarFrame");
		}
	
		return rageFrameGO;
	}

	public void Start()
	{
		rageAura = GameObject.Find("RageAura");
		healAura = GameObject.Find("HealAura");
		spritz = GameObject.Find("Spritz");
		waltSchaum = GameObject.Find("waltSchaum");

		gameStart = true;

		// Spritz and waltSchaum must exist in the scene, because their renderers are used without
		// a null check.
		spritz.renderer.enabled = false;
		waltSchaum.renderer.enabled = false;

		tutorialFliesToEat = 9;
		// Options are loaded before the rest of the state is set, and they start or stop music and
		// sound right away.
		loadOptions();

		paused = false;
		end = false;
		fadeMusic = true;
		showPauseButton = false;
		maxEnemies = 10;
		worldCount = 5;
		achievements = Achievements.getInstance();
		multiplyers = Multiplyers.getInstance();
		Observer.getInstance().fireEvent("MultiplyerMinusMinus");
		godMode = false;
		enemyCounter = 0;
		Observer.getInstance().registerListener("meteorCrashed", this, new CallableFunction(onMeteorCrashed));
		getSatEffect();
		introDragonfly = GameObject.Find("IntroDragonfly/libelle");
		
		// On a run that is not the first, the game starts paused, and pauseGame(true) shows the
		// main menu.
		if (!firstTime)
		{
				pauseGame(true);
		}
		
		// Sizes are given at the 960x640 base. A 70-unit button becomes 140 pixels at 1920x1280.
		pauseButtonSize = new Vector2(70 * screenScale.x, 70 * screenScale.y);
		skipButtonSize = new Vector2(300 * screenScale.x, 95 * screenScale.y);
		
		// These listeners feed the per-world eaten counters in worldStats.
		Observer.getInstance().registerListener("eatenemy", this, new CallableFunction(() => { onEnemyEaten(); return null; }));
		Observer.getInstance().registerListener("eatinterenemy", this, new CallableFunction(() => { onInterEnemyEaten(); return null; }));
		Observer.getInstance().registerListener("eatfood", this, new CallableFunction(() => { onFoodEaten(); return null; }));
	}
	
	public static SaturationPostEffect getSatEffect()
	{
		if (!satEffect)
		{
			// Found once on "Main Camera" and then cached, and toggleSatEffect and showIntroVideo
			// reuse it.
			satEffect = GameObject.Find("Main Camera").transform.GetComponent(typeof(SaturationPostEffect)) as SaturationPostEffect;
		}
		
		return satEffect;
	}
	
	public static void toggleSatEffect(bool b)
	{
		getSatEffect().enabled = b;
	}
	
	public static void playBling()
	{
		// The counter grows to at most 3. The pitch is 0.5 + counter/6, so 0.667, 0.833 and then
		// 1.0 on every later call, because only Awake resets the counter.
		blingCounter = Mathf.Min(maxBlingCount, ++blingCounter);
		
		GameObject go = GameObject.Find("Enemies");
		AudioSource blingSound = null;
		// Takes the first AudioSource on "Enemies" whose clip is named "bling".
		foreach (AudioSource source in go.GetComponents(typeof(AudioSource)))
		{
			if (source.clip.name == "bling")
			{
				blingSound = source;
				break;
			}
		}
		
		if (sfxEnabled && blingSound != null)
		{
			blingSound.pitch = 0.5f + blingCounter / (2 * maxBlingCount);
			blingSound.PlayOneShot(blingSound.clip);
		}
	}
	
	public static void setCurrentWorld(string world)
	{
		currentWorld = world;
	
		// When the world is not yet a key, the fixed table of enemy caps is added, such as "03" →
		// 7.
		if (!maxEnemiesMap.ContainsKey(world))
		{
				maxEnemiesMap.Add("00", 4);
				maxEnemiesMap.Add("01", 4);
				maxEnemiesMap.Add("02", 5);
				maxEnemiesMap.Add("03", 7);
				maxEnemiesMap.Add("04", 9);
				maxEnemiesMap.Add("05", 11);
		}
		
		maxEnemies = maxEnemiesMap[world];
	}


	public static void hideObjects()
	{
		// Only renderers are turned off; the objects stay active.
		foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("hide"))
		{
			if (gameObj)
			{
				gameObj.transform.renderer.enabled = false;
			}
		}
		
		foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("levelmarker"))
		{
			if (gameObj)
			{
				gameObj.transform.renderer.enabled = false;
			}
		}
	}

	public void OnGUI()
	{
		// The button is hidden while the loading screen is active or the skip button is shown. The
		// click area is twice the drawn texture in each direction.
		if (showPauseButton && !loadingTex.gameObject.activeSelf && !showSkipButton)
		{
			GUI.DrawTexture(new Rect(5, 5, pauseButtonSize.x, pauseButtonSize.y), pauseButtonTex);

			if (GUI.Button(new Rect(5, 5, pauseButtonSize.x*2, pauseButtonSize.y*2), "", new GUIStyle()))
			{
				// The outcome depends on paused and end: running → pause, paused → resume, and
				// game over (paused and end) → back to the main menu.
				if (paused && !end)
				{
					pauseGame(false);
					showPauseButton = true;
				}
				else if (!paused && !end)
				{
					pauseGame(true);
					showPauseButton = false;
				}
				else if (paused && end)
				{
					Menu.setShowGameOver(false);
					Menu.setShowMainMenu(true);
					showPauseButton = false;
				}
			}
		}
		
		if (showSkipButton)
		{
			// Skipping fires "introFinished", the event the intro listens for.
			if (GUI.Button(new Rect(5, 5, skipButtonSize.x, skipButtonSize.y), skipButtonTex, new GUIStyle()))
			{
				if (debug())
				{
					Debug.Log("skipping intro");
				}
				Observer.getInstance().fireEvent("introFinished");
			}
		}
	}
	
	public void showStringInstanceMapDebugInfo()
	{
		// Labels are stacked 20 px apart, starting at y = 70.
		Rect debugInfoRect = new Rect(10, 70, 1000, 20);
		
		GUI.Label(debugInfoRect, "keys in SIM: " + StringInstanceMap.map.Keys.Count);
		debugInfoRect.y += debugInfoRect.height;
		GUI.Label(debugInfoRect, "values in SIM: " + StringInstanceMap.map.Values.Count);
		debugInfoRect.y += debugInfoRect.height;
		
		GUI.Label(debugInfoRect, "keys in OTA: " + StringInstanceMap.objectsToAdd.Keys.Count);
		debugInfoRect.y += debugInfoRect.height;
		GUI.Label(debugInfoRect, "values in OTA: " + StringInstanceMap.objectsToAdd.Values.Count);
		debugInfoRect.y += debugInfoRect.height;
		GUI.Label(debugInfoRect, "elements in OTR: " + StringInstanceMap.objectsToRemove.Count);
		debugInfoRect.y += debugInfoRect.height;
		GUI.Label(debugInfoRect, "elements in DL: " + DroneList.elements.Count);
		debugInfoRect.y += debugInfoRect.height;
	}

	public static void loadOptions()
	{
		// A missing "music" key means no options were ever saved, so defaults are written,
		// including tilt sensitivity 0.5.
		if (!PlayerPrefs.HasKey("music"))
		{
			musicEnabled = true;
			sfxEnabled = true;
			vibEnabled = true;
			subEnabled = true;
			tiltSens = 0.5f;
			PlayerPrefs.SetInt("music", (musicEnabled) ? 1 : 0);
			PlayerPrefs.SetInt("sfx", (sfxEnabled) ? 1 : 0);
			PlayerPrefs.SetInt("vibration", (vibEnabled) ? 1 : 0);
			PlayerPrefs.SetInt("subtitles", (subEnabled) ? 1 : 0);
			PlayerPrefs.SetFloat("tiltSens", tiltSens);
			PlayerPrefs.Save();
		}
		else
		{
			musicEnabled = (PlayerPrefs.GetInt("music") == 1);
			sfxEnabled = (PlayerPrefs.GetInt("sfx") == 1);
			vibEnabled = (PlayerPrefs.GetInt("vibration") == 1);
			subEnabled = (PlayerPrefs.GetInt("subtitles") == 1);
			tiltSens = PlayerPrefs.GetFloat("tiltSens");
		}

		// The loaded flags are applied right away to music and sound effects.
		musicOn(musicEnabled);
		sfxOn(sfxEnabled);
	}
	
	public static void musicOn(bool flag)
	{
		// Uses the world and level saved in PlayerPrefs. It returns quietly when no level marker
		// matches them.
		LevelMarker lm = getLevelMarker(PlayerPrefs.GetString("world"), PlayerPrefs.GetString("level"));
		if (RuntimeServices.EqualityOperator(lm, null))
		{
				return;
		}
		
		GameObject currGameObj = lm.gameObject;
		
		if (currGameObj == null)
		{
			if (debug())
				{
					Debug.LogError("Current levelmarker has no gameObject attached. This should never happen! " + lm.world + ":" + lm.level);
				}
				return;
		}
		
		// search previous level markers for audio
		if (currGameObj.audio == null)
		{
				// Falls back to the nearest earlier level marker, in sorted order, that has an
				// AudioSource.
				currGameObj = findPrevLevelMarkerWithAudio(lm, getAllLevelMarkers());
		}

		if (currGameObj == null || currGameObj.audio == null)
		{
			if (debug())
				{
					Debug.LogError("No Levelmarker with an attached audio source found! " + lm.world + ":" + lm.level);
				}
				return;
		}

		if (flag)
		{
			if (fadeMusic)
			{
				// The fade runs through updateFun, so it starts on the next Update and not inside
				// this call.
				updateFun = new CallableFunction(() => fadeInMusic(currGameObj));
			}
			else
			{
				currGameObj.audio.Play();
			}
		}
		else
		{
				currGameObj.audio.Stop();
		}
	}
	
	private static IEnumerator fadeInMusic(GameObject musicObject)
	{
		// Clearing updateFun on the first step stops Update from starting another copy in later
		// frames.
		updateFun = null;
		// The target is the source's current volume, or 0.5 when that volume is 0. At +0.03 per
		// frame, a 0.5 target takes 17 frames and ends at 0.51.
		float volume = ((musicObject.audio.volume != 0) ? musicObject.audio.volume : 0.5f);
		musicObject.audio.volume = 0;
		musicObject.audio.Play();
		float volumeDelta = 0.03f;
		while (musicObject.audio.volume < volume)
		{
			musicObject.audio.volume += volumeDelta;
			yield return null;
		}
		fadeMusic = false;
	}
	
	public static void toggleEnemySounds(bool b)
	{
		// Acts on Drones whose GameObject is still alive. The original "Adams" object is skipped,
		// but its clones are not. The sound plays from the first child, so each such Drone needs
		// at least one child.
		foreach (Collidable collidable in StringInstanceMap.invertedMap.Keys)
		{
			if (collidable is Drone)
			{
				Drone d = collidable as Drone;
				if (d.gameObject)
				{
					if (!(d.gameObject.name.Contains("Adams") && !d.gameObject.name.Contains("Clone")))
					{
						// enemy is not Adams
						if (b)
						{
							if (d.gameObject.transform.GetChild(0).gameObject.audio)
							{
								d.gameObject.transform.GetChild(0).gameObject.audio.Play();
							}
						}
						else
						{
							if (d.gameObject.transform.GetChild(0).gameObject.audio)
							{
								d.gameObject.transform.GetChild(0).gameObject.audio.Stop();
							}
						}
					}
				}
			}
		}
	}
	
	public static void registerSound(AudioSource a)
	{
		// The list is created the first time a sound is registered.
		if (RuntimeServices.EqualityOperator(sounds, null))
		{
			sounds = new List<AudioSource>();
		}
		sounds.Add(a);
	}
	
	
	public static void registerEventSound(AudioSource a)
	{
		if (RuntimeServices.EqualityOperator(eventSounds, null))
		{
			eventSounds = new List<AudioSource>();
		}
		eventSounds.Add(a);
	}
	
	public static void deregisterSound(AudioSource a)
	{
		// Relies on registerSound having created the list.
		sounds.Remove(a);
	}

	public static void sfxOn(bool flag)
	{
		// Any exception, for example when eventSounds is still null, ends the method silently and
		// leaves the remaining sources as they were.
		try
		{

		toggleEnemySounds(flag);
		
		// Turning sound on restarts only the registered sounds; event sounds are only ever stopped
		// here.
		if (flag)
		{
			foreach (AudioSource a in sounds)
			{
				a.Play();
			}
		}
		else
		{
			foreach (AudioSource a in sounds)
			{
				a.Stop();
			}
			
			foreach (AudioSource a in eventSounds)
			{
				a.Stop();
			}
		}
		}
		catch (Exception)
		{
			
		}
	}
	
	public static IEnumerator showIntroVideo()
	{
		gameStart = false;
		freshStart = false;

		// Runs only when no intro video has played. showIntro clears videoPlayed first.
		if (!videoPlayed && !introVideoPlayed)
		{
			float origBrightness = 0;
			float desiredBrightness = -256;
			float fadeTime = 30f;
			
			toggleSatEffect(true);
			
			float startTime = Time.time;
			
			// The screen is made fully dark, and one frame is yielded so the dark frame is drawn
			// before the movie.
			getSatEffect().brightness = desiredBrightness;
			
			yield return null;

			Handheld.PlayFullScreenMovie("intro.mp4", Color.black, FullScreenMovieControlMode.CancelOnInput);
			
			videoPlayed = true;
			
			// After the movie, brightness fades from -256 to 0.
			origBrightness = -256;
			desiredBrightness = 0;
			getSatEffect().brightness = origBrightness;
			startTime = Time.time;
		
			// Each frame adds 256*dt/30, so at a steady frame rate the fade takes about 30 s,
			// which is also the time cap. While paused, dt is 0, so fadeTime/0 is infinity and the
			// step is 0. The time cap still ends the loop.
			while (!(Time.time > startTime + fadeTime)  && getSatEffect().brightness < desiredBrightness)
			{
				getSatEffect().brightness = Mathf.Min(desiredBrightness, getSatEffect().brightness - origBrightness / (fadeTime / getSmoothDeltaTime()));
				
				yield return null;
			}
			
			// Brightness is forced to exactly 0 and the effect is switched off, whichever
			// condition ended the loop.
			getSatEffect().brightness = desiredBrightness;
			toggleSatEffect(false);
			self.videoFader = null;
		}
		
		yield return null;
	}
	
	public static void showMeteorEffects(bool b)
	{
		// Changes renderers and emission together, so particles neither show nor spawn when turned
		// off.
		foreach (ParticleRenderer p in GameObject.Find("Meteor").GetComponentsInChildren(typeof(ParticleRenderer)))
		{
			p.enabled = b;
		}
		
		foreach (ParticleEmitter pe in GameObject.Find("Meteor").GetComponentsInChildren(typeof(ParticleEmitter)))
		{
			pe.emit = b;
		}
	}
	
	static public void showIntro()
	{
		// The loading screen is shown and audio is stopped while the intro state is set up, then
		// both are restored to the saved options.
		showLoadingScreen();
		firstTime = true;
		showPauseButton = false;
		showSkipButton = false;
		Tongue.getInstance().setVisibility(false);
		Tongue.getInstance().active = false;
		sfxOn(false);
		musicOn(false);
		videoPlayed = false;
		
		// The enumerator is made once and wrapped; runEnumerator drains the whole intro enumerator
		// in a single loop, started once by Update.
		IEnumerator introVideo = showIntroVideo();
		self.videoFader = new CallableFunction(() => runEnumerator(introVideo));
		
		hideLoadingScreen();
		sfxOn(sfxEnabled);
		musicOn(musicEnabled);
		showMeteorEffects(true);
		playClipByName(GameObject.Find("Meteor"), "birds");

		if (!self.introDragonfly)
		{
			self.introDragonfly = GameObject.Find("IntroDragonfly/libelle");
		}
		
		// The intro dragonfly must exist in the scene, because its renderer and animation are used
		// without a null check.
		self.introDragonfly.renderer.enabled = true;
		self.introDragonfly.animation.Play("libelle");
		playClipByName(GameObject.Find("Enemies"), "libelle_intro", true);

		GameObject secondaryCam = GameObject.Find("SecondaryCam");
		(secondaryCam.GetComponent(typeof(Camera)) as Camera).camera.enabled = true;
		(secondaryCam.GetComponent(typeof(Animation)) as Animation).animation.Play();
		(GameObject.Find("Meteor").GetComponent(typeof(Animation)) as Animation).animation.Play();
		showSkipButton = true;

		// The secondary camera is handed to the listener, which puts it back and switches it off
		// when its animation ends.
		Observer.getInstance().registerListener("camAnimationEnded", self, new CallableFunction(() => { onCamAnimationEnded(secondaryCam); return null; }));
	}
	
	private static IEnumerator runEnumerator(IEnumerator enumerator)
	{
		// Advances the wrapped enumerator one step per frame and ignores what it yields.
		while (enumerator.MoveNext())
		{
			yield return null;
		}
	}
	
	private static void onCamAnimationEnded(GameObject secondaryCam)
	{
		// Puts the secondary camera back at a fixed local position with zero rotation before
		// switching it off.
		secondaryCam.transform.localPosition = new Vector3(18.05554f, 25.15753f, 242.2086f);
		Vector3 rotation = new Vector3(0, 0, 0);
		Quaternion localRotation = secondaryCam.transform.localRotation;
		localRotation.eulerAngles = rotation;
		secondaryCam.transform.localRotation = localRotation;
		(secondaryCam.GetComponent(typeof(Animation)) as Animation).animation.Stop();
		(secondaryCam.GetComponent(typeof(Camera)) as Camera).camera.enabled = false;
		// stopClipByName acts only when sfxEnabled is set.
		stopClipByName(GameObject.Find("Meteor"), "birds");
		
		if (!self.introDragonfly)
		{
			self.introDragonfly = GameObject.Find("IntroDragonfly/libelle");
		}
		
		self.introDragonfly.renderer.enabled = false;
		self.introDragonfly.animation.Stop();
		stopClipByName(GameObject.Find("Enemies"), "libelle_intro");
		
		if (debug())
		{
			Debug.Log("cam animation ended");
		}
	}

	static public void newGame()
	{
		// The steps run in order: saved progress is reset, setCurrentWorld("00") sets maxEnemies
		// to 4, setup resets the actors, the stats go back to their defaults, and the intro plays.
		// Then the level at marker 00/00 loads as a coroutine.
		stopAllMusic();
		PlayerPrefs.SetString("world", "00");
		PlayerPrefs.SetString("level", "00");
		PlayerPrefs.SetInt("gotHit", 0);
		PlayerPrefs.SetInt("bomb", 0);
		PlayerPrefs.SetFloat("waltHitpoints", Frogo.getMe().maxHitPoints);
		PlayerPrefs.Save();
		setCurrentWorld("00");
		MovingContainer.getInstance().collidableWithLevelMarker = false;
		setup();
		loadWorldStats(true);
		showIntro();
		Observer.getInstance().fireEvent("newGame");
		load(getLevelMarker("00", "00"));
	}

	public static void showRageButtons(bool b)
	{
		// Both buttons are looked up once and cached. They must exist, because SetActive is called
		// without a null check.
		if (!rageBarButtonLeft)
		{
			rageBarButtonLeft = GameObject.Find("RageBarButtonLeft");
		}
		
		if (!rageBarButtonRight)
		{
			rageBarButtonRight = GameObject.Find("RageBarButtonRight");
		}
		
		rageBarButtonLeft.SetActive(b);
		rageBarButtonRight.SetActive(b);
	}
	
	public static void setup()
	{
		videoPlayed = false;
		// Resets the player, tongue, fire state and moving container before the enemies and bombs
		// are cleared.
		Frogo.getMe().init();

		Tongue.getInstance().active = true;
		
		end = false;
		Frogo.setMeOnFire(false);
		Tongue.setMeOnFire(false);
		MovingContainer.getInstance().init();
		
		// disable secondary camera
		var secondaryCamera = GameObject.Find("SecondaryCam");
		(secondaryCamera.GetComponent(typeof(Camera)) as Camera).camera.enabled = false;

		killAllEnemies();
		BombPanelSet.getInstance().destroyAllBombPanels();
		BombPanelSet.getInstance().destroyAllBombs();
		
		// Each periodic object whose value is an EnemySpawner or a StopHere gets reset.
		foreach (GameObject o in StringInstanceMap.periodicMap.Keys)
		{
			if (o != null && !RuntimeServices.EqualityOperator(StringInstanceMap.periodicMap[o], null) && StringInstanceMap.periodicMap[o] is EnemySpawner)
			{
				(StringInstanceMap.periodicMap[o] as EnemySpawner).reset();
			}
			
			if (o != null && !RuntimeServices.EqualityOperator(StringInstanceMap.periodicMap[o], null) && StringInstanceMap.periodicMap[o] is StopHere)
			{
				(StringInstanceMap.periodicMap[o] as StopHere).reset();
			}
		}
		
		// Every level marker is reset, in the sorted order of getAllLevelMarkers.
		foreach (LevelMarker inst in getAllLevelMarkers())
		{
			inst.reset();
		}
		
		Multiplyers.getInstance().reset();
		
		RageThing.getInstance().reset();
		Achievements.getInstance().reset();

		// reset spawn probabilities in spawner properties
		SpawnerProperties.getInstance().setEnemySpawnProbs();
		
		// Unpausing resumes every timer, and the next line then disables them all, so no timer
		// keeps running after setup.
		pauseGame(false);
		TimerList.getInstance().disableAll();
		Observer.getInstance().fireEvent("setup");
	}

	
	public static void gameOver()
	{
		// `end` is set before pauseGame, so the pause button stays visible as the way back to the
		// main menu.
		end = true;
		pauseGame(true);
		Menu.setShowGameOver(true);
	}
	
	public static void pauseGame(bool b)
	{
		Menu.setShowMainMenu(b);
		// `paused` must be set before toggleAllAnimations, which reads it to choose animation
		// speed 0 or 1.
		paused = b;
		toggleBlur(b);
		toggleAllAnimations();
		MovingContainer.getInstance().timeSinceSpawn = ((b) ? -1 : 0);
		// The button is shown while running, hidden when paused mid-game, and shown again at game
		// over.
		showPauseButton = ((b && end) || !b);
		
		if (b)
		{
			TimerList.getInstance().pauseAll();
			Observer.getInstance().fireEvent("gamePause");
		}
		else
		{
			TimerList.getInstance().resumeAll();
			Observer.getInstance().fireEvent("gameUnPause");
		}
	}
	
	public static List<LevelMarker> getAllLevelMarkers()
	{		
		// Every object tagged "levelmarker" must carry a LevelMarkerBehaviour. When an instance's
		// world is still empty, the behaviour's Start is called on it.
		List<LevelMarker> li = new List<LevelMarker>();
		
		foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("levelmarker"))
		{
			LevelMarker inst = (gameObj.transform.GetComponent(typeof(LevelMarkerBehaviour)) as LevelMarkerBehaviour).levelMarkerInstance;
			if (inst.world == string.Empty)
			{
				(gameObj.transform.GetComponent(typeof(LevelMarkerBehaviour)) as LevelMarkerBehaviour).Start();
			}
			li.Add(inst);
		}
		
		// Sorted with LevelMarker.compare; findPrevLevelMarkerWithAudio depends on this order.
		li.Sort(LevelMarker.compare);
		return li;
	}
	
	public static GameObject findPrevLevelMarkerWithAudio(LevelMarker m, List<LevelMarker> markers)
	{
		// m must be in markers; otherwise IndexOf returns -1 and GetRange throws. With [a, b, c,
		// d] and m = c, the search checks b and then a.
		List<LevelMarker> reverseList = markers.GetRange(0, markers.IndexOf(m));
		reverseList.Reverse();

		foreach (LevelMarker reverseM in reverseList)
		{
			if (reverseM.gameObject != null && reverseM.gameObject.audio != null)
			{
				return reverseM.gameObject;
			}
		}
		
		return null;
	}
	
	public static LevelMarker getLevelMarker(string world, string level)
	{
		// Rebuilds and sorts the whole marker list on each call, then returns the first
		// world/level match or null.
		foreach (LevelMarker inst in getAllLevelMarkers())
		{
			if (inst.world == world && inst.level == level)
			{
				return inst;
			}
		}
		
		return null;
	}
	
	public static void killAllEnemies()
	{
		killAllEnemies(false);
	}

	public static void killAllEnemies(bool bossesToo)
	{
		// Drone entries need a live mapped object. The original "Adams" object is left alone.
		// Bosses are only reset unless bossesToo is set, and other drones die.
		foreach (Collidable collidable in StringInstanceMap.invertedMap.Keys)
		{
			if ((collidable is Drone) && StringInstanceMap.invertedMap[collidable])
			{
				if (StringInstanceMap.invertedMap[collidable].name.Contains("Adams") && !StringInstanceMap.invertedMap[collidable].name.Contains("Clone"))
				{
					continue;
				}
				else if ((collidable is Boss))
				{
					if (bossesToo)
					{
						// boss always die
						(collidable as Boss).dieHard();
					}
					else
					{
						(collidable as Boss).reset();
					}
				}
				else
				{
					(collidable as Drone).dieHard();
				}
			}
			else if (collidable is Abwasser)
			{
				// Abwasser and FireSteam are reset only while they still have a GameObject.
				if (collidable.gameObject != null)
				{
					(collidable as Abwasser).reset();
				}
			}
			else if (collidable is FireSteam)
			{
				if (collidable.gameObject != null)
				{
					(collidable as FireSteam).reset();
				}
			}
		}
	}
	
	public static Drone getClosestEnemy()
	{
		// A closestDistance of 0 serves as "nothing picked yet". Squared distances keep the same
		// order as real distances without a square root. An empty list returns null.
		float closestDistance = 0;
		Drone closest = null;
		foreach (GameObject obj in enemies)
		{
			Drone enemy = (obj.transform.GetComponent(typeof(DroneBehaviour)) as DroneBehaviour).instance;
			
			if (closestDistance == 0)
			{
				closestDistance = (Frogo.getMe().coordinates - enemy.coordinates).sqrMagnitude;
				closest = enemy;
			}
			else
			{
				float distance = (Frogo.getMe().coordinates - enemy.coordinates).sqrMagnitude;
				if (distance < closestDistance)
				{
					closestDistance = distance;
					closest = enemy;
				}
			}
		}
		
		return closest;
	}
	
	public static void unloadOtherWorlds(string world)
	{
		// Covers worlds 0..worldCount inclusive. Names are padded to two digits, so 3 becomes
		// "Welt_03". The kept world is parsed as an int, so "03" and "3" both keep it.
		for (int i = 0; i <= worldCount; i++)
		{
			if (i != int.Parse(world))
			{
				GameObject gameObj = GameObject.Find("Welt_" + i.ToString().PadLeft(2,"0"[0]) );
				if (gameObj)
				{
					UnityEngine.Object.Destroy(gameObj);
				}
			}
		}
		// Unused assets are freed after the destroys, here and in the two unload methods below.
		Resources.UnloadUnusedAssets();
	}
	
	public static void unloadWorld(string world, string suffix)
	{
		// Finds a world object named "Welt_" + world + suffix and destroys it when found.
		GameObject gameObj = GameObject.Find("Welt_" + world + suffix);
		if (gameObj)
		{
			UnityEngine.Object.Destroy(gameObj);
		}
		Resources.UnloadUnusedAssets();
	}
	
	public static void unloadBoss(string boss)
	{
		// Finds a boss object named "endgegner_" + boss + "_ani" and destroys it when found.
		GameObject gameObj = GameObject.Find("endgegner_" + boss + "_ani");
		if (gameObj)
		{
			UnityEngine.Object.Destroy(gameObj);
		}
		Resources.UnloadUnusedAssets();
	}

	public static bool bossLoaded(string boss)
	{
		return GameObject.Find("endgegner_" + boss + "_ani") != null;
	}
		
	public static bool worldLoaded(string world)
	{
		return worldLoaded(world, string.Empty);
	}
	
	public static bool worldLoaded(string world, string suffix)
	{
		return GameObject.Find("Welt_" + world + suffix) != null;
	}
	
	public static short getMaxWorldEnabled()
	{
		// Returns the highest enabled world number. With 00, 02 and 03 enabled, the result is 3.
		// When none is enabled, the result is 0.
		short max = 0;
		string world = "00";

		foreach (string worldName in worldStats.Keys)
		{
			world = worldName.Replace("world", string.Empty);

			if (worldEnabled(world) && short.Parse(world) >= max)
			{
				max = short.Parse(world);
			}
		}
		
		return max;
	}

	public static bool worldEnabled(string world)
	{
		// The value is compared through ToString, so a parsed numeric 1 counts as enabled.
		return worldStats.ContainsKey("world" + world) && worldStats["world" + world].ContainsKey("enabled") && worldStats["world" + world]["enabled"].ToString() == "1";
	}
	
	public static void loadWorldStats()
	{
		loadWorldStats(false);
	}
	
	public static void loadWorldStats(bool reset)
	{
		// The default stats cover worlds 00 and 02–05, with no 01. Only world00 is enabled, and
		// each world starts with waltHitpoints 4.
		if (reset || !PlayerPrefs.HasKey("worldStats"))
		{
			PlayerPrefs.SetString("worldStats", "{\"world00\":{\"bestHighscore\":0,\"highscore\":0,\"waltHitpoints\":4,\"enemiesEaten\":0,\"interEnemiesEaten\":0,\"foodEaten\":0,\"enabled\":1}, \"world02\":{\"bestHighscore\":0,\"highscore\":0,\"waltHitpoints\":4,\"enemiesEaten\":0,\"interEnemiesEaten\":0,\"foodEaten\":0,\"enabled\":0}, \"world03\":{\"bestHighscore\":0,\"highscore\":0,\"waltHitpoints\":4,\"enemiesEaten\":0,\"interEnemiesEaten\":0,\"foodEaten\":0,\"enabled\":0}, \"world04\":{\"bestHighscore\":0,\"highscore\":0,\"waltHitpoints\":4,\"enemiesEaten\":0,\"interEnemiesEaten\":0,\"foodEaten\":0,\"enabled\":0}, \"world05\":{\"bestHighscore\":0,\"highscore\":0,\"waltHitpoints\":4,\"enemiesEaten\":0,\"interEnemiesEaten\":0,\"foodEaten\":0,\"enabled\":0}}");	
			PlayerPrefs.Save();
		}
		
		Dictionary<string, object> wstat = Json.Deserialize(PlayerPrefs.GetString("worldStats")) as Dictionary<string, object>;
		
		// Saved entries overwrite the matching keys; other keys already in worldStats stay.
		foreach (string w in wstat.Keys)
		{
			worldStats[w] = wstat[w] as Dictionary<string, object>;
		}
	}

	public static void load(LevelMarker inst)
	{
		// Runs on the Globals instance, so Awake must have set self first.
		self.StartCoroutine(reallyLoad(inst));
	}
	
	
	public static void load(LevelMarker inst, bool deferLoading)
	{
		self.StartCoroutine(reallyLoad(inst, deferLoading));
	}
	
	public static IEnumerator reallyLoad(LevelMarker inst)
	{
		// Same as loading with deferLoading set to false.
		return reallyLoad(inst, false);
	}
	
	// managing the loading screen
	public static void showLoadingScreen()
	{
		// The GUITexture on "Loading" is looked up once and cached.
		if (!loadingTex)
		{
			if (GameObject.Find("Loading"))
			{
				loadingTex = GameObject.Find("Loading").GetComponent(typeof(GUITexture)).guiTexture;
			}
		}
		if (loadingTex)
		{
			loadingTex.gameObject.SetActive(true);
			// Rect is a struct, so each change is made on a copy and written back. The inset
			// becomes full-screen and centred, so 960x640 gives (-480, -320, 960, 640).
			Rect inset = loadingTex.guiTexture.pixelInset;
			inset.width = Screen.width;
			loadingTex.guiTexture.pixelInset = inset;
			inset = loadingTex.guiTexture.pixelInset;
			inset.height = Screen.height;
			loadingTex.guiTexture.pixelInset = inset;
			inset = loadingTex.guiTexture.pixelInset;
			inset.x = -Screen.width / 2f;
			loadingTex.guiTexture.pixelInset = inset;
			inset = loadingTex.guiTexture.pixelInset;
			inset.y = -Screen.height / 2f;
			loadingTex.guiTexture.pixelInset = inset;
		}

		// The rage state is switched off whenever the loading screen appears.
		RageThing.getInstance().toggleState(false);
	}
	
	public static void hideLoadingScreen()
	{
		if (!loadingTex)
		{
			if (GameObject.Find("Loading"))
			{
				loadingTex = GameObject.Find("Loading").GetComponent(typeof(GUITexture)).guiTexture;
			}
		}
		
		if (loadingTex)
		{
			loadingTex.gameObject.SetActive(false);
		}
	}

	public static void stopAllMusic()
	{
		// Stops the music on every tagged level marker and on every AudioSource of the
		// "Levelmarker" object.
		foreach (GameObject gameObj in GameObject.FindGameObjectsWithTag("levelmarker"))
		{
			if (gameObj.audio != null)gameObj.audio.Stop();
		}
		
		foreach (AudioSource a in GameObject.Find("Levelmarker").GetComponents(typeof(AudioSource)))
		{
			if (a != null) a.Stop();
		}
	}
	
	public static long getHighscore()
	{
	        string world = string.Empty;
		// World "01" reads the scores of "00".
		short widx = Int16.Parse(currentWorld != "01" ? currentWorld : "00");

		highscore = 0;
		
		// The stats are loaded on demand when world00 is missing.
		if (!worldStats.ContainsKey("world00"))
		{
				loadWorldStats();
		}
		
		if (widx <= 0)
		{
			highscore = (int)Int64.Parse(worldStats["world00"]["highscore"].ToString());
		}
		else
		{
			// The total adds up: every earlier world's bestHighscore except world 01, plus this
			// world's highscore. For "03" that is best(02) + best(00) + highscore(03).
			for (short i=(short)(widx-1); i>=0; i--)
			{
				if (i != 1) // ignore world creeks, because it shares the highscore with world 00
				{
						world = "0" + i;
						highscore += (int)Int64.Parse(worldStats["world" + world]["bestHighscore"].ToString());
				}
			}
			// Also stores the total in the static highscore field.
			highscore += (int)Int64.Parse(worldStats["world" + currentWorld]["highscore"].ToString());
		}

		return highscore;
	}

	
	public static long getMaxHighscore()
	{
		string world = string.Empty;

		long max = 0;
		// Adds the bestHighscore of worlds 00, 02, 03, 04 and 05.
		for (short i=5; i>=0; i--)
		{
			if (i != 1) // ignore world creeks, because it shares the highscore with world 00
			{
				world = "0" + i;
				max += Int64.Parse(worldStats["world" + world]["bestHighscore"].ToString());
			}
		}

		return max;
	}
	
	public static void addToHighscore(int val)
	{
		// The value is scaled by the current multiplier, so multiplier 3 and val 10 add 30.
		highscore = highscore + Multiplyers.getInstance().getValue() * val;

		string widx = currentWorld != "01" ? currentWorld : "00";
		
		worldStats["world" + widx]["highscore"] = Int64.Parse(worldStats["world" + widx]["highscore"].ToString()) + Multiplyers.getInstance().getValue() * val;
		
		// Every scoring call also adds 1 to the rage meter.
		RageThing.getInstance().more(1);
		
		(GameObject.Find("Highscore").GetComponent(typeof(HighscoreBehaviour)) as HighscoreBehaviour).highscore.showHighscore(getHighscore());
	}
	
	public static void toggleAllAnimations()
	{
		// Speed is 0 while paused and 1 otherwise, for every animation state under
		// "MainContainer".
		foreach (Animation anim in GameObject.Find("MainContainer").GetComponentsInChildren(typeof(Animation)))
		{
			foreach (AnimationState animState in anim)
			{
				animState.speed = ((!paused) ? 1 : 0);
			}
		}
	}
	
	public static GameObject getChildByName(GameObject obj, string name)
	{
		// Looks only at direct children and returns the first one with that name, or null.
		foreach (Transform t in obj.transform)
		{
			if (t.gameObject.name == name)
			{
				return t.gameObject;
			}
		}
		
		return null;
	}
	
	public static GameObject getWalt()
	{
		// Cached lookups; the Unity null check looks the object up again after it is destroyed.
		if (!walt)
		{
				walt = GameObject.Find("Frogo");
		}
		
		return walt;
	}
	
	public static GameObject getPlatform()
	{
		if (!platform)
		{
				platform = GameObject.Find("Platform0");
		}
		
		return platform;
	}
	
	public static GameObject getBoeing()
	{
		if (!boeing)
		{
				boeing = GameObject.Find("Boeing");
		}
		
		return boeing;
	}
	
	public static Camera getCam()
	{
		if (!cam)
		{
			// Cached Camera.mainCamera, which is looked up again if it was destroyed.
			cam = Camera.mainCamera;
		}

		return cam;
	}
	public static Vector3 getScreenCenter()
	{
		// A zero vector stands for "not computed yet".
		if (screenCenter == Vector3.zero)
		{
				updateScreenCenter();
		}

		return screenCenter;
	}
	
	public static void updateScreenCenter()
	{
		Camera cam = getCam();
		// A ray from the middle of the camera view is cast against the Boeing collider, up to 1000
		// units. On a miss, hit keeps its default and hit.point is zero.
		Ray r = cam.ScreenPointToRay(new Vector2(cam.pixelWidth / 2f, cam.pixelHeight / 2f));
		RaycastHit hit = new RaycastHit();
		(getBoeing().collider).Raycast(r, out hit, 1000.0f);
		if (localCenter == Vector3.zero)
		{
				// The offset from the hit point to the Boeing is taken once, on the first call.
				localCenter = getBoeing().transform.position - hit.point;
		}
		// With t = 0, Lerp returns localCenter unchanged, so the first offset stays fixed.
		// screenCenter then follows the Boeing's movement.
		localCenter = Vector3.Lerp(localCenter, getBoeing().transform.position - hit.point, 0);
		screenCenter = getBoeing().transform.position - localCenter;
	}

	public static Vector3 divideVectorComponents(Vector3 a, Vector3 b)
	{
		// Zero components in b give infinity or NaN, as float division does.
		return new Vector3(a.x / b.x, a.y / b.y, a.z / b.z);
	}

	public static void playClipByName(GameObject g, string name)
	{
		playClipByName(g, name, false);
	}
	
	public static void playClipByName(GameObject g, string name, bool loopedIfActivated)
	{
		playClipByName(g, name, loopedIfActivated, true);
	}
	
	public static void playClipByName(GameObject g, string name, bool loopedIfActivated, bool respectSfxFlag)
	{
		// With respectSfxFlag set to false, the clip plays even when sound effects are off.
		if (!respectSfxFlag || sfxEnabled)
		{
			foreach (AudioSource a in g.GetComponents(typeof(AudioSource)))
			{
				if (a.clip.name == name)
				{
					// loopedIfActivated uses Play, which keeps the source's own loop setting;
					// otherwise it uses a one-shot. Each source is added to eventSounds once, so
					// sfxOn(false) can stop it.
					if (loopedIfActivated) a.Play(); else a.PlayOneShot(a.clip);
					if (eventSounds == null || !eventSounds.Contains(a)) registerEventSound(a);
				}
			}
		}
	}
	
	public static void stopClipByName(GameObject g, string name)
	{
		// Stops every source on g with that clip name, but only while sound effects are on.
		if (sfxEnabled)
		{
			foreach (AudioSource a in g.GetComponents(typeof(AudioSource)))
			{
				if (a.clip.name == name)
				{
					a.Stop();
				}
			}
		}
	}

	public static bool debug()
	{
		// Always false, so none of the debug-logging branches run.
		return false;
	}
	
	public static float getSmoothDeltaTime()
	{
		// Returns 0 while paused, so motion scaled by it stops.
		return (paused ? 0 : smoothenedDeltaTime);
	}
	
	public static void smoothenDeltaTime()
	{
			// Update calls this first each frame, so later code sees this frame's value.
			smoothenedDeltaTime = Time.smoothDeltaTime;
	}
	
	public static float normallyDistributedRandomValue(float mean, float stddev)
	{
		// The sum of three values in [0, 1] falls in [0, 3], is multiplied by stddev and shifted
		// by mean, then clamped at 0. Mean 2 and stddev 1 give 2..5, centred at 3.5.
		return Mathf.Max(0, (UnityEngine.Random.value + UnityEngine.Random.value + UnityEngine.Random.value) * stddev + mean);
	}

	public IEnumerator updateFunction(){
		// Calls the stored callable, turns its result into an enumerator and steps it once per
		// frame. Update starts it by name.
		IEnumerator b = UnityRuntimeServices.GetEnumerator(updateFun.Call(new object[] {}));
		while (b.MoveNext()){
				yield return null;
		}
	}

	public IEnumerator lightDimming(){
		// Same as updateFunction, for lightDimmer. Update clears the slot after starting it.
		IEnumerator b = UnityRuntimeServices.GetEnumerator(lightDimmer.Call(new object[] {}));
		while (b.MoveNext()){
				yield return null;
		}
	}

	public IEnumerator videoFading(){
		// Same as updateFunction, for videoFader. For the intro, its result is runEnumerator over
		// showIntroVideo.
		IEnumerator b = UnityRuntimeServices.GetEnumerator(videoFader.Call(new object[] {}));
		while (b.MoveNext()){
				yield return null;
		}
	}
	
	/// <summary>
	/// Each frame starts a coroutine for every callable that is not null. updateFun clears itself
	/// at its start (fadeInMusic); lightDimmer and videoFader are cleared once started, so each
	/// runs once for each time it is set.
	/// </summary>
	public void Update(){
		smoothenDeltaTime();
		RageThing.getInstance().update();
		if (!RuntimeServices.EqualityOperator(updateFun,null)){
				// StartCoroutine runs up to the first yield at once, so fadeInMusic has already
				// cleared updateFun before the next frame.
				StartCoroutine("updateFunction");
		}
		if (!RuntimeServices.EqualityOperator(lightDimmer,null)){
				StartCoroutine("lightDimming");
				lightDimmer = null;
		}
		if (!RuntimeServices.EqualityOperator(videoFader,null)){
				StartCoroutine("videoFading");
				videoFader = null;
		}
	}
	
	public static void setTextureStuff(GameObject obj, string tex, Vector2 offset)
	{
		if (obj != null)
		{
			// Frogo's rage aura gets the same offset, so it stays aligned with Frogo's texture.
			if (obj.name == "Frogo")
			{
				if (!rageAura)
				{
						rageAura = GameObject.Find("RageAura");
				}
				rageAura.renderer.material.SetTextureOffset(tex, offset);
			}
			// This overload sets only the first material; the overload with a scale sets every
			// material.
			obj.renderer.material.SetTextureOffset (tex, offset);
		}
	}
	
	public static void setTextureStuff(GameObject obj, string tex, Vector2 offset, Vector2 scale)
	{
		if (obj != null)
		{
			if (obj.name == "Frogo")
			{
				if (!rageAura)
				{
						rageAura = GameObject.Find("RageAura");
				}
				rageAura.renderer.material.SetTextureOffset(tex, offset);
				rageAura.renderer.material.SetTextureScale(tex, scale);
			}
			foreach (Material mat in obj.renderer.materials)
			{
				mat.SetTextureOffset (tex, offset);
				mat.SetTextureScale (tex, scale);
			}
		}
	}
	
	public static Texture2D[] getPointsTexBuf(Texture2D charSheet)
	{
		// Built once for the first sheet passed in; later calls ignore the argument. The sheet
		// holds 10 columns in 2 rows. A 500x100 sheet gives 50x50 glyphs and buffer widths of 100,
		// 100, 150, 200, 250 and 300.
		if (RuntimeServices.Equals(Globals.pointsTexBuf, null))
		{
			Globals.pointsTexBuf = new Texture2D[6];
			float charSpriteWidth = charSheet.width / 10f;
			float charSpriteHeight = charSheet.height / 2f;

			Globals.pointsTexBuf[0] = new Texture2D((int)(2 * charSpriteWidth), (int)charSpriteHeight);
			
			for (int i = 1; i < 6; i++)
			{
				Globals.pointsTexBuf[i] = new Texture2D((int)(charSpriteWidth * (i + 1)), (int)charSpriteHeight);
			}
		}
		
		return Globals.pointsTexBuf;
	}

	public static ColorArray[] getPointsTexsPixels(Texture2D charSheet)
	{
		// Built once. It copies the 10 glyphs of the upper row (GetPixels counts y from the
		// bottom), and glyph i starts at x = i*width.
		if (RuntimeServices.Equals(Globals.pointsTexsPixels, null))
		{
			float charSpriteWidth = charSheet.width/10f;
			float charSpriteHeight = charSheet.height/2f;
			
			Globals.pointsTexsPixels = new ColorArray[10];
			
			for (int i = 0; i < 10; i++)
			{
				Globals.pointsTexsPixels[i] = new ColorArray((int)(charSpriteWidth * charSpriteHeight));
				Globals.pointsTexsPixels[i].elements = charSheet.GetPixels((int)(i*charSpriteWidth), (int)(charSpriteHeight), (int)charSpriteWidth, (int)charSpriteHeight);
			}
		}
		
		return Globals.pointsTexsPixels;
	}

	public static ColorArray[] getComboPointsTexsPixels(Texture2D charSheet)
	{
		if (RuntimeServices.Equals(Globals.comboPointsTexsPixels, null))
		{
			// Built once. This sheet is a single row of 10 glyphs at full height.
			float charSpriteWidth = charSheet.width/10f;
			float charSpriteHeight = charSheet.height/1f;
			
			Globals.comboPointsTexsPixels = new ColorArray[10];
			
			for (int i = 0; i < 10; i++)
			{
				Globals.comboPointsTexsPixels[i] = new ColorArray((int)(charSpriteWidth * charSpriteHeight));
				Globals.comboPointsTexsPixels[i].elements = charSheet.GetPixels((int)(i*charSpriteWidth), 0 , (int)charSpriteWidth, (int)charSpriteHeight);
			}
		}
		
		return Globals.comboPointsTexsPixels;
	}

	/// <summary>
	/// Wraps a Func&lt;object&gt; as a Boo callable. Call ignores its arguments and returns the
	/// function's result, which may be an enumerator or null.
	/// </summary>
	private class CallableFunction : Boo.Lang.ICallable
	{
		private Func<object> function;
		
		public CallableFunction(Func<object> function)
		{
			this.function = function;
		}
		
		public object Call(object[] args)
		{
			return function();
		}
	}
}
