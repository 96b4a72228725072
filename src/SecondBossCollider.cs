/*
 * Models one shielded part of the second boss as a drone that accepts a hit only while not
 * invincible, running its callback for each accepted hit. Otherwise it flashes its shield
 * animation and plays a buzz sound. SecondBossCollider builds the part at Start, registers it in
 * StringInstanceMap and sets its starting invincibility from notInvincible. Picking up a bomb
 * forces invincibility, and detonation lifts it again only if the part was vulnerable before the
 * pickup. After an accepted hit, Update clears invincibility 0.2 seconds later unless
 * realInvincible is set.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SecondBossCollidable : Drone
{
	public Boo.Lang.ICallable fun;
	public Boo.Lang.ICallable backupFun;
	public SecondBossCoordinator boss;
	public System.Boolean active;
	public UnityEngine.GameObject shield;
	public SpriteAnimator shieldAnimator;
	public System.String suffix;
	public UnityEngine.GameObject parent;
	public System.Boolean hit;
	public UnityEngine.GameObject healthBar;
	public System.Single invTime;
	public System.Boolean realInvincible;
	/// <summary>
	/// The parent is the object's grandparent, so obj needs at least two ancestors. Because
	/// realInvincible starts true, the part stays shielded until setInvincibility(false) is called.
	/// </summary>
	public SecondBossCollidable(UnityEngine.GameObject obj, Boo.Lang.ICallable f)
	{
		active = true;
		suffix = "_alle";
		invTime = -1f;
		realInvincible = true;
		gameObject = obj;
		collisionRadius = 10f;
		innerCollisionRadius = 10f;
		fun = f;
		backupFun = fun;
		hit = false;
		parent = gameObject.transform.parent.parent.gameObject;
		init(obj);
	}
	public override void init(UnityEngine.GameObject g)
	{
		// Each part has 3 hitpoints and starts invincible.
		maxHitpoints = 3;
		invincible = true;
		hitpoints = (System.Int32)maxHitpoints;
		// A health bar is created once per part, and never for names containing Augapfel. Its
		// offset comes from the name: links gives (6, 6) and anything else (-6, -6); oben adds 3
		// or -3 to y; mitte negates the whole offset, so links plus oben plus mitte gives (-6, -9,
		// 0).
		if (gameObject && !healthBar && !(gameObject.name.Contains("Augapfel")))
		{
			healthBar = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.GameObject.Find("HealthbarFrame"));
			System.Single x = !gameObject.name.Contains("links") ? - 6 : 6;
			System.Int32 y;
			if (gameObject.name.Contains("links"))
			{
				y = 6;
			}
			else
			{
				y = -6;
			}
			UnityEngine.Vector3 offset = new UnityEngine.Vector3(x, y, 0f);
			if (gameObject.name.Contains("oben"))
			{
				offset.y = offset.y + (!gameObject.name.Contains("links") ? -3 : 3);
			}
			if (gameObject.name.Contains("mitte"))
			{
				offset *= - 1;
			}
			(healthBar.GetComponent(typeof(HealthbarBehaviour)) as HealthbarBehaviour).show(this, gameObject, offset);
		}
		initShieldStuff(g);
	}
	public virtual void initShieldStuff(UnityEngine.GameObject g)
	{
		// Shield props are registered in AnimatorProperties before the animator is read; if the
		// animator still lacks props, AnimateMe.Awake is run again to rebuild it.
		if (!shield || shieldAnimator == null)
		{
			shield = g.transform.Find("schild").gameObject;
			setShieldProperties();
			shieldAnimator = (shield.GetComponent(typeof(AnimateMe)) as AnimateMe).animator;
		}
		if (shieldAnimator.props == null)
		{
			(shield.GetComponent(typeof(AnimateMe)) as AnimateMe).Awake();
			shieldAnimator = (shield.GetComponent(typeof(AnimateMe)) as AnimateMe).animator;
		}
	}
	public virtual void toggleShield(System.Boolean b)
	{
		if (shield)
		{
			shield.renderer.enabled = b;
		}
	}
	public virtual System.Collections.Generic.Dictionary<System.String, System.Single> setShieldAnimatorProperties()
	{
		System.Collections.Generic.Dictionary<System.String, System.Single> props = new System.Collections.Generic.Dictionary<System.String, System.Single>
		{
			{"colCount", 7f},
			{"rowCount", 3f},
			{"rowNum", 0},
			{"fps", 20f}
		};
		return props;
	}
	public virtual void setShieldProperties()
	{
		System.Collections.Generic.Dictionary<System.String, System.Single> props = setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(props);
		AnimatorProperties.getInstance().map[shield] = props;
	}
	public virtual void setParent(SecondBossCoordinator boss)
	{
		this.boss = boss;
	}
	public override void die()
	{
	}
	public override void dieHard()
	{
	}
	public virtual void setFun(Boo.Lang.ICallable f)
	{
		fun = f;
		backupFun = f;
	}
	public virtual void setInvincibility(System.Boolean state)
	{
		// Invincibility can only be switched on for an active part, so an inactive part ends up
		// vulnerable whichever state is passed.
		invincible = state ? active : false;
		realInvincible = state ? active : false;
		if (Globals.debug())
		{
			UnityEngine.Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(this, " "), state));
		}
		if (shield)
		{
			if (shieldAnimator == null || shieldAnimator.props == null)
			{
				initShieldStuff(gameObject);
			}
			if (shieldAnimator.props != null)
			{
				// Shield row 2 marks a vulnerable part and row 0 an invincible one; an inactive,
				// vulnerable part keeps its current row.
				if (!invincible && active)
				{
					shieldAnimator.props["rowNum"] = 2f;
					shieldAnimator.setStaticProps();
				}
				else
				{
					if (invincible)
					{
						shieldAnimator.props["rowNum"] = 0;
						shieldAnimator.setStaticProps();
					}
				}
			}
		}
	}
	public virtual void setActive(System.Boolean state)
	{
		active = state;
		toggleShield(active);
	}
	public override void doHitMe()
	{
		// An accepted hit sets invincible and stamps invTime so that Update can lift the
		// invincibility after 0.2 seconds.
		if (!invincible && fun != null && active)
		{
			invincible = true;
			invTime = UnityEngine.Time.time;
			fun.Call(new object[0]);
		}
		else
		{
			// A shielded hit plays row 1 in mode 2, and the row check keeps repeated hits from
			// restarting it while it runs. The callback returns the shield to row 2 or row 0
			// according to the invincibility at that moment, and stops the buzz.
			if (invincible && realInvincible && active && shieldAnimator.props["rowNum"] != 1f)
			{
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"] = 1f;
				shieldAnimator.props["mode"] = 2f;
				shieldAnimator.setStaticProps();
				Globals.playClipByName(UnityEngine.GameObject.Find("Enemies"), "buzz");
				shieldAnimator.registerCallback((System.Action)delegate()
				{
					shieldAnimator.props["rowNum"] = !invincible ? 2f : 0;
					shieldAnimator.props["mode"] = 0;
					shieldAnimator.setStaticProps();
					shieldAnimator.resume();
					Globals.stopClipByName(UnityEngine.GameObject.Find("Enemies"), "buzz");
				});
				shieldAnimator.resume();
			}
		}
	}
	public override void hitMe()
	{
		doHitMe();
	}
	public override void badHitMe()
	{
		hitMe();
	}
	public override System.Action collides(Collidable other)
	{
		return null;
	}
	public override UnityEngine.Vector3 transformToNaturalCoords()
	{
		coordinates = getAbstractCoords(gameObject.transform.position);
		return gameObject.transform.position;
	}
	public virtual void reset()
	{
		fun = backupFun;
	}
	public override System.String getState()
	{
		return "this object does not support actions";
	}
}

[Serializable]
public class SecondBossCollider : UnityEngine.MonoBehaviour
{
	public SecondBossCollidable instance;
	public Boo.Lang.ICallable fun;
	public System.Boolean notInvincible;
	public System.Boolean hasBeenInvincibleBefore;
	public virtual void Start()
	{
		instance = new SecondBossCollidable(gameObject, fun);
		StringInstanceMap.addObject(gameObject, instance);
		instance.setInvincibility(!notInvincible);
		// Stores the state from before the forced invincibility so that detonation can restore it;
		// exceptions in either listener are caught and dropped.
		Observer.getInstance().registerListener("bombPicked", this, delegate()
		{
			try
			{
				hasBeenInvincibleBefore = instance.invincible;
				instance.setInvincibility(true);
			}
			catch (System.Exception e1)
			{
			}
		});
		Observer.getInstance().registerListener("detonateBomb", this, delegate()
		{
			try
			{
				if (!hasBeenInvincibleBefore)
				{
					instance.setInvincibility(false);
				}
			}
			catch (System.Exception e)
			{
			}
		});
	}
	public virtual void Update()
	{
		// For example, a hit at time 10 keeps the part invincible until Time.time passes 10.2,
		// while an invTime of -1 means no hit has been accepted yet.
		if (instance.invTime != -1 && !(instance.invTime + 0.2f >= UnityEngine.Time.time) && !instance.realInvincible)
		{
			instance.invincible = false;
		}
	}
	public virtual void OnDestroy()
	{
		// Both listeners are removed so the Observer stops calling into this destroyed component.
		StringInstanceMap.registerObjectForRemoval(gameObject);
		Observer.getInstance().deregisterListener("bombPicked", this);
		Observer.getInstance().deregisterListener("detonateBomb", this);
	}
	public virtual void setParent(SecondBossCoordinator boss)
	{
		instance.setParent(boss);
	}
	public virtual void Main()
	{
	}
}
