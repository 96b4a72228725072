/*
 * Runs one boss attack pattern, a laser volley. init must run first: it finds the laser object,
 * hides it, and sets up the two side targets and the sound clip. move flies the boss to the next
 * side target in turn, then startAttack puts a shooting action at the front of boss.actions. That
 * action moves the boss to (0,31), fires three laser sweeps while the boss is invincible, and then
 * hands over to the next entry in boss.behaviours.
 */
using System;
using System.Collections;
using System.Collections.Generic;
 using UnityEngine;

[Serializable]
public class PewPewBehaviourOne : BossBehaviour {
	public GameObject laser;
	public String laserSound;

	/// <summary>
	/// The laser methods and move use laser, boss and targets, so this has to run before any of
	/// them.
	/// </summary>
	override public BossBehaviour init(AlienEndboss boss) {
		base.init(boss);
		laser = GameObject.Find ("AdamsLaser");
		// The fight begins with the beam hidden and its colliders switched off.
		deactivateLaser();

		targets = new List<Vector2> ();
		targets.Add (new Vector2 (40f, 30f));
		targets.Add (new Vector2 (-40f, 30f));
		laserSound = "endgegner_6_laser_1";

		return this;
	}
	
	/// <summary>
	/// Stops the clip, turns off every LaserCollider under the laser, sets both beam halves to
	/// alpha 0 and puts the boss animator back on row 0.
	/// </summary>
	virtual public void deactivateLaser() {
		Globals.stopClipByName (boss.gameObject.transform.GetChild(0).gameObject, laserSound);
		foreach(LaserCollider l in laser.GetComponentsInChildren(typeof(LaserCollider))) {
			l.instance.setActive(false);
		}
		float laser_alpha = 0;
		// Color is a struct, so the copy is changed and then assigned back to the material.
		Color laser_links_color = laser.transform.FindChild ("laser_links").renderer.material.color;
		laser_links_color.a = laser_alpha;
		laser.transform.FindChild ("laser_links").renderer.material.color = laser_links_color;
		laser_alpha = 0;
		Color laser_rechts_color = laser.transform.FindChild ("laser_rechts").renderer.material.color;
		laser_rechts_color.a = laser_alpha;
		laser.transform.FindChild ("laser_rechts").renderer.material.color = laser_rechts_color;
		var props = boss.animator.props;
		boss.animator.reset ();
		props ["rowNum"] = 0;
		boss.animator.setStaticProps ();
		boss.animator.resume ();
		effects (false);
	}
	
	/// <summary>
	/// Does the reverse of deactivateLaser: animator row 3, colliders on, and both beam halves at
	/// alpha 1.
	/// </summary>
	virtual public void activateLaser() {
		var props = boss.animator.props;
		boss.animator.reset ();
		props ["rowNum"] = 3;
		boss.animator.setStaticProps ();
		boss.animator.resume ();

		foreach (LaserCollider l in laser.GetComponentsInChildren(typeof(LaserCollider))) {
			l.instance.setActive(true);
		}
		float laser_alpha = 1f;
		Color laser_links_color = laser.transform.FindChild ("laser_links").renderer.material.color;
		laser_links_color.a = laser_alpha;
		laser.transform.FindChild ("laser_links").renderer.material.color = laser_links_color;
		laser_alpha = 1f;
		Color laser_rechts_color = laser.transform.FindChild ("laser_rechts").renderer.material.color;
		laser_rechts_color.a = laser_alpha;
		laser.transform.FindChild ("laser_rechts").renderer.material.color = laser_rechts_color;
	}
	
	/// <summary>
	/// Nothing happens here. shootLaser calls it with true while each sweep plays and with false
	/// after each one.
	/// </summary>
	virtual public void effects(bool b) {
		if (b) {
		}
	}
	
	virtual public void calmDown() {
	}
	
	override public IEnumerator move(ActionNode action) {
		// Rotates the list. With (40,30) and (-40,30), the first call heads for (40,30) and moves
		// it to the back, so the next call heads for (-40,30).
		var target = targets[0];
		targets.RemoveAt(0);
		targets.Add(target);
		
		// Each frame moves twice the stop distance toward the target, and the position is not
		// snapped to the exact point afterwards.
		while ((this.boss.coordinates - target).magnitude >= Globals.getSmoothDeltaTime() * movingSpeed) {
			this.boss.addToAbstractCoords((target - this.boss.coordinates).normalized * Globals.getSmoothDeltaTime() * movingSpeed * 2);
			yield return null;
		}
		
		this.startAttack();
		
		yield return null;
	}

	override public void startAttack() {
		// Index 0 puts the laser attack ahead of any actions already queued.
		boss.actions.Insert(0, new ActionNode("pewpew", shootLaser));
	}

	private IEnumerator shootLaser(ActionNode action) {
		var target = new Vector2(0, 31);
		boss.setMeInvincible(true);
		while ((this.boss.coordinates - target).magnitude >= Globals.getSmoothDeltaTime() * this.movingSpeed * 2) {
			this.boss.addToAbstractCoords((target - this.boss.coordinates).normalized * Globals.getSmoothDeltaTime() * this.movingSpeed * 2);
			yield return null;
		}
		// Once the remaining distance is under one step, this moves the boss the rest of the way,
		// so the beam fires from exactly (0,31).
		this.boss.addToAbstractCoords(target - this.boss.coordinates);
		activateLaser();
		// There are three sweeps (shoot, shootdiag, shoot). Each restarts the sound and waits
		// until its animation stops playing.
		Globals.playClipByName (boss.gameObject.transform.GetChild(0).gameObject, laserSound);
		effects (true);
		laser.animation.Play("shoot");
		while (laser.gameObject.animation.IsPlaying("shoot")) yield return null;
		effects(false);
		Globals.playClipByName (boss.gameObject.transform.GetChild(0).gameObject, laserSound);
		effects (true);
		laser.animation.Play("shootdiag");
		while (laser.gameObject.animation.IsPlaying("shootdiag")) yield return null;
		effects(false);
		Globals.playClipByName (boss.gameObject.transform.GetChild(0).gameObject, laserSound);
		effects (true);
		laser.animation.Play("shoot");
		while (laser.gameObject.animation.IsPlaying("shoot")) yield return null;
		effects(false);
		
		deactivateLaser();
		boss.setMeInvincible(false);
		
		// Moves the front behaviour to the back so the next behaviour in the list gets the next
		// turn.
		var temp = boss.behaviours[0];
		boss.behaviours.RemoveAt(0);
		boss.behaviours.Add(temp);
		// Overwrites the pewpew action in slot 0 with a move that calls boss.move. The delegate
		// writes the node it receives back into slot 0.
		boss.actions[0] = new ActionNode ("move", boss.move, delegate(ActionNode a) {
			boss.actions[0] = a;
		});
		yield return null;
	}

	/// <summary>
	/// A hit turns off the beam visuals, the colliders and the sound.
	/// </summary>
	override public void gotHit() {
		deactivateLaser();
	}
	
}
