/*
 * Drives a boss that shuttles between four fixed points: it flies to a spot above each point, then
 * circles it. move and moveCircle each put the other into boss.actions[0] when they finish, so the
 * two alternate. move and rageSequence rotate the shared targets list and set angle and
 * actualTarget, which moveCircle reads. A TongueReachedTarget event leads through enrage and
 * rageSequence to startAttack, and returnFromAttack ends in calmDown, which rebuilds the action
 * list with move in front.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class BumbleBehaviour : BossBehaviour {
	/// <summary>
	/// Circle radius in world units, used by calculateCircleTarget and moveCircle.
	/// </summary>
	public float radius;
	/// <summary>
	/// Position on the circle in degrees; move and rageSequence set it, and moveCircle advances it.
	/// </summary>
	public float angle;
	public Vector2 actualTarget;
	
	public BumbleBehaviour() : base() {
		radius = 8;
	}
	
	public override BossBehaviour init(AlienEndboss boss) {
		base.init (boss);
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (40, 10));
		targets.Add (new Vector2 (-40, 12));
		targets.Add (new Vector2 (40, 30));
		targets.Add (new Vector2 (-40, 32));
		Observer.getInstance ().registerListener ("TongueReachedTarget", this, tongueDropped);
		return this;
	}
	
	//beim Starten des Angriffs
	public override IEnumerator move(ActionNode action) {
		// Rotates the list so each call takes the next point: (40,10) is taken and moved to the
		// end.
		Vector2 target = targets [0];
		targets.RemoveAt(0);
		targets.Add(target);
		actualTarget = calculateCircleTarget(target,radius);
		// actualTarget sits straight above target, so the divisor is 0. With radius 8 this is 8/0
		// = +Infinity, Atan gives pi/2, and angle becomes 90, the top of the circle.
		angle = Mathf.Atan((actualTarget.y-target.y)/(actualTarget.x-target.x)) * 180 / Mathf.PI;
		boss.setMeInvincible (true);
		// Stops once the gap is under one double-speed step, so the boss never overshoots but may
		// end up to one step short.
		while ((boss.coordinates - actualTarget).magnitude>=Globals.getSmoothDeltaTime() * movingSpeed*2) {
			boss.addToAbstractCoords((actualTarget-boss.coordinates).normalized*Globals.getSmoothDeltaTime()*movingSpeed*2);
			yield return null;
		}
		boss.setMeInvincible (false);
		boss.actions[0]= new ActionNode("moveCircle",moveCircle,delegate(ActionNode a) {boss.actions[0]=a;});
		yield return null;
	}

	public virtual IEnumerator moveCircle(ActionNode action) {
		// The boss stands radius above the target at angle 90, so the centre lies radius below it.
		Vector2 middle = boss.coordinates;
		middle.y -= radius;
		Vector2 rotationVector = new Vector2 ();
		float startingAngle = angle;
		// Sweeps 540 degrees. At x = 40 the angle falls from 90 to -450, turning clockwise one and
		// a half times and ending at the bottom; at negative x it turns the other way.
		while(-Mathf.Sign(actualTarget.x) * (angle - startingAngle)<540) {
			rotationVector.x = Mathf.Cos(angle * Mathf.PI / 180)*radius;
			rotationVector.y = Mathf.Sin(angle * Mathf.PI / 180)*radius;
			angle += -Mathf.Sign(actualTarget.x) * Globals.getSmoothDeltaTime () * movingSpeed * 8;
			// Cancelling the current coordinates makes this an absolute placement at the centre
			// plus rotationVector.
			boss.addToAbstractCoordinates(-boss.coordinates+middle+rotationVector);
			yield return null;
		}
		boss.actions[0]= new ActionNode("move",move,delegate(ActionNode a) {boss.actions[0]=a;});
		yield return null;
	}

	public virtual void tongueDropped () {
		enrage();
	}

	public virtual void enrage() {
		Func<ActionNode,IEnumerator> gen = rageSequence;
		// This callback lets only a node labelled attackSuper into slot 0.
		boss.actions[0].send (new ActionNode ("startRaging", gen, delegate(ActionNode action) {
			if(action.label == "attackSuper")
				boss.actions[0]=action;
		}));
	}

	private IEnumerator rageSequence(ActionNode action) {
		boss.setMeInvincible(true);
		Dictionary<string,float> props = boss.animator.props;
		boss.animator.reset ();
		props["rowNum"] = 0;
		props["mode"] = 0;
		props["maxCol"] = 8;
		boss.animator.setStaticProps();
		boss.animator.resume ();
		Vector2 target = targets [0];
		targets.RemoveAt(0);
		targets.Add(target);	
		actualTarget = calculateCircleTarget(target,radius);
		angle = Mathf.Atan((actualTarget.y-target.y)/(actualTarget.x-target.x)) * 180 / Mathf.PI;
		while ((boss.coordinates - actualTarget).magnitude>=Globals.getSmoothDeltaTime() * movingSpeed) {
			boss.addToAbstractCoords((actualTarget-boss.coordinates).normalized*Globals.getSmoothDeltaTime()*movingSpeed);
			yield return null;
		}
		boss.animator.reset ();
		props["mode"] = 0;
		props["fps"] = 40;
		props["rowNum"] = 1;
		boss.enraged = true;
		boss.animator.setStaticProps();
		boss.animator.resume ();	
		float starttime = Time.time;
		// Holds the rage animation for half a second of game time before attacking.
		while(Time.time < starttime+0.5f)
			yield return null;
		startAttack ();
		yield return null;
	}

	public virtual void calmDown() {
		Dictionary<string,float> props=boss.animator.props;
		boss.animator.reset ();
		// Exceptions from setting the row are swallowed, so the state reset below still runs.
		try {
			props ["rowNum"] = 0;
			boss.animator.setStaticProps ();
		} catch (Exception) {}
		boss.animator.resume ();
		boss.enraged = false;
		boss.setMeInvincible (false);
		// Rebuilds the list as [move, idle]. idle's callback inserts received nodes in front, and
		// move's callback replaces slot 0.
		boss.actions = new List<ActionNode> ();
		boss.actions.Add (new ActionNode ("idle", idleLoop,delegate(ActionNode action) {
			boss.actions.Insert(0, action);
		}));
		boss.actions.Insert (0,new ActionNode ("move",move,delegate(ActionNode action) {
			boss.actions[0] = action;
		}));
	}

	private IEnumerator idleLoop(ActionNode action) {
		while(true)
			yield return null;
	}
	
	public override IEnumerator returnFromAttack() {
		IEnumerator gen = base.returnFromAttack ();
		while (gen.MoveNext ()) {
			yield return null;
		}
		calmDown ();
		yield return null;
	}
	
	public virtual Vector2 calculateCircleTarget(Vector2 t, float r) {
		// Uses the radius field, not r: (40,10) with radius 8 gives (40,18).
		return t + new Vector2(0, radius);
	}
	
	public override void startAttack () {
		Dictionary<string, float> props = boss.animator.props;
		boss.animator.reset ();
		props ["rowNum"] = 0;
		boss.animator.setStaticProps ();
		boss.animator.resume ();
		boss.gameObject.transform.GetChild (0).gameObject.renderer.material.SetColor ("_Color", new Color (1, 1, 1, 1.0f));
		base.startAttack ();
	}
}
