/*
 * Runs the fourth-world boss as a cycle of timed Unity animation coroutines driven through an
 * ActionNode list whose first node is the current action. init finds the three tentacle colliders,
 * clones the tentacle clips once per arm, and queues a sleep action that lasts until a "stop"
 * event for world 04, level 09 clears first. After that, idleLoop repeats rounds: five shots with
 * suicide bombers spawned between them, then three tentacle attacks, then an eye-opening window in
 * which the boss can be hit. The shared counters tentisDone and timesHit tie the coroutines
 * together, and setInvincibility keeps the shield sprite in step with vulnerability.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class LevelFourBoss : Boss
{
	/// <summary>
	/// Set at the end of init; the bomb listeners registered there reach the boss through it.
	/// </summary>
	[System.NonSerialized]
	public static LevelFourBoss instance = null;
	public GameObject bossObject;
	public bool stoplaughing;
	public int myEnemies = 0;
	public bool first;
	public bool isSchlaging;
	public GameObject healthBar;
	/// <summary>
	/// Keys 1 to 3 match the tentacle suffixes and the numbers in the cloned clip names such as
	/// "tenti2".
	/// </summary>
	public Dictionary< int , FourthBossCollider >arms; 
	public int eyesShut = 0;
	public bool raging;
	public bool tentis = false;
	public float enrageStart;
	public List< Transform > mixinList;
	/// <summary>
	/// Raised by tentiReturn or tentiKnockback as each arm comes back; idleLoop waits until it
	/// reaches 3.
	/// </summary>
	public int tentisDone = 0;
	public GameObject shield;
	public SpriteAnimator shieldAnimator;
	public int timesSchlaged;
	public int timesHit;
	public bool active = true;
	public string shootId;
	/// <summary>
	/// doTentacles and doTentiWrap swap these for no-ops after one use, so each line is spoken once
	/// until init resets them.
	/// </summary>
	public System.Action<System.String> sayFun = Sidekick.getInstance().appearSayDisappear;
	public System.Action<System.String> sayFun2 = Sidekick.getInstance().appearSayDisappear;
	public bool hasBeenInvincibleBefore;
	
	public override void init( GameObject g )
	{
		base.init(g);
		bossObject = gameObject.transform.parent.parent.gameObject;
		if(Globals.debug())Debug.Log(bossObject);
		// Death comes only when hitpoints drops below zero, so 25 here means the 26th landed hit
		// kills.
		maxHitpoints = 25;
		hitpoints = (int)maxHitpoints;
		tentisDone = 0;
		collisionRadius = 23.0f;
		innerCollisionRadius = 23.0f;
		stoplaughing = false;
		enrageStart = 0;
		sayFun = Sidekick.getInstance().appearSayDisappear;
		sayFun2 = Sidekick.getInstance().appearSayDisappear;
		// Only the world 04, level 09 marker ends the sleep; for the time of the fight, bomb
		// pickup forces invincibility and detonation undoes it unless the boss was already
		// invincible.
		Observer.getInstance().registerListener("stop",this,()=>{
			if(MovingContainer.getInstance().lastLevelMarker.world == "04" && MovingContainer.getInstance().lastLevelMarker.level == "09" )//world map
			{
				if(gameObject)//is intermediate alive?
				{
					first = false;
					Globals.playClipByName(bossObject,"endgegner4_idle",true);
					Observer.getInstance().fireEvent("flyAway");
					Observer.getInstance().registerListener("bombPicked",this,()=>{
						try{
							hasBeenInvincibleBefore = instance.invincible;
							instance.setInvincibility(true);
						}catch(System.Exception){}
					});
					Observer.getInstance().registerListener("detonateBomb",this,()=>{
						try{
							if(!hasBeenInvincibleBefore)instance.setInvincibility(false);
						}catch(System.Exception){}
					});
				}else
				{
					if(Globals.debug())Debug.Log("i haz no gameobject");
				}
			}
		});
		myEnemies = 0;
		first = true;
		isSchlaging = false;
		tentis = false;
		setInvincibility(true);
		points = 50;
		initShieldStuff(g);
		// Takes the boss's 50 points off the global enemy counter.
		Globals.enemyCounter -= points;
		actions = new List< ActionNode >();
		// This handler puts every node it is given, except those labelled "hit", in front of idle,
		// so hits are dropped until the wrap-up phase accepts them.
		actions.Add(new ActionNode("idle", action => idleLoop(action), action =>
		{
			if(action.label != "hit")actions.Insert(0,action);
		}));
		actions[0].send(new ActionNode("sleep", action => sleepUntilWoken(action)));

		arms = new Dictionary<int, FourthBossCollider>();
		arms[1] = (FourthBossCollider)GameObject.Find ("a_tentakel_spitze").transform.GetComponent (typeof(FourthBossCollider));
		arms[2] = (FourthBossCollider)GameObject.Find ("b_tentakel_spitze").transform.GetComponent (typeof(FourthBossCollider));
		arms[3] = (FourthBossCollider)GameObject.Find ("c_tentakel_spitze").transform.GetComponent (typeof(FourthBossCollider));
		// Copies of one clip let each arm play its own instance at its own speed and time; the
		// mixing transforms added below limit each copy to that arm's bones.
		bossObject.animation.AddClip(bossObject.animation["tenti"].clip,"tenti1");
		bossObject.animation.AddClip(bossObject.animation["tenti"].clip,"tenti2");
		bossObject.animation.AddClip(bossObject.animation["tenti"].clip,"tenti3");
		bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip,"tenti_aussen1");
		bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip,"tenti_aussen2");
		bossObject.animation.AddClip(bossObject.animation["tenti_aussen"].clip,"tenti_aussen3");
		// Every clip starts on layer 12 and tenti_innen on 11; the per-arm loop below then sets
		// the tentacle clip layers.
		foreach(UnityEngine.AnimationState anim in (UnityEngine.Animation)bossObject.GetComponentInChildren(typeof(UnityEngine.Animation)))
		{//set layer for all animations
			anim.layer = 12;
			if(anim.name == "tenti_innen")
			{
				anim.layer = 11;
			}
		}
		for(int i = 1 ; i <= 3; i++)
		{
			FourthBossCollider fc = arms[i];
			fc.instance.init(fc.gameObject);
			fc.instance.suffix = ""+i;
			fc.suffix = ""+i;
			bossObject.animation["tenti"+i].AddMixingTransform(fc.instance.parent.transform);
			bossObject.animation["tenti_aussen"+i].AddMixingTransform(fc.instance.parent.transform);
			bossObject.animation["tenti_innen"].AddMixingTransform(fc.instance.parent.transform);
			// Arm 1, 2, 3 get tenti layers 21, 24, 27 and tenti_aussen layers 2, 4, 6, so a
			// forward stab outranks the resting pose.
			bossObject.animation["tenti"+i].layer = 3*(i+6);
			bossObject.animation["tenti_aussen"+i].layer = 2*i;
			bossObject.animation.Play("tenti_aussen"+i);
			fc.fun = new CallableAdapter((FourthBossCollidable t)=>tentacleHit(t));
			fc.instance.setFun(fc.fun);
		}
		bossObject.animation.Play("tenti_innen");
		toggleShield(false);
		instance = this;	
	}

	/// <summary>
	/// Restarts at once after each round, so the fight goes on until dieHard destroys the object.
	/// </summary>
	internal IEnumerator idleLoop(ActionNode action)
	{
		while(true)
		{
			Globals.stopClipByName(bossObject,"endgegner4_idle");	
			// Reset each round, so doHitMe takes at most five hits per round.
			timesHit = 0;
			// i runs 5 to 1: the even passes 4 and 2 spawn one bomber, the odd passes 5, 3 and 1
			// spawn a number that grows with lost health, giving five shots per round.
			for(int i = 5; i > 0; i--)
			{
				if(i%2 == 0)
				{
					spawnEnemy(1);
				}else
				{
					// At full health 25/25*3 gives 3-3 = 0 bombers; at 0 hitpoints it gives 3.
					int amount =Mathf.FloorToInt(3-hitpoints/maxHitpoints*3); 
					spawnEnemy(amount);
				}
				IEnumerator stab = stechen();
				while(stab.MoveNext())yield return null;
			}
			timesSchlaged++;
			
			Globals.playClipByName(bossObject,"endgegner4_idle",true);
			foreach(UnityEngine.AnimationState anim in (UnityEngine.Animation)bossObject.GetComponentInChildren(typeof(UnityEngine.Animation)))
			if(anim.name.StartsWith("tenti"))
			{
				anim.speed = 1.2f;
			}
			IEnumerator tentacles = doTentacles();
			while(tentacles.MoveNext())yield return null;
			// Plays sleep each frame until all three arms have reported back.
			while(tentisDone < 3)//wait for all coroutines to finish
			{
				bossObject.animation.Play("sleep");
				yield return null;
			}
			tentisDone = 0;
			tentiWrapUp();
		}
	}

	/// <summary>
	/// The healthbar is cloned from the scene's "HealthbarFrame" once, after the first full sleep
	/// cycle.
	/// </summary>
	internal IEnumerator sleepUntilWoken(ActionNode action)
	{
		while(first)
		{
			bossObject.animation.Play("sleep");
			while(bossObject.animation.IsPlaying("sleep"))
			{
				yield return null;
			}
			if(healthBar == null)
			{
				healthBar = (GameObject)GameObject.Instantiate(GameObject.Find("HealthbarFrame"));
				healthBar.GetComponent< HealthbarBehaviour >().show(this, gameObject, new Vector3(-28.0f,-15.22f,0.0f));
			}
		}
		Frogo.getMe().meSays("walt_boss_4_1");
		yield return null;
	}
	
	public virtual void treffer(FourthBossCollidable arm)
	{
	}
	
	public override void hitMe()
	{
		doHitMe();
	}

	/// <summary>
	/// When paused it sets tentisDone to 3 at once, so the wait in idleLoop ends without any
	/// attack.
	/// </summary>
	public virtual IEnumerator doTentacles()
	{
		if(Globals.paused)
		{
			tentisDone = 3;
			yield return null;
			yield break;
		}
		int i = 1;
		sayFun("tentis");
		sayFun = name=>{};
		// Arms start three seconds apart; during each window all three arms have their current
		// action and generator stepped once per frame by hand.
		while (i <= 3)//do anims
		{
			if(Globals.debug())Debug.Log("current tenti" + i);
			startTentacle(i);
			i++;
			float start = Time.time;
			while(Time.time < start + 3.0f)
			{
				for ( int j = 1; j <= 3; j++)
				{
					FourthBossCollider arm = arms[j];
					arm.instance.actions[0].next();
					arm.gen.MoveNext();
				}
				yield return null;
				bossObject.animation.Play("sleep");
			}
		}
		yield return null;
	}

	/// <summary>
	/// Gives the arm a fresh list: the attack node sits in front of a waitForever idle node, and
	/// the attack's handler lets only a "tentiback" node replace it.
	/// </summary>
	internal void startTentacle(int i)
	{
		FourthBossCollider arm = arms[i];
		arm.instance.actions = new List< ActionNode >();
		arm.instance.actions.Add(new ActionNode("idle", action => waitForever(action), action =>
		{
			arm.instance.actions.Insert(0,action);
		}));
		arm.instance.actions.Insert(0,new ActionNode("tenti", action => tentiAttack(arm,i), action =>
		{
			if(action.label == "tentiback")arm.instance.actions[0] = action;
		}));
	}

	internal IEnumerator waitForever(ActionNode action)
	{
		while(true)
		{
			yield return null;
		}
	}

	internal IEnumerator tentiAttack(FourthBossCollider arm, int i)
	{
		if(Globals.debug())Debug.Log("!imp inside tenti action" + i);
		arm.instance.toggleShield(true);
		arm.instance.setInvincibility(false);
		UnityEngine.AnimationState anim = bossObject.animation["tenti"+i];
		anim.speed = 1.2f;
		bossObject.animation.Play("tenti"+i);
		while(bossObject.animation.IsPlaying("tenti"+i))
		{
			// Past half the stab the resting clip is lifted to one layer below the stab, for
			// example 20 for arm 1 under 21.
			if(anim.time > anim.length*0.5f)
			{
				bossObject.animation["tenti_aussen"+i].layer = 3*(i+6)-1;
			}
			yield return null;
		}
		arm.instance.actions[0].send(new ActionNode("tentiback", action => tentiReturn(arm,i)));
		yield return null;
	}

	internal IEnumerator tentiReturn(FourthBossCollider arm, int i)
	{
		arm.instance.toggleShield(false);
		UnityEngine.AnimationState anim = bossObject.animation["tenti"+i];
		// Plays the clip backward from its end at triple speed to pull the arm in.
		anim.speed = -3;
		anim.time = anim.length;
		bossObject.animation.Play("tenti"+i);
		bossObject.animation["tenti_aussen"+i].layer = 2*i;
		while(bossObject.animation.IsPlaying("tenti"+i))
		{
			yield return null;
		}
		tentisDone++;
		yield return null;
	}
	
	/// <summary>
	/// Each hit slows the arm's stab by 0.3 and, while it still moves forward and is past 0.4 s,
	/// pushes it back 0.4 s. From speed 1.2 the third hit leaves 0.3, below 0.5, which sends a
	/// knockback; at -3 or below the arm is already retracting and gets none.
	/// </summary>
	public virtual void tentacleHit(FourthBossCollidable tenti)
	{

		bossObject.animation["tenti" + tenti.suffix].speed = bossObject.animation["tenti" + tenti.suffix].speed-0.3f;
		if( !(bossObject.animation["tenti" + tenti.suffix].speed <= 0)  && !(bossObject.animation["tenti" + tenti.suffix].time <= 0.4f) )//dont rewind too short
		{
			bossObject.animation["tenti" + tenti.suffix].time = bossObject.animation["tenti" + tenti.suffix].time- 0.4f;
		}
		Smash.getInstance().show(1.0f);
		Smash.getInstance().playSound("hit_zwischengegner");
		if(!(bossObject.animation["tenti" + tenti.suffix].speed >= 0.5f) && !(bossObject.animation["tenti" + tenti.suffix].speed <= -3) && tenti.actions[0] != null)//if my end time isnt over - continue after resuming
		{
			int tentinumber = int.Parse( tenti.suffix );
			tenti.actions[0].send(new ActionNode("tentiback", (action)=>tentiKnockback(tentinumber)));
		}
	}

	internal IEnumerator tentiKnockback(int tentinumber)
	{
		bossObject.animation["tenti" + tentinumber].speed = -3;
		bossObject.animation.Play("tenti"+tentinumber);
		bossObject.animation["tenti_aussen"+tentinumber].layer = 2*tentinumber;
		while(bossObject.animation.IsPlaying("tenti"+tentinumber))
		{
			yield return null;
		}
		tentisDone++;
		yield return null;
	}
	
	public virtual void tentiWrapUp()
	{
		foreach(UnityEngine.AnimationState anim in (UnityEngine.Animation)bossObject.GetComponentInChildren(typeof(UnityEngine.Animation)))
		{
			if(anim.name.StartsWith("tenti"))
			{
				anim.speed = 0;
			}
		}
		// Speeds of 0 freeze all tentacle clips during the eye phase; this node's handler takes
		// "hit" nodes only while the boss is not invincible.
		actions[0].send(new ActionNode("tentiwrapup", action => {
			return doTentiWrap();
		},action =>{
			if(action.label == "hit" && !invincible)actions.Insert(0,action);
		}));
	}

	internal IEnumerator doTentiWrap()
	{
		bossObject.animation.Play("augen_oeffnen");
		while(bossObject.animation.IsPlaying("augen_oeffnen"))
		{
			yield return null;
		}
		sayFun2("eye");
		sayFun2 = name=>{};
		setInvincibility(false);
		float start = Time.time;
		int starthitpoints = hitpoints;
		// The eye stays open up to five seconds or until five hitpoints are lost; both are checked
		// only after each full augen_offen play.
		while(Time.time < start + 5.0f)
		{
			bossObject.animation.Play("augen_offen");
			while(bossObject.animation.IsPlaying("augen_offen"))
			{
				yield return null;
			}
			if(hitpoints <= starthitpoints - 5)
			{
				break;
			}
		}
		setInvincibility(true);
		yield return null;
	}
	
	public override void startAttack()
	{
	}
	
	public virtual void setInvincibility( bool state )
	{
		// With active false the boss is never invincible, whatever state asks for.
		invincible = active==false?active:state;
		if(shield)
		{
			if((shieldAnimator == null || shieldAnimator.props == null) )initShieldStuff(gameObject);
			// Vulnerable shows sprite row 2 with the shield visible; invincible shows row 0 and
			// hides it.
			if(shieldAnimator.props != null)if( !invincible && active)
			{
				shieldAnimator.props["rowNum"] = 2.0f;
				shieldAnimator.setStaticProps();
				toggleShield(true);
			}else if(invincible)
			{
				shieldAnimator.props["rowNum"] = 0;
				shieldAnimator.setStaticProps();
				toggleShield(false);
			}
		}
	}
	public virtual IEnumerator stechen()
	{
		if(Globals.paused)
		{
			yield return null;
			yield break;
		}
		string id = "mitte";
		// The player's x is compared with its standard x: more than 18 right aims "unten", more
		// than 18 left "oben", otherwise "mitte".
		float mindist = 18.0f;
		if( Frogo.getMe().coordinates.x > Frogo.getMe().standardCoords.x+mindist)
			id = "unten";
		if( Frogo.getMe().coordinates.x < Frogo.getMe().standardCoords.x-mindist)
			id = "oben";
		bossObject.animation.Play("schiessen_" + id);
		UnityEngine.AnimationState anim = bossObject.animation["schiessen_" + id];
		while(bossObject.animation.IsPlaying("schiessen_" + id))
		{
			// isSchlaging lets only one projectile out while the clip is between 50% and 90% of
			// its length, and clears once it leaves that span.
			if (anim.time > anim.length*0.5f && anim.time < anim.length*0.9f)
			{
				if(!isSchlaging)
				{
					isSchlaging = true;
					spawnProjectile(id);
				}
			}else if (isSchlaging) isSchlaging = false;
			yield return null;
		}
	}
	
	public virtual void spawnEnemy(int amount)
	{
		if(Globals.paused)return;
		// Counts down to exactly zero, so an amount of 0 spawns nothing.
		for (;amount != 0;amount--)
		{
			(new SuicideBomberWabenhoehle()).clone(new Vector3(-1.0f,-1.0f,-1.0f));
		}
	}
	
	public virtual void spawnProjectile(string id)
	{
		Globals.playClipByName(bossObject,"endgegner4_shoot2");
		// Stored just before the projectile is cloned, so the projectile can read the chosen lane
		// from this field.
		shootId = id;
		(new FourthBossProjectile()).clone(gameObject.transform.position + new Vector3(0.0f,0.0f,0.0f));
	}

	public override Drone getNew()
	{
		return new LevelFourBoss();
	}
	
	public override int getDamage()
	{
		return (int)damage;
	}
	
	public override void die()
	{
	}
	
	public override void dieHard()
	{
		Observer.getInstance().fireEvent("IntermediateEnemyDied");
		Frogo.getMe().meSays("walt_boss_4_2");
		Observer.getInstance().deregisterListener("bombPicked",this);
		Observer.getInstance().deregisterListener("detonateBomb",this);
		
		// Removes the first child's object from the global enemy list before this object is
		// destroyed.
		Globals.enemies.Remove( gameObject.transform.GetChild( 0 ).gameObject );
		StringInstanceMap.registerObjectForRemoval(gameObject);
		GameObject.Destroy (gameObject);
		//destroy gameobject
	}
	
	/// <summary>
	/// Hits beyond the fifth in a round are dropped by this node's handler, as timesHit passes 5.
	/// </summary>
	public override void doHitMe()
	{
		timesHit++;
		actions[0].send(new ActionNode("hit", action => doHit(action), action =>
		{
			if(action.label == "hit" && timesHit <= 5)actions.Insert(0,action);
		}));
	}

	internal IEnumerator doHit(ActionNode action)
	{
		hitpoints = hitpoints-1;
		// From 1 hitpoint a hit leaves 0 and still only plays treffer; the next hit makes it -1
		// and plays the death sequence.
		if(hitpoints>=0)
		{
			Smash.getInstance().show(1.0f);
			Smash.getInstance().playSound("hit_zwischengegner");
			bossObject.animation.Stop("treffer");
			bossObject.animation.Play("treffer");
			Globals.playClipByName(bossObject,"endgegner4_treffer");
			while(bossObject.animation.IsPlaying("treffer"))
			{
				yield return null;
			}
		}else
		{
			if(healthBar != null)healthBar.GetComponent< HealthbarBehaviour >().hide();
			bossObject.animation.Play("die");
			Globals.playClipByName(bossObject,"endgegner4_sterben");
			while(bossObject.animation.IsPlaying("die"))
			{
				yield return null;
			}
			// Points are awarded and dieHard runs only after the die clip has finished.
			Globals.addToHighscore(points);
			showPoints();
			dieHard();
		}
	}
	
	public override void survivedAHit()
	{
		//nothing happens here
	}
	
	public override void badHitMe()
	{
	}

	public virtual IEnumerator playAnim(string name)
	{
		return playAnim(name,true);
	}

	/// <summary>
	/// Plays the clip named name plus "_alle" and yields until it ends.
	/// </summary>
	public virtual IEnumerator playAnim(string name,bool suf)
	{
		bossObject.animation.Play(name+"_alle");
		while(bossObject.animation.IsPlaying(name+"_alle"))
		{
			yield return null;
		}
	}
	
	/// <summary>
	/// Finds the shield under "auge"/"schild" when it is missing, and calls AnimateMe.Awake by hand
	/// if its animator has no properties yet.
	/// </summary>
	public virtual void initShieldStuff( GameObject g )
	{
		if(!shield || shieldAnimator == null)
		{
			shield = g.transform.Find("auge").Find("schild").gameObject;
			setShieldProperties();
			shieldAnimator = shield.GetComponent< AnimateMe >().animator;
		}
		if(shieldAnimator.props == null)
		{
			shield.GetComponent< AnimateMe >().Awake();
			shieldAnimator = shield.GetComponent< AnimateMe >().animator;
		}
	}
	
	public virtual Dictionary< string, float > setShieldAnimatorProperties()
	{
		// Describes a 7-by-3 sprite sheet played at 20 fps starting on row 0; setInvincibility
		// switches rowNum between 0 and 2.
		Dictionary< string , float > prop = new Dictionary< string , float >();
		prop.Add("colCount",7);
		prop.Add("rowCount",3);
		prop.Add("rowNum",0);
		prop.Add("fps",20);
		return prop;
	}
	
	public virtual void setShieldProperties()
	{
		// Missing entries are filled in before the set is stored in the shared map under the
		// shield object.
		Dictionary< string , float > prop = setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues( prop );
		AnimatorProperties.getInstance().map[shield] = prop;
	}
	
	public virtual void toggleShield(bool b)
	{
		if(shield)
			shield.renderer.enabled=b;
	}
}
