/*
 * Drives a boss that flies back and forth between two points, bobbing on a sine wave, and attacks
 * after each arrival. move rotates the shared targets list and flies to the next point. It then
 * runs enrage, a half-second wait ending in startAttack, and puts a fresh move node into
 * boss.actions[0]. attackAnimation curves a flight by blending an initial push into a direct
 * heading. returnFromAttack reuses it to fly back before calmDown resets the action list.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class WaspBehaviour : BossBehaviour {
	public override BossBehaviour init(AlienEndboss boss) {
		base.init (boss);
		targets = new List<Vector2> ();
		targets.Add (new Vector2 (40, 30));
		targets.Add (new Vector2 (-40, 30));
		return this;
	}

	//beim Starten des Angriffs
	public override IEnumerator move(ActionNode action) {
		// With [(40,30),(-40,30)] this takes (40,30) and leaves [(-40,30),(40,30)].
		Vector2 target = targets [0];
		targets.RemoveAt(0);
		targets.Add(target);
		boss.setMeInvincible (true);
		// Sine bob with amplitude 5 and period 20 units of x around the target height; the sign
		// term flips the height for negative-x targets, and the loop flips it back.
		Func<float, float> hoverFunction = delegate(float x) {
			float hoverHeight = 5.0f;
			return Mathf.Sin(((boss.coordinates.x + x) / 10) * Mathf.PI) * hoverHeight + Mathf.Sign(target.x) * target.y;
		};
		// Steps horizontally until within one step of target.x. Each frame the current height is
		// cancelled, so y is rewritten absolutely.
		while (Mathf.Abs (boss.coordinates.x - target.x)>=Globals.getSmoothDeltaTime() * movingSpeed) {
			float offsetX = Mathf.Sign(target.x-boss.coordinates.x) * Globals.getSmoothDeltaTime() * movingSpeed;
			float offsetY = hoverFunction(offsetX);
			boss.addToAbstractCoords(new Vector2(0,-boss.coordinates.y)+new Vector2 (offsetX,Mathf.Sign(target.x) * offsetY));
			yield return null;
		}
		// Snaps onto the exact target to remove the leftover gap of less than one step.
		boss.addToAbstractCoords (new Vector2 (-boss.coordinates.x, -boss.coordinates.y) + new Vector2 (target.x, target.y));
		yield return null;
		boss.setMeInvincible (false);
		IEnumerator gen = enrage ();
		while (gen.MoveNext ())
			yield return null;
		// Re-queues move, so the next cycle flies to the other point.
		boss.actions[0]= new ActionNode("move",move,delegate(ActionNode a){boss.actions[0]=a;});
		yield return null;
	}

	public virtual IEnumerator enrage() {
		Dictionary<string,float> props = boss.animator.props;
		boss.animator.reset();
		props["rowNum"] = 1;
		boss.animator.setStaticProps();
		boss.animator.resume();
		boss.enraged = true;
		float starttime = Time.time;
		while(Time.time < starttime+0.5f)
			yield return null;
		startAttack ();
		yield return null;
	}

	public override IEnumerator attackAnimation(Vector2 attackVector, Vector2 target) {
		Vector2 startCoords = boss.coordinates;
		Vector2 aVec = attackVector.normalized * attackSpeed * Drone.deltatime;
		// Initial push: horizontally away from the target by a random 0 to 1, and vertically one
		// unit toward it.
		Vector2 startVec = new Vector2 (-Mathf.Sign (target.x - boss.coordinates.x) * UnityEngine.Random.Range (0, 1.0f), Mathf.Sign (target.y - boss.coordinates.y));
		float weight = 1.0f;
		boss.addToAbstractCoordinates (weight*startVec + (1-weight)*aVec,false);
		Vector2 diff = target - boss.coordinates;
		// Ends within one frame's travel of the target. aVec scales by Drone.deltatime, while this
		// threshold uses the smoothed delta.
		while (diff.magnitude > attackSpeed*Globals.getSmoothDeltaTime()) {
			yield return null;
			aVec = diff.normalized * attackSpeed * Drone.deltatime;
			// Guards the division below against a zero-length path.
			if(target == startCoords)
				weight = 0;
			else weight = 1 - (boss.coordinates - startCoords).magnitude  / (target - startCoords).magnitude;
			boss.addToAbstractCoordinates (weight*startVec + (1-weight)*aVec,false);
			diff = target - boss.coordinates;
		}
	}

	public override IEnumerator returnFromAttack() {
		// After move's rotation, targets[1] is the point just flown to, so the wasp returns there,
		// for example (40,30).
		Vector2 target = targets [1];
		IEnumerator gen = attackAnimation (target - boss.coordinates, target);
		while (gen.MoveNext ())
			yield return null;
		calmDown ();
		yield return null;
	}

	public override void startAttack () {
		Dictionary<string, float> props = boss.animator.props;
		boss.animator.reset ();
		props ["rowNum"] = 0;
		boss.animator.setStaticProps ();
		boss.animator.resume ();
		// Tints the first child's material opaque white before the base attack begins.
		boss.gameObject.transform.GetChild (0).gameObject.renderer.material.SetColor ("_Color", new Color (1, 1, 1, 1.0f));
		base.startAttack ();
	}

	public virtual void calmDown() {
		Dictionary<string,float> props=boss.animator.props;
		boss.animator.reset ();
		props ["rowNum"] = 0;
		boss.animator.setStaticProps ();
		boss.animator.resume ();
		boss.enraged = false;
		// Rebuilds the list as [move, idle]. idle's callback inserts received nodes in front,
		// while move's callback replaces slot 0.
		boss.actions = new List<ActionNode> ();
		boss.actions.Add (new ActionNode ("idle", idleLoop,delegate(ActionNode action) {
			boss.actions.Insert(0, action);
		}));
		boss.actions.Insert (0,new ActionNode ("move",move,delegate(ActionNode action) {
			boss.actions[0] = action;
		}));
	}

	private IEnumerator idleLoop(ActionNode action) {
		// Never completes; it only yields once per frame.
		while(true)
			yield return null;
	}
}
