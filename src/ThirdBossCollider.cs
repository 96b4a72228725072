/*
 * Sets up the levers and oil fires of a boss fight. ThirdBossCollider builds a ThirdBossCollidable
 * for its lever, registers it in StringInstanceMap and runs its action queue as a coroutine. A hit
 * on the lever queues a routine that lights the matching ThirdBossFire, lowers and raises the
 * lever on its shared pipe animation, and then shows the shield again. ThirdBossFire switches its
 * particle emitters between stored and suppressed values, and a ThirdBossFireSteam reports contact
 * with LevelThreeBoss only while burning. ThirdBossCallable wraps delegates as Boo ICallable
 * objects.
 */
using System;
using System.Collections.Generic;
using System.Collections;

using ICallable = Boo.Lang.ICallable;

using UnityEngine;

using Object = UnityEngine.Object;


[Serializable]
public class ThirdBossCollidable : Drone
{
	/// <summary>
	/// The callable run by doHitMe; reset() copies backupFun back into it.
	/// </summary>
	public ICallable fun;
	public ICallable backupFun;
	
	public ThirdBoss boss;
	
	public bool active = true;
		
	public ThirdBossFire fire;
	
	/// <summary>
	/// The object name with "hebel_spitze" removed, and it must parse as an int. For
	/// "hebel_spitze2" this gives "2", which selects the fire "Oil_Leak2", the clips "hoch2" and
	/// "runter2", and animation layer 2.
	/// </summary>
	public string id;
	
	public GameObject pipe;
	
	/// <summary>
	/// Set only at the end of raiseAtStart; hit() ignores calls until then.
	/// </summary>
	public bool inited;
	
	public GameObject shield;
	public SpriteAnimator shieldAnimator;
	
    public ThirdBossCollidable(GameObject obj, ICallable f)
	{
		gameObject = obj;
		collisionRadius = 10f;
		innerCollisionRadius = 10f;
		
		fun = f;
		backupFun = fun;
		
		id = (gameObject.name.Replace("hebel_spitze", ""));
		
		// A scene object named "Oil_Leak" + id carrying ThirdBossFire must exist, or this line
		// throws.
		fire = (ThirdBossFire)GameObject.Find("Oil_Leak" + id).GetComponent(typeof(ThirdBossFire));
		
		// The pipe is the lever's grandparent. Its Animation holds the shared "runter" and "hoch"
		// clips.
		pipe = (gameObject.transform.parent.parent.gameObject);
		
		// Each lever gets its own copies of the clips, on its own layer, and each copy is limited
		// by a mixing transform to the lever's parent. This keeps levers that share a pipe from
		// moving each other.
		pipe.animation.AddClip(pipe.animation["runter"].clip, "runter" + id);
		pipe.animation.AddClip(pipe.animation["hoch"].clip, "hoch" + id);
		
		pipe.animation["hoch" + id].layer = int.Parse(id);
		pipe.animation["hoch" + id].speed = 0.5f;
		
		pipe.animation["runter" + id].layer = int.Parse(id);
		pipe.animation["runter" + id].AddMixingTransform(gameObject.transform.parent);
		pipe.animation["hoch" + id].AddMixingTransform(gameObject.transform.parent);
		
		// idle never finishes, so it stays as the base node. Its second callable, queueAction,
		// inserts new nodes at index 0, ahead of it.
		actions = new List<ActionNode>();
		
		actions.Add(
			new ActionNode("idle", ThirdBossCallable.fromRoutine(idle),
			ThirdBossCallable.fromNodeAction(queueAction)));
		
		// The "startHebel" event rebuilds the queue and raises the lever to its starting position.
		Observer.getInstance().registerListener("startHebel", this, ThirdBossCallable.fromAction(onStartHebel));
		
		// The shield stays hidden until a raise routine shows it.
		initShieldStuff(obj);
		toggleShield(false);
	}
	
	public override void init(GameObject g)
	{
		
	}
	
	public virtual void setParent(ThirdBoss boss)
	{
		this.boss = boss;
	}
	
	public override void die()
	{
	
	}
	
	public override void dieHard()
	{
		
	}
	
	public virtual void setFun(ICallable f)
	{
		fun = f;
		backupFun = f;
	}
	
	public virtual void setInvincibility(bool state)
	{
		invincible = state;
	}
	
	public virtual void setActive(bool state)
	{
		active = state;
	}
	
	/// <summary>
	/// Reached through fun when the collider builds this object. A hit queues one lower-and-raise
	/// cycle.
	/// </summary>
	public virtual void hit()
	{
		if(!inited) return;
		
		ActionNode next = new ActionNode("runter", ThirdBossCallable.fromRoutine(lowerAndRaise));
		
		actions[0].send(next);
	}
	
	/// <summary>
	/// hitMe and badHitMe both end here. Nothing happens while fun is null or active is false.
	/// </summary>
	public override void doHitMe()
	{
		if(fun != null && active) fun.Call(new object[0]);
	}
	
	public override void hitMe()
	{
		doHitMe();
	}
	
	public override void badHitMe()
	{
		hitMe();
	}
	
	public override Action collides(Collidable other)
	{
		return null;
	}
	
	/// <summary>
	/// As a side effect, refreshes the abstract coordinates used in collision checks, then returns
	/// the world position unchanged.
	/// </summary>
	public override Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}
	
	public virtual void reset()
	{
		fun = backupFun;
	}
	
	public override string getState()
	{
		return "this object does not support actions";
	}
	
	public virtual void initShieldStuff(GameObject g)
	{
		// Looks up the "shield" child and stores its animator settings before reading the
		// animator. If the props are still missing afterwards, AnimateMe.Awake is called by hand
		// and the animator is read again.
		if(!shield || shieldAnimator == null)
		{
			shield = g.transform.Find("shield").gameObject;
			setShieldProperties();
			shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		}
		
		if(shieldAnimator.props == null)
		{
			((AnimateMe)shield.GetComponent(typeof(AnimateMe))).Awake();
			shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		}
	}
	
	/// <summary>
	/// Describes the sprite sheet as 7 columns by 3 rows at 20 fps, starting on row 0. The raise
	/// routines later switch rowNum to 2.
	/// </summary>
	public virtual Dictionary<string, float> setShieldAnimatorProperties()
	{
		Dictionary<string, float> props = new Dictionary<string, float>();
		
		props.Add("colCount", 7);
		props.Add("rowCount", 3);
		
		props.Add("rowNum", 0);
		props.Add("fps", 20);
		
		return props;
	}
	
	public virtual void setShieldProperties()
	{
		Dictionary<string, float> props = setShieldAnimatorProperties();
		
		// Missing keys are filled in before the dictionary is stored under the shield object.
		AnimatorProperties.getInstance().fillMissingValues(props);
		
		AnimatorProperties.getInstance().map[shield] = props;
	}
	
	public virtual void toggleShield(bool b)
	{
		if(shield) shield.renderer.enabled = b;
	}
	
	internal IEnumerator idle(ActionNode action)
	{
		while(true) yield return null;
	}
	
	internal void queueAction(ActionNode next)
	{
		actions.Insert(0, next);
	}
	
	/// <summary>
	/// Replaces the whole action list, which drops any queued nodes, and then queues raiseAtStart.
	/// </summary>
	internal void onStartHebel()
	{
		ActionNode next = new ActionNode(
		"hochAmAnfang", ThirdBossCallable.fromRoutine(raiseAtStart));
		
		actions = new List<ActionNode>();
		
		actions.Add(
			new ActionNode("idle", ThirdBossCallable.fromRoutine(idle),
			ThirdBossCallable.fromNodeAction(queueAction)));
		
		actions[0].send(next);
	}
	
	internal IEnumerator raiseAtStart(ActionNode action)
	{
		// The starting raise runs at speed 7. The loop below sets the speed again after each
		// frame, so a pause (speed 0) is undone once Globals.paused clears.
		pipe.animation["hoch" + id].speed = 7f;
		pipe.animation.Play("hoch" + id);
		
		Globals.playClipByName(gameObject, "feuerhebel");
		
		while(pipe.animation.IsPlaying("hoch" + id))
		{
			yield return null;
			
			if(Globals.paused) pipe.animation["hoch" + id].speed = 0;
			else pipe.animation["hoch" + id].speed = 7f;
		}
		
		if(shield)
		{
			if(shieldAnimator == null || shieldAnimator.props == null)
			{
				initShieldStuff(gameObject);
			}
			// The shield is shown only if the props became available after reinitialising.
			if(shieldAnimator.props != null)
			{
				// Row 2 is the third row of the 3-row sheet.
				shieldAnimator.props["rowNum"] = 2;
				shieldAnimator.setStaticProps();
				
				toggleShield(true);
			}
		}
		
		// Later raises in lowerAndRaise run at 0.5. Hits count only after this point.
		pipe.animation["hoch" + id].speed = 0.5f;
		setInvincibility(false);
		inited = true;
		yield return null;
	}
	
	/// <summary>
	/// Lights the fire, hides the shield and shows the smash effect. "runter" then plays at its
	/// clip speed with no pause handling. "hoch" follows at 0.5, with the speed forced to 0 while
	/// paused, and the shield returns at the end.
	/// </summary>
	internal IEnumerator lowerAndRaise(ActionNode action)
	{
		fire.fireOn();
		
		if(shield)
		{
			if(shieldAnimator == null || shieldAnimator.props == null)
			{
				initShieldStuff(gameObject);
			}
			
			toggleShield(false);
		}
		
		Smash.getInstance().show(1f);
		Smash.getInstance().playSound("hit_zwischengegner");
		
		pipe.animation.Play("runter" + id);
		
		while(pipe.animation.IsPlaying("runter" + id)) yield return null;
		
		pipe.animation.Play("hoch" + id);
		
		Globals.playClipByName(gameObject, "feuerhebel");
		
		while(pipe.animation.IsPlaying("hoch" + id))
		{
			yield return null;
				
			if(Globals.paused) pipe.animation["hoch" + id].speed = 0;
			else pipe.animation["hoch" + id].speed = 0.5f;	
		}
		
		if(shield)
		{
			if(shieldAnimator == null || shieldAnimator.props == null)
			{
				initShieldStuff(gameObject);
			}
			
			if(shieldAnimator.props != null)
			{
				shieldAnimator.props["rowNum"] = 2;
				shieldAnimator.setStaticProps();
				
				toggleShield(true);
			}
		}
		
		yield return null;
	}
}

[Serializable]
public class ThirdBossCollider : MonoBehaviour
{	
	public ThirdBossCollidable instance;
	
	public virtual void Start()
	{	
		// The lambda reads the instance field when it is called, not when it is created, so it
		// reaches the object assigned here.
		instance = new ThirdBossCollidable(
			gameObject,
			ThirdBossCallable.fromAction(() => instance.hit()));
		
		// OnDestroy schedules this entry for removal.
		StringInstanceMap.addObject(gameObject, instance);
		
		StartCoroutine(instance.processActions());
	}
	
	public virtual void Update()
	{
		
	}
	
	public virtual void OnDestroy()
	{
		StringInstanceMap.registerObjectForRemoval(gameObject);
	}
	
	public virtual void setParent(ThirdBoss boss)
	{
		instance.setParent(boss);
	}
	
	public virtual void Main()
	{
		
	}
}

/// <summary>
/// Steam hitbox for one fire, marked as the initiator of its collisions.
/// </summary>
[Serializable]
	public class ThirdBossFireSteam : Collidable
	{
		public bool burning;
		public ICallable fun;
		public ICallable backupFun;
		
		public ICallable fireOn;
		public ICallable fireOff;
		
		public ThirdBossFireSteam(GameObject obj, ICallable fun, ICallable fireOn, ICallable fireOff)
		{
			gameObject = obj;
			collisionRadius = 10f;
			
			this.fun = fun;
			backupFun = fun;
			
			this.fireOn = fireOn;
			this.fireOff = fireOff;
			
			isInitiator = true;
		}
	
		public override Action collides(Collidable other)
		{
			// Hits only a LevelThreeBoss, only while burning, and only within the sum of both
			// radii. For example, 10 + 15 gives a hit at distance 25 or less. Every other case
			// returns an empty action, never null.
			if(other is LevelThreeBoss && burning)
			{
				float dist = (other.coordinates - coordinates).magnitude;
				
				if(dist <= collisionRadius + other.collisionRadius) return () => fun.Call(new object[0]);
			}
			
			return () => {};
		}
		
		public virtual void reset()
		{
			fun = backupFun;
		}
		
		public override Vector3 transformToNaturalCoords()
		{
			// The offset uses the sign of the previous x. For an old x of 5 it adds (-17, -8),
			// which moves the point toward x = 0.
			coordinates = getAbstractCoords(gameObject.transform.position) + new Vector2(Mathf.Sign(-coordinates.x) * 17, -8);
			
			return gameObject.transform.position;
		}
	}

[Serializable]
public class ThirdBossFire : MonoBehaviour
	{
		public bool burning;
		
		/// <summary>
		/// The original maxEnergy and local y velocity of every emitter present at Start. fireOn
		/// and toggleFire look emitters up here, so an emitter added later has no entry.
		/// </summary>
		public Dictionary<ParticleEmitter, float> energyMap;
		public Dictionary<ParticleEmitter, float> velocityMap;
		
		[NonSerialized]
		public static int startingTime;
		
		public ThirdBossFireSteam instance;
		
		public float fireStart;
		
		public virtual void Start()
		{
			energyMap = new Dictionary<ParticleEmitter, float>();
			velocityMap = new Dictionary<ParticleEmitter, float>();
			
			foreach(ParticleEmitter part in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				energyMap.Add(part, part.maxEnergy);
				velocityMap.Add(part, part.localVelocity.y);
			}
			
			instance = new ThirdBossFireSteam(gameObject.transform.gameObject, ThirdBossCallable.fromAction(() => {
			
				// The event name carries the side. A negative x gives "thirdbossfirehit-1" and a
				// positive x gives "thirdbossfirehit1".
				Observer.getInstance().fireEvent("thirdbossfirehit" + Mathf.Sign(instance.coordinates.x));
			}),
			ThirdBossCallable.fromAction(() => {
				fireOn();
			}), 
			ThirdBossCallable.fromAction(() => {
				fireOff();
			}));
			
			StringInstanceMap.addObject(gameObject.transform.gameObject, instance);
		}
		
		public virtual void Update()
		{
			// Turns the fire off 0.4 s after the last fireOn, and keeps calling fireOff every
			// frame from then on, including before any fireOn.
			if(Time.time > fireStart + 0.4f)
			{			
				fireOff();
			}
		}
		
		public virtual void toggleFire()
		{
			// Flips each emitter on its own, using 0.01 energy as the mark of "off". burning ends
			// up matching the last emitter processed.
			foreach(ParticleEmitter part in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				if(part.maxEnergy > 0.01f)
				{
					part.maxEnergy = 0.01f;
				
					int y = 20;
					part.localVelocity = new Vector3(
						part.localVelocity.x,
						y,
						part.localVelocity.z);
					
					instance.burning = false;	
				}
				else
				{
					part.maxEnergy = energyMap[part];
						
					float y = velocityMap[part];
					part.localVelocity = new Vector3(
						part.localVelocity.x,
						y,
						part.localVelocity.z);
					
					instance.burning = true;
				}
			}
		}
		
		public virtual void fireOn()
		{
			fireStart = Time.time;
			// If there are no emitters, burning is left unchanged and no clip plays.
			foreach(ParticleEmitter part in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				part.maxEnergy = energyMap[part];
					
				float y = velocityMap[part];
				part.localVelocity = new Vector3(
					part.localVelocity.x,
					y,
					part.localVelocity.z);
				
				instance.burning = true;
				Globals.playClipByName(gameObject, "feuerstoesse_schlange_01", true);
			}
		}
		
		public virtual void fireOff()
		{
			foreach(ParticleEmitter part in gameObject.transform.GetComponentsInChildren(typeof(ParticleEmitter)))
			{
				// The off state is 0.01 energy with an upward velocity of 20.
				part.maxEnergy = 0.01f;

				int y = 20;
				part.localVelocity = new Vector3(
					part.localVelocity.x,
					y,
					part.localVelocity.z);
				
				instance.burning = false;	
				Globals.stopClipByName(gameObject, "feuerstoesse_schlange_01");
			}
		}
		
		public virtual void Main()
		{
			
		}
	}

/// <summary>
/// fromRoutine returns the routine's IEnumerator as the call result. nodeOf treats the first
/// argument as an ActionNode and gives null when it is missing or of another type.
/// </summary>
internal class ThirdBossCallable : ICallable
{
	private readonly Func<object[], object> body;
	
	public ThirdBossCallable(Func<object[], object> body)
	{
		this.body = body;
	}
	
	public static ICallable fromAction(Action f)
	{
		return new ThirdBossCallable(args => { f(); return null; });
	}
	
	public static ICallable fromNodeAction(Action<ActionNode> f)
	{
		return new ThirdBossCallable(args => { f(nodeOf(args)); return null; });
	}
	
	public static ICallable fromRoutine(Func<ActionNode, IEnumerator> f)
	{
		return new ThirdBossCallable(args => f(nodeOf(args)));
	}
	
	private static ActionNode nodeOf(object[] args)
	{
		return (args != null && args.Length > 0) ? args[0] as ActionNode : null;
	}
	
	public object Call(object[] args)
	{
		return body(args);
	}
}
