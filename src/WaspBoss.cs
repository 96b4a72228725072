/*
 * Mid-level wasp enemy that patrols between two waypoints, enrages and attacks after each leg, and
 * is stunned and sped up when hit. Behaviour runs as coroutines in the ActionNode entries of
 * actions, where actions[0] is the running step and callbacks choose what replaces it. targets
 * works as a rotating queue, and animator rowNum 0, 1 and 2 show the normal, enraged and stunned
 * states.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using CompilerGenerated;
using UnityEngine;

[Serializable]
public class WaspBoss : IntermediateEnemy
{
	public override void init(GameObject g)
	{
		base.init(g);
		// Two waypoints mirrored across x = 0; the patrol alternates between them.
		targets = new List<Vector2>();
		targets.Add(new Vector2((float)-40, (float)30));
		targets.Add(new Vector2((float)40, (float)30));
		movingSpeed = (float)40;
		hitpoints = 5;
		points = 25;
		attackDelay = 1;
		eatSheet = (float)1;
		eatAnimationRow = (float)2;
		eatTex = Resources.Load("Textures/zungenspitze_wespe") as Texture;
		Globals.playClipByName(g.transform.GetChild(0).gameObject, "wespe", true);
	}

	public override void gotSpawned()
	{
		// Replaces the level music with a faster boss track while this enemy is alive; die stops
		// that track again.
		Globals.stopAllMusic();
		if (Globals.musicEnabled)
		{
			Globals.playClipByName(GameObject.Find("Levelmarker"), "walt_wiese_zw_gegner_02_schnell", true, false);
		}
		base.gotSpawned();
	}

	public override Vector3 getSecCamPos()
	{
		return new Vector3(24.02f, 35.23f, (float)273.8);
	}

	public override IEnumerator attackAnimation(Vector2 attackVector, Vector2 target)
	{
		Vector2 startCoords = coordinates;
		// Each step toward the target is blended with startVec, a sideways kick away from the
		// target's x side plus a vertical sign toward it. weight fades from 1 to 0 as the wasp
		// covers the straight-line distance.
		Vector2 aVec = attackVector.normalized * attackSpeed * Drone.deltatime;
		Vector2 startVec = new Vector2(-Mathf.Sign(target.x - coordinates.x) * UnityEngine.Random.Range(0f, 1f), Mathf.Sign(target.y - coordinates.y));
		float weight = 1f;
		addToAbstractCoordinates(weight * startVec + (1 - weight) * aVec, false);
		Vector2 diff = target - coordinates;
		// Stops once the remaining distance fits within one frame's travel, without snapping onto
		// the target.
		while (diff.magnitude > attackSpeed * Globals.getSmoothDeltaTime())
		{
			yield return null;
			aVec = diff.normalized * attackSpeed * Drone.deltatime;
			if (target == startCoords)
			{
				weight = 0f;
			}
			else
			{
				// Example: with start (0,0) and target (40,0), after 10 units travelled weight is
				// 0.75, so the step is 0.75 startVec plus 0.25 aVec. An equal start and target
				// would divide by zero, which is why weight is set to 0 in that case.
				weight = 1f - (coordinates - startCoords).magnitude / (target - startCoords).magnitude;
			}
			addToAbstractCoordinates(weight * startVec + (1 - weight) * aVec, false);
			diff = target - coordinates;
		}
	}

	public override IEnumerator returnFromAttack()
	{
		Vector2 target = targets[1];
		// Steps the inner coroutine by hand, yielding once per step, so the return flight finishes
		// before calmDown rebuilds the action list.
		IEnumerator gen = attackAnimation(target - coordinates, target);
		while (gen.MoveNext())
		{
			yield return null;
		}
		calmDown();
		yield return null;
	}

	public override bool wantsToAttack()
	{
		return false;
	}

	public override void survivedAHit()
	{
		base.survivedAHit();
		Smash.getInstance().show(1f);
		Smash.getInstance().playSound("hit_zwischengegner");
		AnonymousCoroutine anonymousCoroutine = new AnonymousCoroutine(delegate(ActionNode action)
		{
			return stun(action);
		});
		// A hit during moveToFront is not stunned. Otherwise each stunning hit raises both speeds
		// by 5%; for example, movingSpeed 40 becomes 42, then 44.1.
		if (!getState().Contains("moveToFront"))
		{
			actions[0] = new ActionNode("stunning", anonymousCoroutine);
			movingSpeed *= 1.05f;
			attackSpeed *= 1.05f;
		}
	}

	public override void startAttack()
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = (float)0;
		animator.setStaticProps();
		animator.resume();
		gameObject.transform.GetChild(0).gameObject.renderer.material.SetColor("_Color", new Color((float)1, (float)1, (float)1, (float)1));
		base.startAttack();
	}

	public override IEnumerator move(ActionNode action)
	{
		Vector2 target = targets[0];
		// Rotates the queue so the next call heads for the other waypoint.
		targets.RemoveAt(0);
		targets.Add(target);
		setMeInvincible(true);
		Func<float, float> curve = delegate(float x)
		{
			// The y step subtracts the current y, and Sign(target.x) squares away. So y becomes
			// target.y + Sign(target.x)*5*sin(π(x+dx)/10), a ±5 wobble with a period of 20 in x.
			return Mathf.Sin((coordinates.x + x) / 10f * Mathf.PI) * 5f + Mathf.Sign(target.x) * target.y;
		};
		while (Mathf.Abs(coordinates.x - target.x) >= Globals.getSmoothDeltaTime() * movingSpeed)
		{
			float dx = Mathf.Sign(target.x - coordinates.x) * Globals.getSmoothDeltaTime() * movingSpeed;
			float dy = curve(dx);
			addToAbstractCoords(new Vector2(0, -coordinates.y) + new Vector2(dx, Mathf.Sign(target.x) * dy));
			yield return null;
		}
		// The loop stops within one frame's step of the waypoint, so this line snaps exactly onto
		// it.
		addToAbstractCoords(new Vector2(-coordinates.x, -coordinates.y) + new Vector2(target.x, target.y));
		yield return null;
		setMeInvincible(false);
		IEnumerator gen = enrage();
		while (gen.MoveNext())
		{
			yield return null;
		}
		actions[0] = new ActionNode("move", new AnonymousCoroutine(move), new ActionCallback(delegate(ActionNode next)
		{
			actions[0] = next;
		}));
		yield return null;
	}

	public virtual IEnumerator enrage()
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = (float)1;
		animator.setStaticProps();
		animator.resume();
		enraged = true;
		float starttime = Time.time;
		while (Time.time < starttime + 0.5f)
		{
			yield return null;
		}
		startAttack();
		yield return null;
	}

	public virtual void calmDown()
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = (float)0;
		animator.setStaticProps();
		animator.resume();
		enraged = false;
		// Discards pending actions and rebuilds the list as move followed by idle; the idle
		// coroutine never ends.
		actions = new List<ActionNode>();
		actions.Add(new ActionNode("idle", new AnonymousCoroutine(idle), new ActionCallback(delegate(ActionNode action)
		{
			actions.Insert(0, action);
		})));
		actions.Insert(0, new ActionNode("move", new AnonymousCoroutine(move), new ActionCallback(delegate(ActionNode action)
		{
			actions[0] = action;
		})));
	}

	public override Dictionary<string, float> setAnimatorProperties()
	{
		Dictionary<string, float> properties = new Dictionary<string, float>();
		properties.Add("colCount", 8f);
		properties.Add("rowCount", (float)3);
		properties.Add("fps", 40f);
		properties.Add("mode", (float)0);
		return properties;
	}

	public override Drone getNew()
	{
		return new WaspBoss();
	}

	public override void die()
	{
		Globals.stopClipByName(GameObject.Find("Levelmarker"), "walt_wiese_zw_gegner_02_schnell");
		// Sets which eating clip Frogo uses, and restores the level music according to the music
		// setting, before base.die runs.
		Frogo.getMe().finishedEatingClip = "wasp";
		Globals.musicOn(Globals.musicEnabled);
		base.die();
	}

	internal IEnumerator idle(ActionNode action)
	{
		while (true)
		{
			yield return null;
		}
	}

	/// <summary>
	/// Shows the stun row for 0.25 s, then flies to targets[1] like an attack return. It then
	/// patrols to the next waypoint at 1.5 times movingSpeed, and finally chains a 0.1 s enrage
	/// into a new attack through a child action.
	/// </summary>
	internal IEnumerator stun(ActionNode action)
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = (float)2;
		animator.setStaticProps();
		animator.resume();
		float starttime = Time.time;
		while (Time.time < starttime + 0.25f)
		{
			yield return null;
		}
		animator.reset();
		props["rowNum"] = (float)0;
		animator.setStaticProps();
		animator.resume();
		yield return null;
		Vector2 target = targets[1];
		IEnumerator gen = attackAnimation(target - coordinates, target);
		while (gen.MoveNext())
		{
			yield return null;
		}
		target = targets[0];
		targets.RemoveAt(0);
		targets.Add(target);
		Func<float, float> curve = delegate(float x)
		{
			return Mathf.Sin((coordinates.x + x) / 10f * Mathf.PI) * 5f + Mathf.Sign(target.x) * target.y;
		};
		while (Mathf.Abs(coordinates.x - target.x) >= Globals.getSmoothDeltaTime() * 1.5f * movingSpeed)
		{
			float dx = Mathf.Sign(target.x - coordinates.x) * Globals.getSmoothDeltaTime() * 1.5f * movingSpeed;
			float dy = curve(dx);
			addToAbstractCoords(new Vector2(0, -coordinates.y) + new Vector2(dx, Mathf.Sign(target.x) * dy));
			yield return null;
		}
		addToAbstractCoords(new Vector2(-coordinates.x, -coordinates.y) + new Vector2(target.x, target.y));
		yield return null;
		setMeInvincible(false);
		// Only an "attackSuper" follow-up takes over slot 0.
		action.addChild(new ActionNode("enrageAnimation", new AnonymousCoroutine(enrageAnimation), new ActionCallback(delegate(ActionNode next)
		{
			if (next.label == "attackSuper")
			{
				actions[0] = next;
			}
		})));
	}

	internal IEnumerator enrageAnimation(ActionNode action)
	{
		props = animator.props;
		animator.reset();
		props["rowNum"] = (float)1;
		animator.setStaticProps();
		animator.resume();
		enraged = true;
		float starttime = Time.time;
		while (Time.time < starttime + 0.1f)
		{
			yield return null;
		}
		startAttack();
		yield return null;
	}
}
