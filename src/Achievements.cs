/*
 * Defines a lazily created singleton that builds the game's 38 achievements and wires each one to
 * named game events through the Observer. Each achievement's setup code binds small listener
 * closures to it; these update its `gots` counter and call `setState(true)` when a condition is
 * met. The setup also fires milestone events that other achievements listen for. After wiring,
 * saved counters and unlock flags are restored from PlayerPrefs. `init` then loads the artwork,
 * descriptions and headlines into three lists. These lists run in the same order as `map`, so
 * index k in each belongs to the achievement with code k+1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;
using ICallable = Boo.Lang.ICallable;

[Serializable]
public class Achievements
{
	/// <summary>
	/// Achievements in code order "01" to "38"; position in this list lines up with the textures,
	/// texts and headlines lists.
	/// </summary>
	public List<Achievement> map;
	/// <summary>
	/// Marked NonSerialized so that serializing the object does not drag the singleton reference
	/// along with it.
	/// </summary>
	[NonSerialized]
	public static Achievements instance;
	/// <summary>
	/// Holds achievement_01 to achievement_38, so index 0 is the picture for code "01".
	/// </summary>
	public List<Texture2D> textures;
	public List<string> texts;
	public List<string> headlines;
	public Texture2D lockedTex;
	public string lockedHeadline;
	/// <summary>
	/// Only allocates empty lists. Achievements are created and event listeners registered in
	/// `init`, which `getInstance` calls straight after construction.
	/// </summary>
	public Achievements()
	{
		this.map = new List<Achievement>();
		this.textures = new List<Texture2D>();
		this.texts = new List<string>();
		this.headlines = new List<string>();
	}
	
	/// <summary>
	/// Creates and initializes the instance on first use. Later calls return the same object, so
	/// listeners are registered only once per run.
	/// </summary>
	public static Achievements getInstance()
	{
		if (null == Achievements.instance) 
		{
			Achievements.instance = new Achievements();
			Achievements.instance.init();
		}
		return Achievements.instance;
	}
	
	/// <summary>
	/// `loadDict` runs first so the achievements and their saved progress exist before the
	/// presentation data is filled in.
	/// </summary>
	public virtual void init()
	{
		this.loadDict();
		this.lockedHeadline = "???";
		// Image 00 stands in for any achievement not yet unlocked, together with the "???"
		// headline.
		this.lockedTex = (Texture2D)(Resources.Load("Textures/achievement_00") as Texture);
		int i = 1;
		while (i <= 38)
		{
			// PadLeft gives two-digit names: for i = 7 the path is "Textures/achievement_07", and
			// for i = 12 it is "Textures/achievement_12".
			this.textures.Add((Texture2D)(Resources.Load("Textures/achievement_" + i.ToString().PadLeft(2, '0')) as Texture));
			i++;
		}
		// The 38 descriptions are added in achievement code order, matching `map` by index.
		this.texts.Add("Tutorial complete");
		this.texts.Add("Tutorial completed flawlessly");
		this.texts.Add("10 bees without a miss");
		this.texts.Add("25 bees without a miss");
		this.texts.Add("100 bees without a miss");
		this.texts.Add("200 bees without a miss");
		this.texts.Add("World 1 complete");
		this.texts.Add("World 2 complete");
		this.texts.Add("World 3 complete");
		this.texts.Add("World 4 complete");
		this.texts.Add("World 5 complete");
		this.texts.Add("Game complete");
		this.texts.Add("2 bees eaten at once");
		this.texts.Add("Beat boss with one energy left");
		this.texts.Add("300 bees in total");
		this.texts.Add("1000 bees in total");
		this.texts.Add("2000 bees in total");
		this.texts.Add("5000 bees in total");
		this.texts.Add("Beat any world without dying");
		this.texts.Add("Beat any world without eating energy-bugs");
		this.texts.Add("20 bees knocked back");
		this.texts.Add("Eat all energy-bugs in the game");
		this.texts.Add("Die by flames");
		this.texts.Add("Die by water");
		this.texts.Add("Collect 3 bombs");
		this.texts.Add("Pull out tongue for 10s");
		this.texts.Add("Pull out tongue for 30s");
		this.texts.Add("Don´t shoot for 1 minute");
		this.texts.Add("100 longshots");
		this.texts.Add("500 longshots");
		this.texts.Add("100m of tounge");
		this.texts.Add("1000m of tounge");
		this.texts.Add("1 mile of tounge");
		this.texts.Add("100.000 points");
		this.texts.Add("250.000 points");
		this.texts.Add("Watch credits");
		this.texts.Add("Post a highscore on facebook");
		this.texts.Add("Get all achievements");
		// The 38 headlines follow the same code order as `texts` and `textures`.
		this.headlines.Add("Got it?");
		this.headlines.Add("Teacher´s pet");
		this.headlines.Add("Strike!");
		this.headlines.Add("Over-Bauered");
		this.headlines.Add("Count like a Roman");
		this.headlines.Add("Serial Killah");
		this.headlines.Add("High-Five!");
		this.headlines.Add("Drained yet?");
		this.headlines.Add("Sunburnt");
		this.headlines.Add("You scared?");
		this.headlines.Add("Hexed");
		this.headlines.Add("Good Frog!");
		this.headlines.Add("Doublekill");
		this.headlines.Add("That was close!");
		this.headlines.Add("This was Sparta!");
		this.headlines.Add("The Bee in Breakfast");
		this.headlines.Add("Exterminator");
		this.headlines.Add("Unbalanced Nutrition");
		this.headlines.Add("...but the bee ain´t one!");
		this.headlines.Add("Strict diet");
		this.headlines.Add("Puncher");
		this.headlines.Add("BUUURP!");
		this.headlines.Add("Burn baby, burn!");
		this.headlines.Add("Walt´s no swimmer");
		this.headlines.Add("Terrorist!");
		this.headlines.Add("Don´t make faces!");
		this.headlines.Add("Looking like a genius.");
		this.headlines.Add("Pacifist");
		this.headlines.Add("Sniper Elite");
		this.headlines.Add("Bee´s Eyeball At A 1000 Yards");
		this.headlines.Add("Usain that´s long?");
		this.headlines.Add("1k in Metrik");
		this.headlines.Add("The extra-mile");
		this.headlines.Add("At least you tried...");
		this.headlines.Add("I´d post that on facebook!");
		this.headlines.Add("Would you care?");
		this.headlines.Add("Cheap Marketing Trick");
		this.headlines.Add("Congrats – Now get a life!");
	}
	
	/// <summary>
	/// Creates every achievement with a setup callable. Each `listenerSetup` call inside a setup
	/// binds a listener to that achievement under one event name. Once all entries exist, the
	/// method overlays progress saved in PlayerPrefs.
	/// </summary>
	public virtual void loadDict()
	{
		this.map.Add(new Achievement("01", new AchievementSetup(a =>
		{
			// The tutorial flag is set when the tutorial ends and cleared again on every new game.
			this.listenerSetup(a, "killTutorialFlysAndDontSpawnThemNoMo", Achievements.listener(d => d.setState(true)));
			this.listenerSetup(a, "newGame", Achievements.listener(d => d.setState(false)));
		})));
		this.map.Add(new Achievement("02", new AchievementSetup(a =>
		{
			// `gots` counts tutorial flies that died without being eaten and is cleared whenever
			// the tongue reaches a target. At tutorial end, if Globals.tutorialFliesToEat were 5,
			// a count of 4 or more would unlock this achievement.
			this.listenerSetup(a, "TutorialFlyDied", Achievements.valueListener(d => d.gots++));
			this.listenerSetup(a, "TongueReachedTarget", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "killTutorialFlysAndDontSpawnThemNoMo", Achievements.listener(d =>
			{
				if (d.gots >= Globals.tutorialFliesToEat - 1)
				{
					d.setState(true);
				}
			}));
			this.listenerSetup(a, "newGame", Achievements.listener(d =>
			{
				d.gots = 0;
				d.setState(false);
			}));
		})));
		this.map.Add(new Achievement("03", new AchievementSetup(a =>
		{
			// `gots` is the current streak of eaten enemies. Being hit or the tongue reaching a
			// target starts it over.
			this.listenerSetup(a, "hit", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "TongueReachedTarget", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "eatenemy", Achievements.listener(d =>
			{
				d.gots = d.gots + 1;
				// The checks use equality, so each milestone event fires once as the streak passes
				// it. The 25-, 100- and 200-bee achievements react only to these events and keep
				// no counter of their own.
				if (d.gots == 10)
				{
					Observer.getInstance().fireEvent("10beeswomiss");
				}
				if (d.gots == 25)
				{
					Observer.getInstance().fireEvent("25beeswomiss");
				}
				if (d.gots == 100)
				{
					Observer.getInstance().fireEvent("100beeswomiss");
				}
				if (d.gots == 200)
				{
					Observer.getInstance().fireEvent("200beeswomiss");
				}
			}));
			// The streak counter's owner also claims the first milestone itself.
			this.listenerSetup(a, "10beeswomiss", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("04", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "25beeswomiss", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("05", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "100beeswomiss", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("06", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "200beeswomiss", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("07", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "levelmarker0201", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("08", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "levelmarker0301", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("09", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "levelmarker0401", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("10", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "levelmarker0500", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("11", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "gamecomplete", Achievements.listener(d =>
			{
				d.setState(true);
				// Completing the game unlocks this entry and immediately persists every
				// achievement, not just this one.
				Achievements.getInstance().save();
			}));
		})));
		this.map.Add(new Achievement("12", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "gamecomplete", Achievements.listener(d =>
			{
				d.setState(true);
				Achievements.getInstance().save();
			}));
		})));
		this.map.Add(new Achievement("13", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "2beesatonce", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("14", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "IntermediateEnemyDied", Achievements.listener(d =>
			{
				// Unlocks only if the frog's health is exactly 1 at the moment this enemy dies.
				if (Frogo.getMe().health() == 1)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("15", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "eatenemy", Achievements.listener(d =>
			{
				// A running total of eaten enemies with no reset listener. Like the streak above,
				// it fires milestone events on exact counts, which entries 16 to 18 consume.
				d.gots = d.gots + 1;
				if (d.gots == 300)
				{
					Observer.getInstance().fireEvent("300bees");
				}
				if (d.gots == 1000)
				{
					Observer.getInstance().fireEvent("1000bees");
				}
				if (d.gots == 2000)
				{
					Observer.getInstance().fireEvent("2000bees");
				}
				if (d.gots == 5000)
				{
					Observer.getInstance().fireEvent("5000bees");
				}
			}));
			this.listenerSetup(a, "300bees", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("16", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "1000bees", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("17", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "2000bees", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("18", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "5000bees", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("19", new AchievementSetup(a =>
		{
			// `gots` counts deaths since the first level marker. Each later marker checks and
			// clears it through `completeWhenZero`, so every stretch between markers is judged on
			// its own.
			this.listenerSetup(a, "died", Achievements.valueListener(d => d.gots++));
			this.listenerSetup(a, "levelmarker0101", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "levelmarker0201", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0301", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0401", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0500", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "gamecomplete", Achievements.listener(Achievements.completeWhenZero));
		})));
		this.map.Add(new Achievement("20", new AchievementSetup(a =>
		{
			// Same marker scheme as the entry above, but counting food eaten instead of deaths.
			this.listenerSetup(a, "eatfood", Achievements.valueListener(d => d.gots++));
			this.listenerSetup(a, "levelmarker0101", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "levelmarker0201", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0301", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0401", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "levelmarker0500", Achievements.listener(Achievements.completeWhenZero));
			this.listenerSetup(a, "gamecomplete", Achievements.listener(Achievements.completeWhenZero));
		})));
		this.map.Add(new Achievement("21", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "knockedBack", Achievements.listener(d =>
			{
				d.gots = d.gots + 1;
				// Equality means the unlock happens on the 20th consecutive knock-back. A tongue
				// miss resets the run.
				if (d.gots == 20)
				{
					d.setState(true);
				}
			}));
			this.listenerSetup(a, "TongueMiss", Achievements.valueListener(d => d.gots = 0));
		})));
		this.map.Add(new Achievement("22", new AchievementSetup(a =>
		{
			// `gots` is food spawned minus food eaten since the last new game. A value of 0 or
			// less at game completion means nothing that spawned went uneaten.
			this.listenerSetup(a, "foodspawned", Achievements.valueListener(d => d.gots++));
			this.listenerSetup(a, "eatfood", Achievements.valueListener(d => d.gots--));
			this.listenerSetup(a, "newGame", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "gamecomplete", Achievements.listener(d =>
			{
				if (d.gots <= 0)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("23", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "jumpIntoWater", Achievements.listener(d =>
			{
				if (Frogo.getMe().burning)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("24", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "jumpIntoWater", Achievements.listener(d =>
			{
				if (!Frogo.getMe().burning)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("25", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "bombCollected", Achievements.listener(d =>
			{
				// Counts bombs collected since the last detonation or "setup" event. Three or more
				// unlocks it.
				d.gots = d.gots + 1;
				if (d.gots >= 3)
				{
					d.setState(true);
				}
			}));
			this.listenerSetup(a, "detonateBomb", Achievements.valueListener(d => d.gots = 0));
			this.listenerSetup(a, "setup", Achievements.valueListener(d => d.gots = 0));
		})));
		this.map.Add(new Achievement("26", new AchievementSetup(a =>
		{
			// Both starting a drag and leaving pause stamp the current whole second, so time spent
			// paused is not counted toward the hold. Example: a stamp at 12.7 s stores 12 and a
			// drop at 22.1 s gives 22 − 12 = 10, which unlocks.
			this.listenerSetup(a, "tongueDrag", Achievements.valueListener(Achievements.markTime));
			this.listenerSetup(a, "gameUnPause", Achievements.valueListener(Achievements.markTime));
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				if ((int)Mathf.Floor(Time.time) - d.gots >= 10)
				{
					d.setState(true);
				}
				// Clearing to 0 after each drop means the next measurement needs a fresh stamp.
				d.gots = 0;
			}));
		})));
		this.map.Add(new Achievement("27", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "tongueDrag", Achievements.valueListener(Achievements.markTime));
			this.listenerSetup(a, "gameUnPause", Achievements.valueListener(Achievements.markTime));
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				if ((int)Mathf.Floor(Time.time) - d.gots >= 30)
				{
					d.setState(true);
				}
				d.gots = 0;
			}));
		})));
		this.map.Add(new Achievement("28", new AchievementSetup(a =>
		{
			// `gots` holds the whole second of the last unpaused drop or unpause. A gap of 60 or
			// more seconds since then unlocks. Drops that happen while paused neither check nor
			// move the stamp.
			this.listenerSetup(a, "gameUnPause", Achievements.valueListener(Achievements.markTime));
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				if (!Globals.paused)
				{
					int second = (int)Mathf.Floor(Time.time);
					if (second - d.gots >= 60)
					{
						d.setState(true);
					}
					d.gots = second;
				}
			}));
		})));
		this.map.Add(new Achievement("29", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "longshot", Achievements.listener(d =>
			{
				// Counts every longshot cumulatively. Equality unlocks at exactly 100, and no
				// reset is registered.
				d.gots = d.gots + 1;
				if (d.gots == 100)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("30", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "longshot", Achievements.listener(d =>
			{
				d.gots = d.gots + 1;
				if (d.gots == 500)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("31", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				// Adds the tongue's dragging distance on each drop and truncates the sum to an
				// int: 100 plus 12.9 gives 112. This entry and the next two each keep their own
				// separate total.
				d.gots = (int)(d.gots + Tongue.getInstance().draggingDistance);
				if (d.gots >= 40000)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("32", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				d.gots = (int)(d.gots + Tongue.getInstance().draggingDistance);
				if (d.gots >= 400000)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("33", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "tongueDropped", Achievements.listener(d =>
			{
				d.gots = (int)(d.gots + Tongue.getInstance().draggingDistance);
				if (d.gots >= 643600)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("34", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "addedToHighscore", Achievements.listener(d =>
			{
				// Checked when a score is added to the highscore list, reading Globals.highscore
				// at that moment.
				if (Globals.highscore >= 100000)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("35", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "addedToHighscore", Achievements.listener(d =>
			{
				if (Globals.highscore >= 250000)
				{
					d.setState(true);
				}
			}));
		})));
		this.map.Add(new Achievement("36", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "credits", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("37", new AchievementSetup(a =>
		{
			this.listenerSetup(a, "facebook", Achievements.listener(d => d.setState(true)));
		})));
		this.map.Add(new Achievement("38", new AchievementSetup(a =>
		{
			// Runs on any "achievement" event. It counts unlocked entries across the whole map; 37
			// means all the others are unlocked, because this entry is still locked when it
			// counts.
			this.listenerSetup(a, "achievement", Achievements.listener(d =>
			{
				int unlocked = 0;
				IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.map);
				while (enumerator.MoveNext())
				{
					Achievement achievement = (Achievement)RuntimeServices.Coerce(enumerator.Current, typeof(Achievement));
					if (achievement.state)
					{
						unlocked++;
					}
				}
				if (unlocked >= 37)
				{
					d.setState(true);
				}
			}));
		})));
		// Restores progress only for achievements that already have a saved counter key. The
		// unlock flag is read from the same key with "state" appended, where 1 means unlocked.
		// Entries without a key keep the values their constructor gave them.
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.map);
		while (enumerator.MoveNext())
		{
			Achievement a = (Achievement)RuntimeServices.Coerce(enumerator.Current, typeof(Achievement));
			if (PlayerPrefs.HasKey(a.getPlayerPrefKey()))
			{
				a.gots = PlayerPrefs.GetInt(a.getPlayerPrefKey());
				UnityRuntimeServices.Update(enumerator, a);
				a.state = PlayerPrefs.GetInt(a.getPlayerPrefKey() + "state") == 1;
				UnityRuntimeServices.Update(enumerator, a);
			}
		}
	}
	
	/// <summary>
	/// Linear search by code. It returns the first match, or null when no achievement has that
	/// code.
	/// </summary>
	public virtual Achievement getAchievement(string code)
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.map);
		while (enumerator.MoveNext())
		{
			Achievement achievement = (Achievement)RuntimeServices.Coerce(enumerator.Current, typeof(Achievement));
			if (achievement.code == code)
			{
				return achievement;
			}
		}
		return null;
	}
	
	/// <summary>
	/// Delegates persistence to each achievement's own `save`, in map order.
	/// </summary>
	public virtual void save()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.map);
		while (enumerator.MoveNext())
		{
			Achievement achievement = (Achievement)RuntimeServices.Coerce(enumerator.Current, typeof(Achievement));
			achievement.save();
			UnityRuntimeServices.Update(enumerator, achievement);
		}
	}
	
	/// <summary>
	/// Only achievements flagged as resetable are cleared; the others keep their counters and
	/// unlock state.
	/// </summary>
	public virtual void reset()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.map);
		while (enumerator.MoveNext())
		{
			Achievement achievement = (Achievement)RuntimeServices.Coerce(enumerator.Current, typeof(Achievement));
			if (achievement.resetable)
			{
				achievement.reset();
				UnityRuntimeServices.Update(enumerator, achievement);
			}
		}
	}
	
	/// <summary>
	/// Calls the factory with the achievement to get a listener closed over it. It then registers
	/// that listener with the Observer under the event name, with the achievement passed alongside.
	/// </summary>
	public virtual void listenerSetup(Achievement a, string eventName, ICallable cb)
	{
		object listener = cb.Call(new object[]
		{
			a
		});
		Observer.getInstance().registerListener(eventName, a, (ICallable)RuntimeServices.Coerce(listener, typeof(ICallable)));
	}
	
	public virtual void Main()
	{
	}
	
	/// <summary>
	/// Wraps a side-effect action into a factory that, given an achievement, yields a listener
	/// returning null.
	/// </summary>
	internal static ICallable listener(Action<Achievement> action)
	{
		return new ListenerFactory(a => new Listener(() =>
		{
			action(a);
			return null;
		}));
	}
	
	/// <summary>
	/// Like `listener`, except the listener returns the function's result. For example, `d =&gt;
	/// d.gots++` returns the counter's value from before the increment, boxed.
	/// </summary>
	internal static ICallable valueListener(Func<Achievement, object> func)
	{
		return new ListenerFactory(a => new Listener(() => func(a)));
	}
	
	/// <summary>
	/// Unlocks when nothing was counted since the last reset, then zeroes the counter either way.
	/// Example: gots = 2 leaves the achievement locked and resets gots to 0 for the next stretch.
	/// </summary>
	internal static void completeWhenZero(Achievement d)
	{
		if (d.gots == 0)
		{
			d.setState(true);
		}
		d.gots = 0;
	}
	
	/// <summary>
	/// Stores the floored game time in whole seconds and returns it as a float: Time.time 12.7
	/// stores 12 and returns 12f.
	/// </summary>
	internal static object markTime(Achievement d)
	{
		return (float)(d.gots = (int)Mathf.Floor(Time.time));
	}
	
	/// <summary>
	/// Takes args[0], or null when args is null or empty. Any value that is not already an
	/// Achievement is passed through Boo's runtime coercion before the cast.
	/// </summary>
	internal static Achievement firstAchievement(object[] args)
	{
		object obj = (args != null && args.Length > 0) ? args[0] : null;
		if (!(obj is Achievement))
		{
			obj = RuntimeServices.Coerce(obj, typeof(Achievement));
		}
		return (Achievement)obj;
	}
	
	/// <summary>
	/// Adapts an achievement's setup action to Boo's ICallable, extracting the achievement from the
	/// call arguments.
	/// </summary>
	[Serializable]
	internal class AchievementSetup : ICallable
	{
		internal Action<Achievement> body;
		public AchievementSetup(Action<Achievement> body)
		{
			this.body = body;
		}

		public virtual object Call(object[] args)
		{
			this.body(Achievements.firstAchievement(args));
			return null;
		}
	}
	
	/// <summary>
	/// Produces one listener per achievement: calling it with an achievement returns a listener
	/// bound to that achievement.
	/// </summary>
	[Serializable]
	internal class ListenerFactory : ICallable
	{
		internal Func<Achievement, ICallable> create;
		public ListenerFactory(Func<Achievement, ICallable> create)
		{
			this.create = create;
		}

		public virtual object Call(object[] args)
		{
			return this.create(Achievements.firstAchievement(args));
		}
	}
	
	/// <summary>
	/// A parameterless callback; any arguments passed to `Call` are ignored.
	/// </summary>
	[Serializable]
	internal class Listener : ICallable
	{
		internal Func<object> body;
		public Listener(Func<object> body)
		{
			this.body = body;
		}

		public virtual object Call(object[] args)
		{
			return this.body();
		}
	}
}
