/*
 * Runs a Unity boss fight as a chain of coroutine-driven action nodes held at actions[0]. init
 * finds two eye colliders, six arm colliders and the stinger by object name and routes their hit
 * callbacks into hitEyeRoutine and treffer. It then queues a sleep node that loops until a "stop"
 * event clears first. Hitting both eyes enrages the boss, which opens a group of arms to damage
 * until the rage ends, and destroyed arms lower hitpoints. At 2 and then 1 hitpoints the fight
 * moves on to the almost-dead and dying nodes, while the idle node keeps launching stab attacks
 * aimed at Frogo's position.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

// class for the second boss in level 2
[Serializable]
public class LevelTwoBoss : Boss {
	
	public GameObject bossObject;
	
	/// <summary>
	/// Cleared while the sleep node runs and cleared by the "stop" listener; sleepRoutine keeps
	/// looping its idle animation until it becomes false.
	/// </summary>
	public Boolean stoplaughing;
	public int myEnemies;
	public Boolean first;
	/// <summary>
	/// True only while the stinger's local z is above 20 during a stab; idle, hit and almost-dead
	/// transitions reset it.
	/// </summary>
	public Boolean isSchlaging;
	
	public Dictionary<string, SecondBossCollider> eyes;
	public Dictionary<int, SecondBossCollider> arms;
	public SecondBossStachel stachel;
	
	/// <summary>
	/// Counts eye hits since the last enrage; hitEyeRoutine enrages and resets it to 0 once it
	/// reaches 2.
	/// </summary>
	public int eyesShut;
	/// <summary>
	/// Set by enrage; idleRoutine clears it once four seconds have passed since enrageStart, and
	/// trefferRoutine clears it once hitpoints drop to 2.
	/// </summary>
	public Boolean raging;
	
	public int maxHitPoints;
	public float enrageStart;
	
	/// <summary>
	/// Arm transforms that trefferRoutine mixed into the "ohne" animations after destroying that
	/// arm.
	/// </summary>
	public List<Transform> mixinList;
	
	/// <summary>
	/// Starts as the sidekick's speech call; hitEyeRoutine swaps it for a no-op after first use, so
	/// the "slapHands" line is spoken only once.
	/// </summary>
	public Action<string> sayFun;
	
	// constructor
	public LevelTwoBoss() {
		sayFun = Sidekick.getInstance().appearSayDisappear;
	}
	
	public virtual void clearMixinList() {
		mixinList = new List<Transform>();
	}
	
	// init method
	public override void init(GameObject g) {
		base.init(g);
		bossObject = g;
		// Six hitpoints map onto the phases in treffer: above 2 arms are knocked out one by one,
		// at 2 one more arm starts the almost-dead phase, and at 1 the final arm kills the boss.
		hitpoints = 6;
		maxHitPoints = 6;
		collisionRadius = 12f;
		stoplaughing = false;	// stop rammen after laughing
		enrageStart = 0f;	// when enrage started
		
		// When "stop" fires, clearing first ends sleepRoutine's loop and the boss wakes.
		Observer.getInstance().registerListener("stop",this,delegate(){
													first = false;
													Observer.getInstance().fireEvent( "flyAway" );});
		myEnemies = 0;
		first = true;
		isSchlaging = false;
		eyesShut = 0;
		raging = false;
		points = 50;
		Globals.enemyCounter -= points;
		
		eyes = new Dictionary<string, SecondBossCollider>();
		
		eyes["links"] = (SecondBossCollider) GameObject.Find("Augapfel_root_rechts").transform.GetComponent(typeof(SecondBossCollider));
		eyes["rechts"] = (SecondBossCollider) GameObject.Find("Augapfel_root_links").transform.GetComponent(typeof(SecondBossCollider));
		
		arms = new Dictionary<int, SecondBossCollider>();
		arms[1] = (SecondBossCollider) GameObject.Find("hand_rechts_oben").transform.GetComponent(typeof(SecondBossCollider));
		arms[2] = (SecondBossCollider) GameObject.Find("hand_links_oben").transform.GetComponent(typeof(SecondBossCollider));
		arms[3] = (SecondBossCollider) GameObject.Find("hand_rechts_mitte").transform.GetComponent(typeof(SecondBossCollider));
		arms[4] = (SecondBossCollider) GameObject.Find("hand_links_mitte").transform.GetComponent(typeof(SecondBossCollider));
		arms[5] = (SecondBossCollider) GameObject.Find("hand_rechts_unten").transform.GetComponent(typeof(SecondBossCollider));
		arms[6] = (SecondBossCollider) GameObject.Find("hand_links_unten").transform.GetComponent(typeof(SecondBossCollider));
		
		stachel = (SecondBossStachel) GameObject.Find("kollision").transform.GetComponent(typeof(SecondBossStachel));
		
		if(mixinList == null) {
			mixinList = new List<Transform>();
		}
		
		// Animations ending in "_ohne" also drive the stinger transform on layer 4, so they blend
		// over the full-body clips.
		foreach(AnimationState anim in (Animation) gameObject.GetComponentInChildren(typeof(Animation))) {
			if(anim.name.EndsWith("_ohne")) {
				anim.AddMixingTransform(stachel.gameObject.transform);
				anim.layer = 4;
			}
		}
		
		// The cast to bool uses Unity's object test, which is false when the find returned
		// nothing. j copies i so that each hit callback refers to its own arm rather than the
		// shared loop variable. Arms start invincible; enrage opens them to hits.
		for(int i = 6; i >= 1; i--) {
			if((bool) arms[i]) {
				int j = i;
				arms[i].fun = new ActionCallable(delegate(){
					arms[j].instance.hit = true;
					Smash.getInstance().show(1f);
					Smash.getInstance().playSound("hit_zwischengegner");
					treffer(arms[j].instance);
				});
				arms[i].instance.setFun( arms[i].fun );
				arms[i].instance.init( arms[i].gameObject );
				arms[i].instance.setActive(true);
				arms[i].instance.setInvincibility(true);
			} else {
				if(Globals.debug()) {
					Debug.LogError( "SecondBoss Arm not found: " + i );
				}
			}
		}
		
		SecondBossCollider current = null;
		
		// Each eye's hit callback stops the stab and sends a "hitEye" node. The completion
		// delegate keeps that node as actions[0] only if its label is still "hitEye".
		foreach( string pos in eyes.Keys) {
			current = eyes[pos];
			current.instance.setActive(true);
			eyes[pos].instance.setInvincibility(true);
			
			Action fun = delegate() {
							isSchlaging = false;
							Smash.getInstance().show(1f);
							Smash.getInstance().playSound("hit_zwischengegner");
							actions[0].send( new ActionNode("hitEye", delegate(ActionNode action) {
								return hitEyeRoutine(pos);
							}, delegate(ActionNode action) {
								if(action.label == "hitEye") {
									actions[0] = action;
								}
							}));
						};
			current.fun = new ActionCallable(fun);
			current.notInvincible = false;
			current.instance.setFun( current.fun );
			current.instance.init( current.gameObject );
			current.instance.setActive(true);
			current.instance.setInvincibility(true);
		}
		
		
		// The idle node becomes the base of the chain. Its second delegate clears the stab flags
		// and reinserts the node at the front of actions.
		actions[0] = new ActionNode(
						"idle",
						delegate(ActionNode action) {
							return idleRoutine(action);
						},
						delegate(ActionNode action) {
							isSchlaging = false;
							stachel.instance.schlaging = false;
							actions.Insert(0, action);
						}
					);
		
		
		// sets action to idle when frogo wakes the boss
		Observer.getInstance().registerListener("stop",this,delegate(){
													first = false;
													Observer.getInstance().fireEvent( "flyAway" );});
		// The sleep node is sent to the idle node, so the fight opens asleep.
		actions[0].send(
			new ActionNode(
				"sleep",			// label
				delegate(ActionNode action) {	// function
					return sleepRoutine(action);
				}
			)
		);
		
		// Every animation ending in "ohne" goes to layer 4 and all others to layer 2, so the
		// "ohne" clips override the full-body ones.
		foreach(AnimationState anim in (Animation) gameObject.GetComponentInChildren(typeof(Animation))) {
			if(anim.name.EndsWith("ohne")) {
				anim.layer = 4;
				foreach(Transform t in mixinList) {
					anim.AddMixingTransform(t);
					anim.RemoveMixingTransform(t);
				}
			} else {
				anim.layer = 2;
			}
		}
		
		mixinList = new List<Transform>();
		isSchlaging = false;
		stachel.instance.schlaging = false;
		// The base "ohne" clip plays on layer 3 with the stinger mixed in.
		gameObject.animation["ohne"].AddMixingTransform(stachel.gameObject.transform);
		gameObject.animation["ohne"].layer = 3;
		gameObject.animation.Play("ohne");
	}
	
	/// <summary>
	/// Runs until replaced. Without rage it runs one stechen attack to its end, frame by frame, and
	/// repeats. During rage it plays idle until four seconds after enrageStart, then ends the rage,
	/// makes the eyes hittable again and makes all six arms invincible again.
	/// </summary>
	private IEnumerator idleRoutine(ActionNode action) {
		while( true ) {
			if( !raging ) {
				IEnumerator stab = stechen();
				while( stab.MoveNext() ) {
					yield return null;
				}
				
				stachel.instance.schlaging = false;
				isSchlaging = false;
			} else {
				stachel.instance.schlaging = false;
				isSchlaging = false;
				
				if( enrageStart+4 > Time.time ) {
					IEnumerator idle = playAnim("idle");
					while( idle.MoveNext() ) {
						yield return null;
					}
				} else {
					raging = false;
					eyes["links"].instance.setInvincibility(false);
					eyes["rechts"].instance.setInvincibility(false);
					for( int i = 6; i >= 1; i-- ) {
						arms[i].instance.setInvincibility(true);
					}
					yield return null;
				}
			}
		}
	}
	
	/// <summary>
	/// Loops the full-body idle animation, keeping both eyes invincible, until first is cleared. It
	/// then stops the looping sleep sound, plays the shout and makes both eyes hittable.
	/// </summary>
	private IEnumerator sleepRoutine(ActionNode action) {
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_1", true);
		
		while( first ) {
			eyes["rechts"].instance.setInvincibility(true);
			eyes["links"].instance.setInvincibility(true);
			
			gameObject.animation.Play( "idle_alle", PlayMode.StopAll );
			while( gameObject.animation.isPlaying ) {
				yield return null;
			}
		}
		
		Globals.stopClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_1");
		
		Frogo.getMe().meSays( "walt_boss_2_1" );
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_2");
		gameObject.animation.Play("idle_anschreien_alle", PlayMode.StopAll);
		
		while( gameObject.animation.isPlaying ) {
			yield return null;
		}
		
		Sidekick.getInstance().appearSayDisappear( "eye2" );
		eyes["rechts"].instance.setInvincibility(false);
		eyes["links"].instance.setInvincibility(false);
		
		gameObject.animation.Play( "ohne" );
		
		
		yield return null;
	}
	
	/// <summary>
	/// The eye just hit becomes invincible, and the reaction clip and animation use the opposite
	/// side's name. For example, pos "rechts" plays "treffer_auge_links". The second eye hit
	/// triggers enrage.
	/// </summary>
	private IEnumerator hitEyeRoutine(string pos) {
		eyesShut = eyesShut + 1;
		eyes[pos].instance.setInvincibility(true);
		string rep = pos == "rechts" ? "links" : "rechts";
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_eye_" + rep);
		IEnumerator anim = playAnim("treffer_auge_" + rep);
		while( anim.MoveNext() ) {
			yield return null;
		}
		
		if( eyesShut == 2 ) {
			sayFun("slapHands");
			sayFun = delegate(string label) { };
			eyesShut = 0;
			enrage();
		}
	}
	
	
	public virtual void treffer(SecondBossCollidable arm) {
		
		// The cast applies to hitpoints before dividing, so the division is in floats. At 6/6,
		// 4-3=1 gives tier 1 and a spawn time of 4/1.25=3.2. At 3/6, 4-1.5=2.5 floors to tier 2,
		// giving 4/1.5625=2.56. At 2/6, tier 3 gives about 2.05. Lower hitpoints mean faster enemy
		// spawns.
		int tier = Mathf.FloorToInt(4 - (float) hitpoints/maxHitPoints * 3);
		
		EnemyProbMap epm = SpawnerProperties.getInstance().levelEnemyMap["0209"];
		
		if(Globals.debug()) {
			Debug.Log(4 / Mathf.Pow(1.25f, tier));
		}
		
		epm.avgEnemySpawnTime = 4 / Mathf.Pow(1.25f, tier);
		
		
		// Above 2 hitpoints, arm damage is applied inside trefferRoutine. At exactly 2 it is
		// applied here, and the arm's destruction disables both eyes and starts the almost-dead
		// phase. At 1 or less, only an active arm can take the final hit.
		if( hitpoints > 2 ) {
			
			actions[0].send( new ActionNode(
				"treffer",
				delegate(ActionNode action) {
					return trefferRoutine(arm);
				}
			));
			
		} else if( hitpoints > 1 ) {
			
			arm.hitpoints = arm.hitpoints - 1;
			
			if(arm.hitpoints <= 0) {
				arm.setActive(false);
				if(arm.healthBar != null) {
					arm.healthBar.GetComponent<HealthbarBehaviour>().hide();
				}
				eyes["links"].instance.setActive(false);
				eyes["rechts"].instance.setActive(false);
				
				actions[0].send( new ActionNode(
					"almost dead",
					delegate(ActionNode action) {
						return almostDeadRoutine(arm);
					},
					delegate(ActionNode action) {
						isSchlaging = false;
						actions[0] = action;
					}
				));
			}
			
		} else {
			
			// we are here if the arms are down
			if( arm.active ) {
				
				arm.hitpoints = arm.hitpoints - 1;
				
				if(arm.hitpoints <= 0) {
					
					actions[0].send( new ActionNode(
						"dieing",
						delegate(ActionNode action) {
							return dieingRoutine(arm);
						},
						delegate(ActionNode action) {
						
						}
					));
				}
				
			}
		}
	}
	
	/// <summary>
	/// Destroying an arm mixes its transform into the "ohne" clips and retracts it with "einziehen"
	/// on layer 5, masked to that arm alone. This costs the boss one hitpoint. From 6 it takes four
	/// arms to reach 2, which is when the eyes reopen for the next enrage, and that enrage unlocks
	/// arms 1 and 2.
	/// </summary>
	private IEnumerator trefferRoutine(SecondBossCollidable arm) {
		arm.hitpoints = arm.hitpoints - 1;
		
		if(arm.hitpoints <= 0) {
			
			foreach(AnimationState anim in (Animation) gameObject.GetComponentInChildren(typeof(Animation))) {
				if(anim.name.EndsWith("ohne")) {
					anim.AddMixingTransform(arm.parent.transform);
					mixinList.Add(arm.parent.transform);
				}
			}
			
			arm.setActive(false);
			if(arm.healthBar != null) {
				arm.healthBar.GetComponent<HealthbarBehaviour>().hide();
			}
			
			hitpoints = hitpoints - 1;
			gameObject.animation["einziehen"].layer = 5;
			gameObject.animation["einziehen"].AddMixingTransform(arm.parent.transform);
			
			Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_8");
			gameObject.animation.Play("einziehen");
			while(gameObject.animation.IsPlaying("einziehen")) {
				yield return null;
			}
			gameObject.animation["einziehen"].RemoveMixingTransform(arm.parent.transform);
			if(hitpoints <= 2) {
				raging = false;
				
				eyes["links"].instance.setInvincibility(false);
				eyes["rechts"].instance.setInvincibility(false);
			}
		}
		
		yield return null;
	}
	
	private IEnumerator almostDeadRoutine(SecondBossCollidable arm) {
		// The side name comes from the arm parent's name with "arm_" and "_oben_01" removed; for
		// example, "arm_links_oben_01" gives "links".
		string id = arm.parent.name.Replace("arm_", string.Empty).Replace("_oben_01", string.Empty);
		
		hitpoints = hitpoints - 1;
		
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_8");
		gameObject.animation.Play("treffer_hand_"+id, PlayMode.StopAll);
		while(gameObject.animation.IsPlaying("treffer_hand_"+id)) {
			yield return null;
		}
		
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_9", true);
		
		// After the hit animation, the looping idle uses the other side. It alternates the "1" and
		// "2" clips until another node replaces this one.
		id = id == "links" ? "rechts" : "links";
		
		while(true) {
			gameObject.animation.Play("idle_last_"+id+"1", PlayMode.StopAll);
			while(gameObject.animation.IsPlaying("idle_last_"+id+"1")) {
				yield return null;
			}
			gameObject.animation.Play("idle_last_"+id+"2", PlayMode.StopAll);
			while(gameObject.animation.IsPlaying("idle_last_"+id+"2")) {
				yield return null;
			}
		}
	}
	
	/// <summary>
	/// Plays the sinking animation, resets the spawn time to 3 and removes the boss. It then yields
	/// forever, so the node never finishes on its own.
	/// </summary>
	private IEnumerator dieingRoutine(SecondBossCollidable arm) {
		arm.setActive(false);
		if(arm.healthBar != null) {
			arm.healthBar.GetComponent<HealthbarBehaviour>().hide();
		}
		
		string id =  arm.parent.name.Replace("arm_", string.Empty).Replace("_oben_01", string.Empty);
		
		Globals.stopClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_9");
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_10");
		
		gameObject.animation.Play("treffer_hand_"+id+"_absaufen", PlayMode.StopAll);
		while(gameObject.animation.isPlaying) { yield return null; }
		
		EnemyProbMap epm = SpawnerProperties.getInstance().levelEnemyMap["0209"];
		epm.avgEnemySpawnTime = 3;
		
		die();
		
		while(true) {yield return null;}
	}
	
	/// <summary>
	/// With more than 2 hitpoints, arms 6 down to 3 become hittable; otherwise only arms 2 and 1.
	/// </summary>
	public virtual void enrage() {
		raging = true;
		enrageStart = Time.time;
		if( hitpoints > 2 ) {
			for( int i = 6; i > 2; i-- ) {
				arms[i].instance.setInvincibility(false);
			}
		} else {
			for( int i = 2; i > 0; i-- ) {
				arms[i].instance.setInvincibility(false);
			}
		}
	}
	
	// start attacking
	public override void startAttack() {
		
	}
	
	public virtual IEnumerator stechen() {
		
		// While paused, the attack yields one frame and ends, and idleRoutine simply starts
		// another.
		if( Globals.paused ) {
			yield return null;
			yield break;			
		}
		
		string id = null;
		
		if( !raging ) {
			id = "mitte";
			
			// Without rage the stab aims at Frogo's side. With standardCoords.x at 0, an x of 15
			// gives "rechts", -15 gives "links" and 5 gives "mitte". During rage, Range(0,3) picks
			// one of the three at random because its integer maximum is exclusive.
			float mindist = 12;
			
			if(Frogo.getMe().coordinates.x > Frogo.getMe().standardCoords.x +mindist) {
				id = "rechts";
			}
			if(Frogo.getMe().coordinates.x < Frogo.getMe().standardCoords.x -mindist) {
				id = "links";
			}
			
		} else {
			List<string> positions = new List<string>();
			positions.Add("mitte");
			positions.Add("links");
			positions.Add("rechts");
			
			id = positions[UnityEngine.Random.Range(0,3)];
		}
		
		if( id == "mitte") {
			// Side stabs get a larger hit radius (42) than the middle stab (15).
			stachel.instance.collisionRadius = 15;
		} else {
			stachel.instance.collisionRadius = 42;
		}
		
		gameObject.animation.Play("stechen_"+id+"_alle", PlayMode.StopSameLayer);
		gameObject.animation.Play("stechen_"+id+"_ohne", PlayMode.StopSameLayer);
		
		AnimationState anim = gameObject.animation["stechen_"+id+"_alle"];
		
		Globals.playClipByName(bossObject.transform.Find("root").gameObject, "endgegner2_"+id);
		
		while( gameObject.animation.IsPlaying("stechen_"+id+"_alle") ) {
			
			// The stinger counts as striking only while it is pushed past local z 20.
			if( stachel.gameObject.transform.localPosition.z > 20 ) {
				isSchlaging = true;
				stachel.instance.schlaging = true;
			} else {
				isSchlaging = false;
				stachel.instance.schlaging = false;
			}
			
			if( Globals.paused ) {
				yield return null;
				yield break;			
			}
			
			yield return null;
		}
		
		yield return null;
	}
	
	/// <summary>
	/// Repeats stechen without end, waiting out each attack one frame at a time.
	/// </summary>
	public virtual IEnumerator animate(ActionNode action) {
		
		while( true ) {
			
			IEnumerator stab = stechen();
			while( stab.MoveNext() ) {
				yield return null;
			}	
			
		}	
	}

	// get copy of this drone
	public override Drone getNew() {
		return new LevelTwoBoss();
		
	}

	// get damage
	public override int getDamage() {
		return (int) damage;
	}

	// drone was destroyed
	public override void die() {
		Globals.addToHighscore( points );
		showPoints();
		dieHard();
	}
	
	// remove drone
	public override void dieHard() {
		// Removes the first child object from the global enemy list, then registers the object for
		// removal and destroys it.
		Observer.getInstance().fireEvent("IntermediateEnemyDied");
		Frogo.getMe().meSays("walt_boss_2_2");
		Globals.enemies.Remove(gameObject.transform.GetChild(0).gameObject);
		StringInstanceMap.registerObjectForRemoval(gameObject);
		UnityEngine.Object.Destroy(gameObject);
	}

	// triggers when this drone hits frogo
	public override void doHitMe() {
	}

	// survived a hit with bomb
	public override void survivedAHit() {
	}

	// triggers when a bad collectible hits frogo
	public override void badHitMe() {
	}
	
	public virtual IEnumerator playAnim(string name) {
		return playAnim( name, true );
	}
	
	/// <summary>
	/// Starts the "_alle" and "_ohne" variants together, each stopping only its own layer, and
	/// waits only for "_alle" to end.
	/// </summary>
	public virtual IEnumerator playAnim(string name, bool suf) {
		
		gameObject.animation.Play( name+"_alle", PlayMode.StopSameLayer );
		gameObject.animation.Play( name+"_ohne", PlayMode.StopSameLayer );
		
		while(gameObject.animation.IsPlaying(name+"_alle")) {
			yield return null;
		}
	}
	
}
