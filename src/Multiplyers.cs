/// <summary>
/// Keeps one shared set of score multiplier components and turns their counters into a single
/// multiplier value. On first access, getInstance builds the set, and init fills per-world step
/// tables, builds a "consecutiveEnemies" Multiplyer and a "beserk" Multiplyer, hooks each to
/// Observer events through listenerSetup, and restores saved counters from PlayerPrefs. Event
/// handlers change each component's gots and fire MultiplyerPlusPlus, MultiplyerPlusThree or
/// MultiplyerMinusMinus, while getValue adds up the components' value getters. Handlers and getters
/// read the owner's interval table by Globals.currentWorld, so init must have filled it before any
/// of them runs.
/// </summary>
[System.Serializable]
public class Multiplyers
{
	public System.Collections.Generic.List<Multiplyer> map;
	[System.NonSerialized]
	public static Multiplyers instance;
	/// <summary>
	/// Upper bound that getValue clamps the summed multiplier to.
	/// </summary>
	public int maxMultiplyer;
	/// <summary>
	/// Per-world divisor for the consecutive counter: every that many eats raise the multiplier by
	/// one. Keys must match Globals.currentWorld; a world not listed here makes the eat handlers
	/// and the consecutive value getter throw KeyNotFoundException.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, int> consecutiveIntervals;
	/// <summary>
	/// Per-world float values filled in init; nothing in this class reads them.
	/// </summary>
	public System.Collections.Generic.Dictionary<string, float> frenzyIntervals;
	public Multiplyers()
	{
		map = new System.Collections.Generic.List<Multiplyer>();
		maxMultiplyer = 99;
		consecutiveIntervals = new System.Collections.Generic.Dictionary<string, int>();
		frenzyIntervals = new System.Collections.Generic.Dictionary<string, float>();
	}
	/// <summary>
	/// Lazily creates the shared instance and runs init on it once; later calls return that same
	/// object.
	/// </summary>
	public static Multiplyers getInstance()
	{
		if (instance == null)
		{
			instance = new Multiplyers();
			instance.init();
		}
		return instance;
	}
	/// <summary>
	/// Must run only once per instance, because Dictionary.Add throws ArgumentException on the
	/// duplicate keys a second call would add.
	/// </summary>
	public virtual void init()
	{
		consecutiveIntervals.Add("00", 5);
		consecutiveIntervals.Add("01", 5);
		consecutiveIntervals.Add("02", 6);
		consecutiveIntervals.Add("03", 7);
		consecutiveIntervals.Add("04", 8);
		consecutiveIntervals.Add("05", 9);
		frenzyIntervals.Add("00", 4f);
		frenzyIntervals.Add("01", 4f);
		frenzyIntervals.Add("02", 3.8f);
		frenzyIntervals.Add("03", 3.6f);
		frenzyIntervals.Add("04", 3.4f);
		frenzyIntervals.Add("05", 3.2f);
		// Each factory below receives the Multiplyer being set up and returns a callable bound to
		// it through a small context object, so each handler instance acts on exactly one
		// component.
		map.Add(new Multiplyer("consecutiveEnemies", new CompilerGenerated.MultiplyerSetup((Multiplyer multiplyer) =>
			{
			// Eating either kind of enemy advances the consecutive count; a hit or the tongue
			// reaching its target clears it.
			listenerSetup(multiplyer, "eatenemy", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.EatEnemyContext context = new Multiplyers.EatEnemyContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.EatEnemyHandler(context, this).Invoke);
				}
			));
			listenerSetup(multiplyer, "eatinterenemy", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.EatInterEnemyContext context = new Multiplyers.EatInterEnemyContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.EatInterEnemyHandler(this, context).Invoke);
				}
			));
			listenerSetup(multiplyer, "hit", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.HitContext context = new Multiplyers.HitContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.HitHandler(context).Invoke);
				}
			));
			listenerSetup(multiplyer, "TongueReachedTarget", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.TongueContext context = new Multiplyers.TongueContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.TongueHandler(context).Invoke);
				}
			));
			}), new CompilerGenerated.ValueGetterFactory((Multiplyer multiplyer) =>
			{
			Multiplyers.ConsecutiveValueContext context = new Multiplyers.ConsecutiveValueContext();
			context.target = multiplyer;
			return new CompilerGenerated.IntCallable(new Multiplyers.ConsecutiveValueGetter(this, context).Invoke);
			}
		)));
		// The beserk component's value is its raw gots, which its handlers set to 3 or 0, not a
		// divided count.
		map.Add(new Multiplyer("beserk", new CompilerGenerated.MultiplyerSetup((Multiplyer multiplyer) =>
			{
			listenerSetup(multiplyer, "hit", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.BeserkHitContext context = new Multiplyers.BeserkHitContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.BeserkHitHandler(context).Invoke);
				}
			));
			listenerSetup(multiplyer, "heal", new CompilerGenerated.ListenerFactory((Multiplyer target) =>
				{
				Multiplyers.HealContext context = new Multiplyers.HealContext();
				context.target = target;
				return new ActionCallable(new Multiplyers.HealHandler(context).Invoke);
				}
			));
			}), new CompilerGenerated.ValueGetterFactory((Multiplyer multiplyer) =>
			{
			Multiplyers.BeserkValueContext context = new Multiplyers.BeserkValueContext();
			context.target = multiplyer;
			return new CompilerGenerated.IntCallable(new Multiplyers.BeserkValueGetter(context).Invoke);
			}
		)));
		Multiplyer item;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(map);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Multiplyer))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Multiplyer));
			item = (Multiplyer)current;
			// Restores counters written by save; a component with no stored key keeps its current
			// gots.
			if (UnityEngine.PlayerPrefs.HasKey(item.getPlayerPrefKey()))
			{
				item.gots = UnityEngine.PlayerPrefs.GetInt(item.getPlayerPrefKey());
				UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
			}
		}
	}
	/// <summary>
	/// Starts from a base of 1, adds each component's value and clamps the sum at maxMultiplyer.
	/// Example: in world "02" (interval 6), 14 consecutive gots give 2 and beserk gots 3 gives 3,
	/// so the total is 1 + 2 + 3 = 6.
	/// </summary>
	public virtual int getValue()
	{
		int total = 1;
		Multiplyer item;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(map);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Multiplyer))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Multiplyer));
			item = (Multiplyer)current;
			// The getter's result is converted through its string form, so it must print as an
			// integer.
			total += int.Parse(item.getValue.Call(new object[0]).ToString());
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
		}
		return UnityEngine.Mathf.Min(maxMultiplyer, total);
	}
	public virtual void save()
	{
		Multiplyer item;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(map);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Multiplyer))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Multiplyer));
			item = (Multiplyer)current;
			item.save();
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
		}
	}
	public virtual void reset()
	{
		Multiplyer item;
		System.Collections.IEnumerator enumerator = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(map);
		while (enumerator.MoveNext())
		{
			object current = enumerator.Current;
			if (!(current is Multiplyer))
				current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Multiplyer));
			item = (Multiplyer)current;
			item.reset();
			UnityScript.Lang.UnityRuntimeServices.Update(enumerator, item);
		}
		// Listeners get one MultiplyerMinusMinus after every component has been reset, not one per
		// component.
		Observer.getInstance().fireEvent("MultiplyerMinusMinus");
	}
	/// <summary>
	/// Calls the factory cb with the component to get its handler, then registers that handler
	/// under eventName with the component as the handle. Because Observer keys listeners by handle,
	/// each component keeps at most one callback per event, and the two components can both listen
	/// to "hit".
	/// </summary>
	public virtual void listenerSetup(Multiplyer multiplyer, string eventName, Boo.Lang.ICallable cb)
	{
		Observer observer = Observer.getInstance();
		object callback = cb.Call(new object[] { multiplyer });
		if (!(callback is Boo.Lang.ICallable))
			callback = Boo.Lang.Runtime.RuntimeServices.Coerce(callback, typeof(Boo.Lang.ICallable));
		observer.registerListener(eventName, multiplyer, (Boo.Lang.ICallable)callback);
	}
	public virtual void Main()
	{
	}
	/// <summary>
	/// Holds the Multiplyer that a handler or getter acts on; each context class below plays this
	/// role for its own handler.
	/// </summary>
	[System.Serializable]
	internal class EatEnemyContext
	{
		internal Multiplyer target;
		public EatEnemyContext()
		{
		}
	}
	[System.Serializable]
	internal class EatInterEnemyContext
	{
		internal Multiplyer target;
		public EatInterEnemyContext()
		{
		}
	}
	[System.Serializable]
	internal class HitContext
	{
		internal Multiplyer target;
		public HitContext()
		{
		}
	}
	[System.Serializable]
	internal class TongueContext
	{
		internal Multiplyer target;
		public TongueContext()
		{
		}
	}
	[System.Serializable]
	internal class ConsecutiveValueContext
	{
		internal Multiplyer target;
		public ConsecutiveValueContext()
		{
		}
	}
	[System.Serializable]
	internal class BeserkHitContext
	{
		internal Multiplyer target;
		public BeserkHitContext()
		{
		}
	}
	[System.Serializable]
	internal class HealContext
	{
		internal Multiplyer target;
		public HealContext()
		{
		}
	}
	[System.Serializable]
	internal class BeserkValueContext
	{
		internal Multiplyer target;
		public BeserkValueContext()
		{
		}
	}
	[System.Serializable]
	internal class EatEnemyHandler
	{
		internal Multiplyers.EatEnemyContext context;
		internal Multiplyers owner;
		public EatEnemyHandler(Multiplyers.EatEnemyContext context, Multiplyers owner)
		{
			this.context = context;
			this.owner = owner;
		}
		/// <summary>
		/// Counts one eat. With interval n, a remainder of n-2 or n-1 plays a warning bling, and a
		/// remainder of 0 plays a bling and fires MultiplyerPlusPlus. Example: with n = 5, gots 3,
		/// 4 and 5 each bling, and only gots 5 raises the multiplier.
		/// </summary>
		public void Invoke()
		{
			context.target.gots = context.target.gots + 1;
			if (context.target.gots % owner.consecutiveIntervals[Globals.currentWorld] > owner.consecutiveIntervals[Globals.currentWorld] - 3)
				Globals.playBling();
			if (context.target.gots % owner.consecutiveIntervals[Globals.currentWorld] == 0)
			{
				Globals.playBling();
				Observer.getInstance().fireEvent("MultiplyerPlusPlus");
			}
		}
	}
	[System.Serializable]
	internal class EatInterEnemyHandler
	{
		internal Multiplyers owner;
		internal Multiplyers.EatInterEnemyContext context;
		public EatInterEnemyHandler(Multiplyers owner, Multiplyers.EatInterEnemyContext context)
		{
			this.owner = owner;
			this.context = context;
		}
		/// <summary>
		/// Uses the same counting as EatEnemyHandler, for the other enemy event.
		/// </summary>
		public void Invoke()
		{
			context.target.gots = context.target.gots + 1;
			if (context.target.gots % owner.consecutiveIntervals[Globals.currentWorld] > owner.consecutiveIntervals[Globals.currentWorld] - 3)
				Globals.playBling();
			if (context.target.gots % owner.consecutiveIntervals[Globals.currentWorld] == 0)
			{
				Globals.playBling();
				Observer.getInstance().fireEvent("MultiplyerPlusPlus");
			}
		}
	}
	[System.Serializable]
	internal class HitHandler
	{
		internal Multiplyers.HitContext context;
		public HitHandler(Multiplyers.HitContext context)
		{
			this.context = context;
		}
		public void Invoke()
		{
			// Clears the count and fires MultiplyerMinusMinus even when gots was already 0.
			context.target.gots = 0;
			Observer.getInstance().fireEvent("MultiplyerMinusMinus");
		}
	}
	[System.Serializable]
	internal class TongueHandler
	{
		internal Multiplyers.TongueContext context;
		public TongueHandler(Multiplyers.TongueContext context)
		{
			this.context = context;
		}
		public void Invoke()
		{
			context.target.gots = 0;
			Observer.getInstance().fireEvent("MultiplyerMinusMinus");
		}
	}
	[System.Serializable]
	internal class ConsecutiveValueGetter
	{
		internal Multiplyers owner;
		internal Multiplyers.ConsecutiveValueContext context;
		public ConsecutiveValueGetter(Multiplyers owner, Multiplyers.ConsecutiveValueContext context)
		{
			this.owner = owner;
			this.context = context;
		}
		public int Invoke()
		{
			// Integer division already truncates, so gots 14 with interval 5 gives 2. With no
			// current world, it returns 5 without reading the table.
			return Globals.currentWorld != null ? UnityEngine.Mathf.FloorToInt(context.target.gots / owner.consecutiveIntervals[Globals.currentWorld]) : 5;
		}
	}
	[System.Serializable]
	internal class BeserkHitHandler
	{
		internal Multiplyers.BeserkHitContext context;
		public BeserkHitHandler(Multiplyers.BeserkHitContext context)
		{
			this.context = context;
		}
		public void Invoke()
		{
			// Reads health when the hit event is dispatched. At 1, the component is set to 3 and
			// MultiplyerPlusThree fires; otherwise a non-zero value is cleared and
			// MultiplyerMinusMinus fires, and a zero value fires nothing.
			if (Frogo.getMe().health() == 1)
			{
				context.target.gots = 3;
				Observer.getInstance().fireEvent("MultiplyerPlusThree");
			}
			else if (context.target.gots != 0)
			{
				context.target.gots = 0;
				Observer.getInstance().fireEvent("MultiplyerMinusMinus");
			}
		}
	}
	[System.Serializable]
	internal class HealHandler
	{
		internal Multiplyers.HealContext context;
		public HealHandler(Multiplyers.HealContext context)
		{
			this.context = context;
		}
		public void Invoke()
		{
			// Healing cancels beserk; nothing fires when the value is already 0.
			if (context.target.gots != 0)
			{
				context.target.gots = 0;
				Observer.getInstance().fireEvent("MultiplyerMinusMinus");
			}
		}
	}
	[System.Serializable]
	internal class BeserkValueGetter
	{
		internal Multiplyers.BeserkValueContext context;
		public BeserkValueGetter(Multiplyers.BeserkValueContext context)
		{
			this.context = context;
		}
		public int Invoke()
		{
			// Added as-is to the total in getValue.
			return context.target.gots;
		}
	}
}
