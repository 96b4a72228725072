/*
 * Drives a squadron drone through a stack of ActionNode steps. init puts an idle node on top and
 * registers with the SquadroneCoordinator for its spawner, which returns the drone ahead of it.
 * Movement runs through moveFun, which is picked from the pattern (snake or straight). Each pass
 * to a waypoint ends by putting a fresh move node on top, so the drone keeps sweeping. Attacks and
 * bounces are pushed in front of the current node and chain their later steps with addChild.
 * dieHard deregisters from the coordinator before the base teardown.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

[Serializable]
public class SquadroneSuicideBomber : SuicideBomber {
	/// <summary>
	/// Waypoint queue. Each move pass takes the front entry and re-appends it, so with two entries
	/// the drone alternates between x = -100 and x = 100.
	/// </summary>
	public List<Vector2> targets;
	public float movingSpeed;
	
	/// <summary>
	/// Base moving speed. Every frame, moveSnake resets movingSpeed to this value or to twice it.
	/// </summary>
	public float origSpeed;
	
	public Vector2 squadronePosition;
	public string squadronePattern;
	
	
	/// <summary>
	/// Drone ahead in the formation, as returned by the coordinator. When it is this drone,
	/// moveSnake runs at base speed.
	/// </summary>
	public SquadroneSuicideBomber predecessor;

	public Boo.Lang.ICallable moveFun;

	/// <summary>
	/// Adapts a delegate to Boo.Lang.ICallable by passing the first call argument as the
	/// ActionNode.
	/// </summary>
	private class CallableAction : Boo.Lang.ICallable {
		private readonly Func<ActionNode, object> fun;

		public CallableAction (Func<ActionNode, object> fun) {
			this.fun = fun;
		}

		public object Call (object[] args) {
			return fun ((ActionNode)args [0]);
		}
	}

	private static Boo.Lang.ICallable callable (Func<ActionNode, IEnumerator> fun) {
		return new CallableAction ((ActionNode a) => fun (a));
	}

	private static Boo.Lang.ICallable handler (Action<ActionNode> fun) {
		return new CallableAction ((ActionNode a) => {
			fun (a);
			return null;
		});
	}

	public override void init (GameObject g) {
		base.init (g);
		attackSpeed = 24.0f;
		movingSpeed = 15.0f;
		attackDelay = 3.0f;
		firstAttackDelay = 3.0f;
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (-100.0f, 30.0f));
		targets.Add (new Vector2 (100.0f, 30.0f));

		origSpeed = movingSpeed;
		// squadronePattern must be set before this runs, which is why subclasses assign it before
		// calling base.init.
		if (squadronePattern != null && squadronePattern.Contains ("snake")) {
			moveFun = callable (this.moveSnake);	
		} else {
			moveFun = callable (this.moveStraight);
		}
		// The drone idles until an interrupt node arrives, and the handler then replaces the idle
		// node with it.
		actions [0] = new ActionNode ("idle", callable (idleForever), handler (replaceCurrentAction));

		predecessor = SquadroneCoordinator.getInstance (spawnerName).registerSquadrone (this, squadronePattern);
	}

	private IEnumerator idleForever (ActionNode action) {
		while (true)
			yield return null;
	}

	private void replaceCurrentAction (ActionNode action) {
		actions [0] = action;
	}

	/// <summary>
	/// Flies at attackSpeed toward a random x in -100..99 at y = 100, then removes the drone.
	/// </summary>
	public override IEnumerator returnFromAttack() {
		Vector2 target = new Vector2 (UnityEngine.Random.Range (-100, 100), 100);
		while ((target - coordinates).sqrMagnitude > Globals.getSmoothDeltaTime () * attackSpeed) {
			addToAbstractCoords ((target - coordinates).normalized * Globals.getSmoothDeltaTime () * attackSpeed);
			yield return null;
		}
		dieHard ();
		yield return null;
	}

	public virtual IEnumerator move (ActionNode action) {
		// Advances the moveFun coroutine one step per frame and drops the values it yields.
		IEnumerator gen = UnityScript.Lang.UnityRuntimeServices.GetEnumerator (moveFun.Call (new object[] { action }));
		while (gen.MoveNext ())
			yield return null;
	}

	/// <summary>
	/// Move nodes replace the running node. Any other interrupt is pushed on top, so the move
	/// resumes after it.
	/// </summary>
	public virtual void moveInterruptHandler (ActionNode action) {
		if (action.getLabel () == "moveSquadron") {  // activated when a new move node is spawned
			actions [0] = action;
		} else {
			actions.Insert (0, action);
		}
	}
	
	public virtual IEnumerator moveStraight (ActionNode action) {
		// Rotate the queue: take the front waypoint and put it back at the end.
		Vector2 currentTarget = targets [0];
		targets.RemoveAt (0);
		
		targets.Add (currentTarget);
		
		while (Mathf.Abs(coordinates.x - currentTarget.x) >= Globals.getSmoothDeltaTime () * movingSpeed) {
			
			float delta = Mathf.Sign (currentTarget.x - coordinates.x) * Globals.getSmoothDeltaTime () * movingSpeed;
			addToAbstractCoords (new Vector2 (delta, 0));
			yield return null;
		}
	
		// Snap x exactly onto the target after the last sub-step.
		addToAbstractCoords (new Vector2 (currentTarget.x - coordinates.x, 0));	
		yield return null;
		
		// Swap in a new move node so the next pass heads for the next waypoint.
		actions[0] = new ActionNode("moveSquadron", callable (this.moveStraight), handler (moveInterruptHandler));
		
		yield return null;
	}
	
	public virtual IEnumerator moveSnake (ActionNode action) {
		Vector2 currentTarget = targets [0];
		targets.RemoveAt (0);
		
		targets.Add (currentTarget);
		
		// y for a given x step is a sine with period 20 and amplitude 5 around ±target.y. For
		// target (100, 30) and coordinates.x + x = 5, it gives 5 + 30 = 35.
		Func<float, float> yDelta = (x) => {
			return Mathf.Sin ((coordinates.x + x)/10*Mathf.PI)*5 + Mathf.Sign(currentTarget.x)*currentTarget.y;
		};
		
		float interDroneDist = SquadroneCoordinator.getInstance (spawnerName).interDroneDistance.x;	
		while (Mathf.Abs(coordinates.x - currentTarget.x) >= Globals.getSmoothDeltaTime () * movingSpeed) {
			
			float interDroneDistActual = Mathf.Abs(predecessor.coordinates.x - coordinates.x);
			// Double speed when the gap to the predecessor exceeds the configured spacing by at
			// least one step. With spacing 10, a gap of 15 and a step of 0.25, 15 - 10 >= 0.25, so
			// speed becomes 30.
			if (predecessor == this || interDroneDistActual - interDroneDist < Globals.getSmoothDeltaTime() * movingSpeed) {
				movingSpeed = origSpeed;
			} else {
				movingSpeed = origSpeed*2.0f;
			}
			
			float delta = Mathf.Sign (currentTarget.x - coordinates.x) * Globals.getSmoothDeltaTime () * movingSpeed;
			float yDeltaA = yDelta(delta);
			// Cancels the current y and adds the new one, which sets y to Sign(target.x) *
			// yDeltaA.
			addToAbstractCoords (new Vector2 (0, -coordinates.y) + new Vector2(delta, Mathf.Sign(currentTarget.x) * yDeltaA));
			yield return null;
		}
	
		addToAbstractCoords (currentTarget - coordinates);	
		yield return null;
		
		// Requeues moveSnake directly with a handler that replaces the node rather than stacking
		// on it.
		actions[0] = new ActionNode("move", callable (moveSnake), handler (replaceCurrentAction));
		
		yield return null;
	}

	private IEnumerator attackAnimationSequence (ActionNode action, Vector2 difference, Vector2 frogoPosition) {
		// The return step is added as a child before the animation runs, so it follows the
		// animation.
		action.addChild (new ActionNode ("attackReturn", callable ((ActionNode a) => attackReturn (a, difference))));
		IEnumerator gen = attackAnimation (difference, frogoPosition);
		while (gen.MoveNext())
			yield return null;
	}

	private IEnumerator attackReturn (ActionNode action, Vector2 difference) {
		action.addChild (animationStarter);
		IEnumerator gen = null;
		// A surviving drone flies off and is removed, while a dead one plays its death movement.
		if (hitpoints > 0) {
			gen = returnFromAttack();
		} else {
			gen = dieMovement (difference);
		}
		while (gen.MoveNext())
			yield return null;
	}

	public override Drone getNew() {
		return new SquadroneSuicideBomber ();
	}

	public override bool wantsToAttack() {
		// The chance per call is 1 in 10 × squadron size, so with 3 drones it is 1 in 30.
		return UnityEngine.Random.Range (0, 10 * SquadroneCoordinator.getInstance (spawnerName).squadron.Count) == 0;
	}

	public override void startAttack() {

		ActionNode ac = new ActionNode ("attackSuper", callable (attackSuper));
		ac.addChild (new ActionNode ("attackSetup", callable (attackSetup)));
		// No attack is queued while the drone is idle or dying.
		if (getState () != "idle" && getState () != "dieMovement" && getState () != "enforceDie")
			actions.Insert (0, ac);
	}

	private IEnumerator attackSuper (ActionNode action) {
		yield return true;
	}

	private IEnumerator attackSetup (ActionNode action) {
		setAnimationSpeed (0);
		yield return new WaitForSeconds (0.5f);
		Vector2 frogoPosition = Frogo.getMe ().coordinates;
		Vector2 difference = frogoPosition - coordinates;

		returnPosition = getAbstractCoords (gameObject.transform.GetChild (0).position);
		
		action.addChild (new ActionNode ("attackAnimation", callable ((ActionNode a) =>
		                                 attackAnimationSequence (a, difference, frogoPosition)), handler ((ActionNode a) => {
				// A stopAttack interrupt replaces the running node with that node's child.
				if (a.label == "stopAttack") actions[0] = actions[0].getChild();
			})));
		yield return true;
	}

	public override void badHitMe() {
		if (hitpoints > 0) {
			ActionNode ac = new ActionNode ("bounceSetup", callable (bounceSetup));
			// Ignored while the drone is already bouncing, so repeated hits don't stack bounce
			// nodes.
			if (! getState ().Contains ("bounce"))
				actions.Insert (0, ac);
		}
	}

	private IEnumerator bounceSetup (ActionNode action) {
		setAnimationSpeed (0);
		hitTime = Time.time;
		
		// The bounce direction is the tongue's root-to-tip direction in the x/z plane.
		Vector2 tip = new Vector2(Tongue.getInstance().tip.x, Tongue.getInstance().tip.z), 
				root = new Vector2(Tongue.getInstance().root.x, Tongue.getInstance().root.z);
		bounceVector = (tip - root).normalized;
		action.addChild (new ActionNode ("bounceAnimation", callable (bounceAnimation)));
		
		yield return true;
	}
	
	private IEnumerator bounceAnimation(ActionNode action) {
		action.addChild(new ActionNode("bounceBackAnimation", callable (bounceBackAnimation)));
		
		while (doBounce (-bounceVector, bounceSpeed).MoveNext()) {
			yield return null;
		}
		
		hitTime = Time.time;
	}

	private IEnumerator bounceBackAnimation (ActionNode action) {
		// After a bounce the drone goes into an attack, subject to startAttack's state checks.
		startAttack();
		yield return null;
	}

	public override void dieHard() {
		// Deregister first, so the coordinator no longer lists this drone.
		SquadroneCoordinator.getInstance(spawnerName).deregisterSquadrone (this);
		base.dieHard ();
	}

}
