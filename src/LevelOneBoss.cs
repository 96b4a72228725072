/*
 * Drives the level-one boss as a chain of coroutine actions. It sleeps until a "stop" event,
 * wakes, and laughs behind its shield. It then repeats two arm strikes followed by a short window
 * in which it can be hit. Each hit costs one of four hitpoints, plays a flinch and spawns a round
 * of minions through burp animations. The boss laughs, shielded, until the "dieHard" events
 * counted in myEnemies bring it to zero, then strikes again. Control passes between coroutines by
 * replacing actions[0], or by sending a node whose handler accepts only one label.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Linq;
using System.Collections.Generic;
using ICallable = Boo.Lang.ICallable;

[Serializable()]
public class LevelOneBoss : Boss
{

	public GameObject bossObject;
	public bool stoplaughing;

	/// <summary>
	/// Count of spawned minions still alive: raised by spawnSomething, lowered once per "dieHard"
	/// event, and checked by laughing to end the laugh loop.
	/// </summary>
	public int myEnemies;
	/// <summary>
	/// Keeps sleeping in its snore loop; the "stop" listener clears it, which lets the boss wake.
	/// </summary>
	public bool first;

	/// <summary>
	/// True only while the main strike animation of schlagen is playing, between its start and end
	/// animations.
	/// </summary>
	public bool isSchlaging;

	public GameObject healthBar;
	public GameObject me;

	public GameObject shield;
	public SpriteAnimator shieldAnimator;

	/// <summary>
	/// Called once with "eye" after the first strike, then replaced with a no-op, so later strikes
	/// say nothing.
	/// </summary>
	public ICallable sayFun;
	
	public LevelOneBoss () : base() {
		sayFun = callable(new Action<string>(Sidekick.getInstance().appearSayDisappear));
	}

	/// <summary>
	/// Adapts a delegate to the Boo ICallable interface by forwarding the argument array to
	/// DynamicInvoke, so the array must match the delegate's parameter count and types or the
	/// invoke throws.
	/// </summary>
	private sealed class DelegateCallable : ICallable
	{
		private readonly Delegate target;

		public DelegateCallable(Delegate target)
		{
			this.target = target;
		}

		public object Call(object[] args)
		{
			return target.DynamicInvoke(args);
		}
	}

	private static ICallable callable(Delegate target)
	{
		return new DelegateCallable(target);
	}

	/// <summary>
	/// The shield's properties are stored before its AnimateMe animator is read, and the shield
	/// starts hidden until startlaughing shows it.
	/// </summary>
	public override void init (GameObject g) 
	{
		shield = GameObject.Find("firstbossschutzschild");
		setShieldProperties();
		shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		toggleShield(false);

		base.init(g);
		bossObject = gameObject.transform.parent.gameObject;
		// Four hitpoints give three survived hits (3, 2, 1 left), each spawning a round, and a
		// fourth hit that calls die.
		maxHitpoints = 4;
		hitpoints = (int)maxHitpoints;
		
		collisionRadius = 12;
		points = 50;
		Globals.enemyCounter -= points;
		stoplaughing = false;
		
		// The "stop" handler only ends the sleep loop and fires "flyAway"; the wake-up sequence
		// itself runs inside sleeping.
		Observer.getInstance().registerListener ("stop",
     											this, 
												callable(new Action(() => {
													first = false;
													Observer.getInstance().fireEvent("flyAway");
												})));
		
		myEnemies = 0;
		
		first = true;
		
		isSchlaging = false;
		
		setMeInvincible(true);


		
		// The handler swaps an incoming node into actions[0] only when its label is "laugh", so
		// the sleep action gives way to startlaughing and to nothing else.
		actions[0].send( new ActionNode("sleep", callable(new Func<ActionNode, IEnumerator>(sleeping)), callable(new Action<ActionNode>((ActionNode action) => {
			if(action.label == "laugh")
				actions[0] = action;
		}))));
	}

	internal IEnumerator sleeping(ActionNode action)
	{
		Globals.playClipByName(gameObject, "schnarchen_endgegner_01", true);
		// The sleep animation replays as a loop, and first is checked only between full
		// playthroughs, so waking waits for the current one to finish.
		while(first) {
			gameObject.animation.Play("schlafen", PlayMode.StopAll);
			while(gameObject.animation.isPlaying) yield return null;
		}
		gameObject.animation.Play("erwachen", PlayMode.StopAll);
		Globals.stopClipByName (gameObject, "schnarchen_endgegner_01");
		// The sidekick's appearance is nested in Frogo's speech callback, and its exit is nested
		// in its own speech callback, so the three happen in order while the wake animation plays.
		Frogo.getMe().meSays("walt_boss_1_1", callable(new Action(() => {
			Sidekick.getInstance().appear(true);
			Sidekick.getInstance().meSays("slappingHand", callable(new Action(() => { 
				// The sidekick's action list is cleared and given an idle node that yields
				// forever; its handler inserts any later node at index 0 ahead of the idle one.
				Sidekick.getInstance().actions.Clear();
				Sidekick.getInstance().disappear(true);
				Sidekick.getInstance().actions[0].send(new ActionNode("idle",
					callable(new Func<ActionNode, IEnumerator>(sidekickIdle)),
					callable(new Action<ActionNode>((ActionNode action2) => {
						Sidekick.getInstance().actions.Insert(0, action2);
					}))));
			})));
		})));
		Globals.playClipByName(gameObject, "erwachen_endgegner_01");
		while(gameObject.animation.isPlaying) yield return null;

		startlaughing();

		yield return null;
	}

	internal IEnumerator sidekickIdle(ActionNode action)
	{
		while(true) yield return null;
	}

	public override void startAttack(){
	}


	/// <summary>
	/// Puts the boss back into its invincible, shielded state before laughing; this is called both
	/// after waking and after each burp round.
	/// </summary>
	public virtual void startlaughing() {
		isSchlaging = false;
		setMeInvincible(true);
		toggleShield(true);
		actions[0].send (new ActionNode("laugh", callable(new Func<ActionNode, IEnumerator>(laughing))));
	}

	internal IEnumerator laughing(ActionNode action)
	{
		// With myEnemies already zero, the laugh plays once before the loop ends; with minions
		// alive, it repeats until their deaths bring the count to zero or below.
		while (!stoplaughing) {
			gameObject.animation.Play("laugh", PlayMode.StopAll);
			Globals.playClipByName(gameObject, "fieses_lachen_endgegner_01");
			while (gameObject.animation.isPlaying)
				yield return null;
			if (myEnemies <= 0) {
				// Clamped to zero because the counter can go negative.
				myEnemies = 0;
				stoplaughing = true;
			}
		}
		stoplaughing = false;
		// The strike loop replaces the laugh directly, and its handler lets in only a
		// "zusammenzucken" node, silencing the eye-roll clip first.
		actions[0] = new ActionNode("animate", callable(new Func<ActionNode, IEnumerator>(animate)), callable(new Action<ActionNode>((ActionNode action2) => {
			if(action2.label == "zusammenzucken") {
				Globals.stopClipByName(gameObject, "lalala_endgegner_01");
				isSchlaging = false;
				actions[0] = action2;
			}
		})));
		yield return null;
	}


	
	public virtual IEnumerator schlagen() 
	{
		// While paused, a strike is skipped entirely after one frame rather than waiting for the
		// pause to end.
		if(Globals.paused) { yield return null; yield break; }
		string id = string.Empty;
		float mindist = 30.0f;
		// The strike side follows the player's offset from standard coordinates: more than 30 to
		// the right gives "rechts", more than 30 to the left gives "links", and anything within 30
		// leaves the middle strike (empty id).
		if(Frogo.getMe().coordinates.x > Frogo.getMe().standardCoords.x + mindist) id = "rechts"; 
		if(Frogo.getMe().coordinates.x < Frogo.getMe().standardCoords.x - mindist) id = "links"; 
		

		// The arm's colour is used as the base for both arm and chaba, and both are reset to it
		// after the windup.
		Color stdColor = gameObject.transform.Find("arm").gameObject.renderer.materials[0].color;
		Color targetColor = new Color(1.0f, 0.30980393f, 0.5137255f, 1.0f);

		float fadeStart = Time.time;
		float fadeTime = 0.5f;
		// Fades both parts toward the warning colour over 0.5 s; at 0.25 s the lerp factor is 0.5.
		while(Time.time <= fadeStart + fadeTime) {
			gameObject.transform.Find("arm").gameObject.renderer.materials[0].color = 
				Color.Lerp(stdColor, targetColor, (Time.time-fadeStart)/fadeTime);
			gameObject.transform.Find("chaba").gameObject.renderer.materials[0].color = 
				Color.Lerp(stdColor, targetColor, (Time.time-fadeStart)/fadeTime);
			yield return null;
		}

		gameObject.animation.Play("schlagen"+id+"start", PlayMode.StopAll);
		// The empty id maps to the "mitte" clip name, while the animation names just omit the
		// suffix.
		Globals.playClipByName(gameObject, "schlag_"+ (id==string.Empty ? "mitte" : id) +"_endgegner_01");
		while(gameObject.animation.isPlaying) yield return null;

		gameObject.transform.Find("arm").gameObject.renderer.materials[0].color = stdColor;
		gameObject.transform.Find("chaba").gameObject.renderer.materials[0].color = stdColor;
		
		isSchlaging = true;
		gameObject.animation.Play("schlagen"+id, PlayMode.StopAll);
		while(gameObject.animation.isPlaying) yield return null;
		
		isSchlaging = false;
		gameObject.animation.Play("schlagen"+id+"end", PlayMode.StopAll);
		while(gameObject.animation.isPlaying) yield return null;
		
		sayFun.Call(new object[] { "eye" });
		sayFun = callable(new Action<string>((string name) => {}));


		yield return null;
	}
	

	

	
	public virtual IEnumerator animate(ActionNode action)
	{
		while(true) {

			setMeInvincible(true);
			// Each strike is stepped by hand, one MoveNext per frame, so its inner yields become
			// plain frame waits.
			IEnumerator firstStrike = schlagen();
			while (firstStrike.MoveNext())
				yield return null;
			IEnumerator secondStrike = schlagen();
			while (secondStrike.MoveNext())
				yield return null;
			// The boss can be hit only here, during the eye-rolling animations between strike
			// pairs.
			setMeInvincible(false);
			
			// The health bar is created from the "HealthbarFrame" object on the first vulnerable
			// window only and reused after that.
			if(healthBar == null) {
				healthBar = (GameObject) UnityEngine.Object.Instantiate(GameObject.Find("HealthbarFrame"));
				((HealthbarBehaviour)healthBar.GetComponent(typeof(HealthbarBehaviour))).show(this, me, new Vector3(6,0,0));		
			}
			
			gameObject.animation.Play("augenbewegen", PlayMode.StopAll);
			Globals.playClipByName(gameObject, "lalala_endgegner_01");
			while(gameObject.animation.isPlaying) yield return null;
			gameObject.animation.Play("augenbewegen2", PlayMode.StopAll);
			while(gameObject.animation.isPlaying) yield return null;
			
			setMeInvincible(true);
			
		}
	}
	
	public override Drone getNew () {
		
		return new LevelOneBoss();
		
	}
	
	public override int getDamage() 
	{	
		return (int) damage;
	}
	
	/// <summary>
	/// Picks the minion round from the hitpoints left after a hit: 3 gives three SuicideBombers and
	/// a BumbleBee, 2 gives a Wasp and a BumbleBee, and 1 gives two Wasps.
	/// </summary>
	public virtual void spawnSomething()
	{
		List<Type> round = new List<Type>();
		if(hitpoints == 3) {
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(BumbleBee));
		}
		if(hitpoints == 2) {
			round.Add(typeof(Wasp));
			round.Add(typeof(BumbleBee));
		}
		if(hitpoints == 1) {
			round.Add(typeof(Wasp));
			round.Add(typeof(Wasp));
		}
		
		if(hitpoints == 0) {
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(SuicideBomber));
			round.Add(typeof(Wasp));
			round.Add(typeof(BumbleBee));
		}
		
		// The count is raised before spawning, so laughing already sees the new minions when the
		// burp round ends.
		myEnemies += round.Count;
		spawnEnemy(round);
	}
	
	public virtual void spawnEnemy(List<Type> enemies)
	{
		// The burp node's handler accepts only "laugh", which is what startlaughing sends once
		// burping finishes.
		actions[0] = new ActionNode("burping", callable(new Func<ActionNode, IEnumerator>((ActionNode action) => burping(enemies))), callable(new Action<ActionNode>((ActionNode action) => {
			if(action.label == "laugh")
				actions[0] = action;
		})));
	}

	internal IEnumerator burping(List<Type> enemies)
	{
		int i = 0;
		// Spawns in two bursts. With 4 enemies, lim starts at 2, so indices 0 and 1 come first;
		// lim then jumps to 4 for indices 2 and 3, then becomes 5, and the loop exits. With 1
		// enemy, the first pass spawns none and the second spawns index 0.
		int lim = enemies.Count / 2;
		Func<float, float> quadr = (float cur) => {
				return Mathf.Pow(cur, 10);
			};
		while(lim <= enemies.Count) {
			gameObject.animation.Play("burp", PlayMode.StopAll);
			
			while(i < lim) {
				Globals.playClipByName(gameObject, "wuergen_endgegner_01");
				Type cls = enemies[i];
				Drone spawned = 
						((Drone)Activator.CreateInstance(cls)).clone(
					new Vector3(-1f, -1f, -1f));
				
				while ( !spawned.initialized ) yield return null;
				
				// Spawned minions stay invincible until moveToFront brings them to their final
				// depth.
				spawned.invincible = true;
				spawned.actions.Insert(0, new ActionNode ("moveToFront", 
										callable(new Func<ActionNode, IEnumerator>((ActionNode action2) => moveToFront(spawned, quadr))),
										callable(new Action<ActionNode>((ActionNode m) => {
											// Any later "move" node is inserted behind
											// moveToFront, so the approach finishes first.
											if(m.label == "move")
												spawned.actions.Insert(1, m);
										}))));
				
				
				i++;
			}
			// Registered on every outer pass; the observer keeps one listener per handle, so each
			// "dieHard" event decrements myEnemies once. The laughing loop clamps myEnemies back to
			// zero when it goes below.
			Observer.getInstance().registerListener("dieHard", this, callable(new Func<int>(() => {	
					return (myEnemies--);
				})));
			
			while(gameObject.animation.isPlaying) yield return null;
			
			if(lim == enemies.Count / 2)
				lim = enemies.Count;
			else lim += 1;
		}
		startlaughing();
		
		yield return null;
	}

	internal IEnumerator moveToFront(Drone spawned, Func<float, float> quadr)
	{
		// Places the minion in front of the boss at a random x between boss.x - 3 and boss.x + 1,
		// and a random y between boss.y + 5.5 and boss.y + 9.
		Vector3 pos = 
			gameObject.transform.position
				- new Vector3(
					-1 + UnityEngine.Random.Range(0.0f, 4.0f),
					-9 + UnityEngine.Random.Range(0.0f, 3.5f),
					0.0f);
		
		Vector3 position;
		position = spawned.gameObject.transform.position;
		position.x = pos.x;
		spawned.gameObject.transform.position = position;

		Vector3 position2;
		position2 = spawned.gameObject.transform.position;
		position2.y = pos.y;
		spawned.gameObject.transform.position = position2;
		spawned.coordinates = spawned.getAbstractCoords(spawned.gameObject.transform.position);

		float orig = spawned.gameObject.transform.position.z;

		float max = 100;
		Vector3 position3;
		position3 = spawned.gameObject.transform.position;
		// Pushes the minion 100 units back in z; at 40 units per second it takes about 2.5 s to
		// return.
		position3.z = spawned.gameObject.transform.position.z + max;
		spawned.gameObject.transform.position = position3;

		float xrand = UnityEngine.Random.Range(-2.0f, 2.0f);

		while(spawned.gameObject.transform.position.z > orig) {
			Vector3 position4;
			position4 = spawned.gameObject.transform.position;
			position4.z = spawned.gameObject.transform.position.z - 40*Globals.getSmoothDeltaTime();
			spawned.gameObject.transform.position = position4;
			if(spawned is SuicideBomber) {
				// The progress t goes from 0 at the far depth to 1 at the final depth, and the
				// drift is weighted by t to the tenth power. At halfway that is about 0.001, so
				// SuicideBombers drift almost only near the end.
				spawned.coordinates.y += 120*quadr((max - (spawned.gameObject.transform.position.z - orig)) / max) * Globals.getSmoothDeltaTime();
				spawned.coordinates.x +=  180 * xrand * quadr((max - (spawned.gameObject.transform.position.z - orig)) / max) * Globals.getSmoothDeltaTime();
			}
			yield return null;
		}
		spawned.invincible = false;

		Vector3 position5;
		position5 = spawned.gameObject.transform.position;
		// Snaps to the original depth because the last step can overshoot past it.
		position5.z = orig;
		spawned.gameObject.transform.position = position5;
	}
	
	public override float getZValue() 
	{	
		// Depth is measured from the camera to the object tagged "FirstBossAuge", not to the
		// boss's own transform.
		return GameObject.FindGameObjectWithTag("FirstBossAuge").transform.position.z - Globals.getCam().transform.position.z;
	}

	public override Vector3 transformToNaturalCoords() 
		{
				zValue = getZValue();
				// Logical coordinates follow the eye object, while the returned position is still
				// the boss transform's.
				coordinates = getAbstractCoords(GameObject.FindGameObjectWithTag("FirstBossAuge").transform.position);
				
				return gameObject.transform.position;
		}
	
	/**
	 * should stop all actions, 
	 **/
	public override void die()
	{
		actions[0] = new ActionNode("dying", callable(new Func<ActionNode, IEnumerator>(dying)));
	}

	internal IEnumerator dying(ActionNode action)
	{
		Globals.stopClipByName(gameObject, "lalala_endgegner_01");
		gameObject.animation.Play("hit", PlayMode.StopAll);
		Globals.playClipByName(gameObject, "treffer_endgegner_01");
		while(gameObject.animation.isPlaying) yield return null;
	
		gameObject.animation.Play("die", PlayMode.StopAll);
		Globals.playClipByName(gameObject, "sterben_endgegner_01");
		while(gameObject.animation.isPlaying) yield return null;
	
		showPoints();
		Globals.addToHighscore(points);
		// Clears the invincible flag and sets the shield to its vulnerable row before dieHard sets
		// invincible again.
		setMeInvincible(false);
		dieHard();
		yield return null;
	}
	
	public override void dieHard()
	{
		if(healthBar != null) ((HealthbarBehaviour)healthBar.GetComponent(typeof(HealthbarBehaviour))).hide();
		toggleShield(false);
		Frogo.getMe().meSays("walt_boss_1_2");
		// Fires the global death events; the boss's own "dieHard" listeners from burping also hear
		// this one.
		Observer.getInstance().fireEvent("IntermediateEnemyDied");
		Observer.getInstance().fireEvent("dieHard");
		invincible = true;
		// The dead node yields forever and has no handler, so the boss takes no further actions.
		actions[0] = new ActionNode("dead", callable(new Func<ActionNode, IEnumerator>(dead)));
	}

	internal IEnumerator dead(ActionNode action)
	{
		while(true) yield return null;
	}
	
	public override void hitMe()
	{
		doHitMe();
	}
	
	public override void doHitMe()
	{
		// Each real hit makes the boss invincible right away, so one vulnerable window can take at
		// most one hitpoint.
		if(!invincible) {
			hitpoints--;
			setMeInvincible(true);
			if(hitpoints <= 0)
				die();
			else
				survivedAHit();
 		} else {
			// Row 1 marks a shield flash in progress, so hits during a flash do not restart it.
			if(shieldAnimator.props["rowNum"] != 1) {
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"] = 1;
				shieldAnimator.props["mode"] = 2f;
				shieldAnimator.setStaticProps();
				Globals.playClipByName(GameObject.Find("Enemies"), "buzz");
				shieldAnimator.registerCallback(callable(new Action(() => {
					// When the flash ends, the row is restored from the current state: row 2 if
					// vulnerable, row 0 if invincible.
					shieldAnimator.props["rowNum"] = (float) (!invincible ? 2 : 0);
					shieldAnimator.props["mode"] = 0f;
					shieldAnimator.setStaticProps();
					shieldAnimator.resume();
					Globals.stopClipByName(GameObject.Find("Enemies"), "buzz");
				})));
				shieldAnimator.resume();
			}
		}
		
	}
	
	
	
	public virtual void toggleShield(bool b) 
	{
		shield.renderer.enabled = b;
	}
	
	public virtual Dictionary<string, float> setShieldAnimatorProperties()
	{
		Dictionary<string, float> props = new Dictionary<string, float>();
		// Describes a shield sprite sheet of 7 by 3 frames, starting on row 2 at 20 frames per
		// second.
		props.Add("colCount", 7.0f);
		props.Add("rowCount", 3.0f);
		props.Add("rowNum", 2.0f);
		props.Add("fps", 20.0f);
		return props;
	}
	
	public virtual void setShieldProperties()
	{
		Dictionary<string, float> dict = setShieldAnimatorProperties();
		
		// Missing defaults are filled in, and the dictionary is stored under the shield object
		// before init reads the shield's animator.
		AnimatorProperties.getInstance().fillMissingValues(dict);
		AnimatorProperties.getInstance().map[shield] = dict;
	}
	
	public override void survivedAHit() 
	{
		Smash.getInstance().show(1.0f);
		Smash.getInstance().playSound ("hit_zwischengegner");
		
		ICallable action = callable(new Func<ActionNode, IEnumerator>(zusammenzucken));
		setMeInvincible(true);
		// The flinch replaces the current action outright; it then spawns a round, which leads
		// back through burping to laughing.
		actions[0] = new ActionNode("zusammenzucken", action);
	}

	internal IEnumerator zusammenzucken(ActionNode action)
	{
		gameObject.animation.Play("hit", PlayMode.StopAll);
		Globals.stopClipByName(gameObject, "lalala_endgegner_01");
		Globals.playClipByName(gameObject, "treffer_endgegner_01");
		while(gameObject.animation.isPlaying) yield return null;

		spawnSomething();
		yield return null;
	}
	
	public override void setMeInvincible(bool b) 
	{
		// If the animator has no props, only the flag changes. Otherwise row 0 shows the
		// invincible shield and row 2 the vulnerable one.
		if(shieldAnimator.props != null) {
			if(!b) {
				shieldAnimator.props["rowNum"] = 2f;
				shieldAnimator.setStaticProps();
			} else {
				shieldAnimator.props["rowNum"] = 0f;
				shieldAnimator.setStaticProps();
			}
		}
		invincible = b;
	}
	
	public override void badHitMe() {
		doHitMe();
	}
	
		
}
