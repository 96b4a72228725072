/*
 * A variant of the first laser behaviour with lower side targets and a different sound. move skips
 * the travel and starts the attack at once. The attack flies to (0,31), turns invincibility off
 * and fires one "shootmove" sweep. Afterwards slot 0 is set to this class's own move instead of
 * rotating boss.behaviours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 using UnityEngine;

[Serializable]
public class PewPewBehaviourTwo : PewPewBehaviourOne {
	/// <summary>
	/// base.init finds and hides the laser, and then the targets and sound set there are replaced.
	/// </summary>
	override public BossBehaviour init(AlienEndboss boss) {
		base.init(boss);

		targets = new List<Vector2>();
		targets.Add(new Vector2(40f, 15f));
		targets.Add(new Vector2(-40f, 15f));
		laserSound = "endgegner_6_laser_3";
		
		return this;
	}
	
	override public IEnumerator move(ActionNode action) {
		
		this.startAttack();
		
		yield return null;
	}

	override public void startAttack() {
		boss.actions.Insert(0, new ActionNode("pewpew", shootMovingLaser));
	}

	private IEnumerator shootMovingLaser(ActionNode action) {
		var target = new Vector2(0, 31);
		boss.setMeInvincible(true);
		while ((this.boss.coordinates - target).magnitude >= Globals.getSmoothDeltaTime() * this.movingSpeed * 2) {
			this.boss.addToAbstractCoords((target - this.boss.coordinates).normalized * Globals.getSmoothDeltaTime() * this.movingSpeed * 2);
			yield return null;
		}
		this.boss.addToAbstractCoords(target - this.boss.coordinates);
		// Unlike the parent, the boss can be hurt while this sweep plays.
		boss.setMeInvincible(false);
		activateLaser();
		Globals.playClipByName (boss.gameObject.transform.GetChild(0).gameObject, laserSound);
		effects (true);
		laser.animation.Play("shootmove");
		while (laser.gameObject.animation.IsPlaying("shootmove")) yield return null;
		effects(false);
		deactivateLaser();
		
		// this.move here is this class's override, so running it queues another shootMovingLaser.
		boss.actions[0] = new ActionNode ("move", this.move, delegate(ActionNode a) {
			boss.actions[0] = a;
		});
		yield return null;
	}

}
