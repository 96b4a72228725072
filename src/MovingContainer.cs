/*
 * Moves one shared container along x, tints the river by the container's position and spawns
 * enemies at random intervals. MovingContainerBehaviour fetches it with getInstance in Start, then
 * calls changeRiverColor and spawnEnemies every frame, while Observer events toggle moving,
 * re-enable level-marker collisions and count tutorial-fly deaths. Spawning stays off until
 * delayedStart has taken enough TutorialFlyDied events; then it clears the tutorial flies and
 * draws the first spawn time from the level's spawn settings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using Object = UnityEngine.Object;

[Serializable]
public class MovingContainer : Collidable
{
	public bool moving = true;

	[NonSerialized]
	public static MovingContainer instance;

	public LevelMarker lastLevelMarker;
	public float timeSinceSpawn;
	public float nextSpawnTime;
	public bool reset;
	public float speed = 5f;

	public float waveratio = 2f;

	/// <summary>
	/// Resolved when the object is constructed; changeRiverColor fetches it again if it is null.
	/// </summary>
	public GameObject river = RiverClass.getInstance().gameObject;

	/// <summary>
	/// Gates collides; activateLevelMarkerCollisions and the tutorial-kill handler set it back to
	/// true.
	/// </summary>
	public bool collidableWithLevelMarker = true;
	public float colorFraction;
	public float adaptedColorFraction;

	/// <summary>
	/// Parallel arrays: entry i of each holds the start, end and fade-end markers of one color
	/// zone, filled by changeRiverColor.
	/// </summary>
	public LevelMarker[] colorWorldStart;
	public LevelMarker[] colorWorldEnd;
	public LevelMarker[] colorWorldFadeEnd;
	/// <summary>
	/// Read at indices 0 to 3 by changeRiverColor, so it needs at least four colors; zone 4 uses
	/// standardColor.
	/// </summary>
	public Color32[] colorWorld;

	public Color32 standardColor = new Color32(1, 1, 1, 1);
	public Color32 newColor;

	public MovingContainer()
	{
		// The idle action yields every frame without end; activateLevelMarkerCollisions is later
		// inserted ahead of it at index 0.
		actions = new List<ActionNode>();
		actions.Add(
			new ActionNode(
				"idle",
				new CompilerGenerated.ActionCoroutine(idle))
			);
	}

	public static MovingContainer getInstance()
	{
		// init runs only once, when the shared instance is first made.
		if (instance == null)
		{
			instance = new MovingContainer();
			instance.init();
		}
		return instance;
	}

	public virtual void setGameObject(GameObject o)
	{
		gameObject = o;
	}

	public virtual void setColors(Color32[] c)
	{
		colorWorld = c;
	}

	public virtual void setStandardColor(Color32 c)
	{
		standardColor = c;
	}

	public virtual void init()
	{
        moving = true;
		isInitiator = true;
		collisionRadius = 10;
		// A negative value disables spawnEnemies until delayedStart sets it to 0.
		timeSinceSpawn = -1;
		// Inserts at index 0 so the collision reactivation is queued before idle.
		Observer.getInstance().registerListener(
			"activateLevelMarkerCollisions",
			this,
			new ActionCallable(delegate { actions.Insert(0, new ActionNode("activateLevelMarkerCollisions", new CompilerGenerated.ActionCoroutine(activateLevelMarkerCollisions))); })
			);
		Observer.getInstance().registerListener("TutorialFlySpawned", this, new ActionCallable(stop));
		Observer.getInstance().registerListener("newGame", this, new ActionCallable(stop));
		Observer.getInstance().registerListener("IntermediateEnemyDied", this, new ActionCallable(start));
		Observer.getInstance().registerListener(
			"killTutorialFlysAndDontSpawnThemNoMo",
			this,
			new ActionCallable(delegate
			{
				foreach (var o in StringInstanceMap.map.Values)
				{
					var i = o as Collidable;
					if (i is TutorialFly1)
					{
						(i as TutorialFly1).setSpawnProb(0);
						if ((i as TutorialFly1) != null) (i as TutorialFly1).dieHard();
					}
				}
				Globals.gameStart = true;
				collidableWithLevelMarker = true;
			})
			);
		// The coroutine is stepped by hand, one MoveNext per TutorialFlyDied event, not run with
		// StartCoroutine; with tutorialFliesToEat at 3, the first two events only advance its
		// counter and the third runs the rest.
		var tutorialFlyCounter = delayedStart();
		Observer.getInstance().registerListener(
			"TutorialFlyDied",
			this,
			new CompilerGenerated.BoolCallable(tutorialFlyCounter.MoveNext)
		);
		newColor = standardColor;
	}

	public virtual void stop()
	{
		moving = false;
	}

	public virtual void start()
	{
		moving = true;
	}

	public override Action collides(Collidable other)
	{
		// Only spawners, level markers and StopHere react, and only while
		// collidableWithLevelMarker is set; the other object's collides picks the action, and
		// anything else gets an empty one.
		if (collidableWithLevelMarker && other is EnemySpawner ||
		    collidableWithLevelMarker && other is LevelMarker ||
		    collidableWithLevelMarker && other is StopHere)
			return other.collides(this);
		return delegate { };
	}

	public override Vector3 transformToNaturalCoords()
	{
		// Refreshes coordinates from the world position and returns the position unchanged.
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}

	public virtual bool between(GameObject x, GameObject a, GameObject b)
	{
		// True when a.x <= x.x < b.x; the exclusive end keeps two zones that share a marker from
		// both matching.
		var i = !(x.transform.position.x < a.transform.position.x);
		if (i)
		{
			i = x.transform.position.x < b.transform.position.x;
		}
		return i;
	}

	public virtual bool before(GameObject x, GameObject a)
	{
		return !(x.transform.position.x > a.transform.position.x);
	}

	public virtual bool after(GameObject x, GameObject a)
	{
		return !(x.transform.position.x < a.transform.position.x);
	}

	public virtual float fraction(GameObject x, GameObject a, GameObject b)
	{
		// Share of the a-to-b distance covered by x along x: with a at 20, b at 40 and x at 30 it
		// is 0.5.
		return Mathf.Abs(x.transform.position.x - a.transform.position.x) /
		       Mathf.Abs(a.transform.position.x - b.transform.position.x);
	}

	public virtual void changeRiverColor()
	{
		// The zone table is built on the first call, or again whenever any of the arrays is null.
		if (colorWorldStart == null || colorWorldEnd == null ||
		    colorWorldFadeEnd == null)
		{
			colorWorldStart = new LevelMarker[5];
			colorWorldEnd = new LevelMarker[5];
			colorWorldFadeEnd = new LevelMarker[5];

			colorWorldStart[0] = Globals.getLevelMarker("02", "01");
			colorWorldEnd[0] = Globals.getLevelMarker("02", "10");
			colorWorldFadeEnd[0] = Globals.getLevelMarker("02", "02");

			colorWorldStart[1] = Globals.getLevelMarker("02", "10");
			colorWorldEnd[1] = Globals.getLevelMarker("04", "01");
			colorWorldFadeEnd[1] = Globals.getLevelMarker("03", "01");

			colorWorldStart[2] = Globals.getLevelMarker("04", "01");
			colorWorldEnd[2] = Globals.getLevelMarker("04", "08");
			colorWorldFadeEnd[2] = Globals.getLevelMarker("04", "02");

			colorWorldStart[3] = Globals.getLevelMarker("04", "08");
			colorWorldEnd[3] = Globals.getLevelMarker("05", "06");
			colorWorldFadeEnd[3] = Globals.getLevelMarker("04", "09");

			colorWorldStart[4] = Globals.getLevelMarker("05", "06");
			colorWorldEnd[4] = Globals.getLevelMarker("05", "07");
			colorWorldFadeEnd[4] = Globals.getLevelMarker("05", "07");
		}
		var colorSet = false;
		// Zone i fades from the previous zone's color (standardColor for zone 0) to colorWorld[i]
		// between its start and fade-end markers, then holds that color up to its end marker.
		for (short i = 0; i < 5; i++)
			if (between(gameObject, colorWorldStart[i].gameObject, colorWorldEnd[i].gameObject))
			{
				if (between(gameObject, colorWorldStart[i].gameObject, colorWorldFadeEnd[i].gameObject))
				{
					colorFraction = fraction(
						gameObject,
						colorWorldStart[i].gameObject,
						colorWorldFadeEnd[i].gameObject
						);
					newColor = Color32.Lerp(
						i <= 0 ? standardColor : colorWorld[i - 1],
						i >= 4 ? standardColor : colorWorld[i],
						colorFraction
						);
				}
				else
				{
					newColor = i >= 4 ? standardColor : colorWorld[i];
				}
				if (river == null) river = RiverClass.getInstance().gameObject;
				river.GetComponent<Renderer>().material.SetColor("_Color", newColor);
				colorSet = true;
				reset = false;
			}
		// reset makes the fallback to standardColor happen once after leaving every zone, not on
		// every frame.
		if (!colorSet && reset == false)
		{
			reset = true;
			if (river == null) river = RiverClass.getInstance().gameObject;
			river.GetComponent<Renderer>().material.SetColor("_Color", standardColor);
		}
	}

	public virtual void setLastLevelMarker(LevelMarker l)
	{
		lastLevelMarker = l;
	}

	public virtual void spawnEnemies()
	{
		// Spawning is off while timeSinceSpawn is negative, which init sets and delayedStart
		// clears.
		if (timeSinceSpawn >= 0)
		{
			// Spawns once the elapsed time reaches the sampled interval; if the level has no entry
			// in levelEnemyMap, nothing spawns and the timer stops advancing.
			if (nextSpawnTime - timeSinceSpawn <= 0.001f)
			{
				if (SpawnerProperties.getInstance().levelEnemyMap.ContainsKey(
					lastLevelMarker.world + lastLevelMarker.level
					))
				{
					var epm = SpawnerProperties.getInstance().levelEnemyMap[
						lastLevelMarker.world + lastLevelMarker.level
					];
					foreach (var type in epm.map.Keys)
					{
						// Every type's prototype drone is initialized with a fresh instance,
						// whether or not the roll then spawns it.
						var droneBehaviour =
							(DroneBehaviour) SpawnerProperties.getInstance().prototypes[type].transform.GetChild(0)
								.GetComponent(typeof (DroneBehaviour));
						droneBehaviour.init((Drone) Activator.CreateInstance(type));
						var drone = droneBehaviour.instance;
						var roll = UnityEngine.Random.value;
						// The map value acts as a spawn probability: with 0.3, about three rolls
						// in ten clone the drone.
						if (roll <= epm.map[type])
						{
							drone.clone(new Vector3(-1, -1, -1));
						}
					}
					// Restarts the interval with a new normally distributed spawn time from the
					// level's settings.
					timeSinceSpawn = 0;
					nextSpawnTime = Globals.normallyDistributedRandomValue(
						epm.avgEnemySpawnTime,
						epm.enemySpawnTimeSigma
						);
				}
			}
			else
			{
				timeSinceSpawn += Time.deltaTime;
			}
		}
	}

	public IEnumerator idle(ActionNode action)
	{
		while (true)
		{
			yield return null;
		}
	}

	public IEnumerator activateLevelMarkerCollisions(ActionNode action)
	{
		// Waits 30 frames, then resets spawners, StopHere objects and all level markers before
		// turning collisions back on.
		for (var frame = 0; frame < 30; frame++)
		{
			yield return null;
		}
		foreach (var g in StringInstanceMap.periodicMap.Keys)
		{
			if (g != null && !Equals(StringInstanceMap.periodicMap[g], null) &&
			    StringInstanceMap.periodicMap[g] as EnemySpawner != null)
				(StringInstanceMap.periodicMap[g] as EnemySpawner).reset();
			if (g != null && !Equals(StringInstanceMap.periodicMap[g], null) &&
			    StringInstanceMap.periodicMap[g] as StopHere != null)
				(StringInstanceMap.periodicMap[g] as StopHere).reset();
		}
		foreach (var lm in Globals.getAllLevelMarkers())
		{
			lm.reset();
		}
		collidableWithLevelMarker = true;
		yield return null;
	}

	public IEnumerator delayedStart()
	{
		var i = 0;
		while (i < Globals.tutorialFliesToEat - 1)
		{
			i++;
			yield return null;
		}
		start();
		timeSinceSpawn = 0;
		// The handler for this event sets tutorial fly spawning to zero, kills those flies and
		// sets Globals.gameStart.
		Observer.getInstance().fireEvent("killTutorialFlysAndDontSpawnThemNoMo");
		if (SpawnerProperties.getInstance().levelEnemyMap.ContainsKey(lastLevelMarker.world + lastLevelMarker.level)
		)
		{
			var epm = SpawnerProperties.getInstance().levelEnemyMap[
				lastLevelMarker.world + lastLevelMarker.level
			];
			nextSpawnTime = Globals.normallyDistributedRandomValue(epm.avgEnemySpawnTime, epm.enemySpawnTimeSigma);
		}
	}
}
