/*
 * Runs a boss enemy through a list of ActionNode steps, where each node pairs a coroutine with a
 * callback that inserts it into `actions`. The boss sways between two points, is sometimes asked
 * to attack, and dives while shielded. On the way back it fires one volley and then calms down
 * into a move-plus-idle queue. Hits while the boss is unshielded cost hitpoints and speed it up.
 * Hits while it is shielded only play a shield flicker. The `invincible` flag and the shield's
 * visibility are kept in step through setMeInvincible.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Random = UnityEngine.Random;
using Debug=UnityEngine.Debug;

[System.Serializable()]
public class BigMouthBoss : IntermediateEnemy {

	public	Vector2				actualTarget;
	
	//boss needs a shield:
	public	bool				disruptAttack;
	public	bool				exactHit;
	public	GameObject			shield;
	public	SpriteAnimator		shieldAnimator;
	
	public	float				lineLength = 15;

	/// <summary>
	/// The shield's property map is registered with AnimatorProperties before its AnimateMe
	/// animator is read. The shield is then hidden before base.init runs.
	/// </summary>
	public override void init( GameObject g ) {
		//child 0 is 3DStuff, child 0 of that is the shield!
		shield = g.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		//well first we change the shields animator values!
		setShieldProperties();
		shieldAnimator = ((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		//shield should not be visible in the beginning
		toggleShield(false);
		base.init(g);
		attackSpeed = 60.0f;//speed for attacking ofcourse
		firstAttackDelay = 0.1f;
		attackDelay = 0.5f;
		points = 25;
		hitpoints = 7;
		// These later assignments override the ones just above, so both delays end at 1 rather
		// than 0.1 and 0.5.
		firstAttackDelay = 1;
		attackDelay = 1;
		movingSpeed = 45.0f;//first move speed for the boss
		Rect center = new Rect(-42,10,42,32);
		eatSprite = "zungenspitze_zwischengegner_04";
		eatTex = Resources.Load("Textures/"+eatSprite) as Texture;
		// move takes targets[0] and moves it to the back of the list. Starting from
		// [(-40,32),(40,30)], the first move heads to (-40,32) and leaves [(40,30),(-40,32)], so
		// the two points alternate.
		targets = new List<Vector2>();
		targets.Add(new Vector2(-40,32));
		targets.Add(new Vector2( 40,30));
		
		eatSheet = 2;
		eatAnimationRow = 1;
		Globals.playClipByName(g.transform.GetChild(0).gameObject,"hummel01",true);
	}
	
	/// <summary>
	/// All music is stopped, and the boss track only starts if music is enabled.
	/// </summary>
	public override void gotSpawned() {
		Globals.stopAllMusic();
		if (Globals.musicEnabled)
			Globals.playClipByName(GameObject.Find("Levelmarker"),"walt_wueste_endg_2",true,false);
		base.gotSpawned();
	}
	
	public	override	Vector3	getSecCamPos() {
		return new Vector3(36,55,291);
	}

	/// <summary>
	/// Puts the body animation back on row 0 and drops invincibility. It then rebuilds the queue as
	/// [move, idle], so idle waits behind the next move.
	/// </summary>
	public virtual void calmDown() {
		props = animator.props;
		animator.reset();
		props["rowNum"] = 0;
		animator.setStaticProps();
		animator.resume();
		
		setMeInvincible(false);
		
		actions = new List<ActionNode>();
		actions.Add(new ActionNode("idle",idleLoop,insertFirst));
		actions.Insert(0,new ActionNode("move",move,replaceFirst));
	}
	
	public	override	void tongueDropped() {
		startAttack();
	}
	
	public	override	IEnumerator move(ActionNode action) {
		Vector2 nextPoint = targets[0];
		targets.RemoveAt(0);
		targets.Add(nextPoint);
		
		System.Func<float,float> wave = delegate(float dx) {
			// For nextPoint (40,30) this gives 30+5·sin, and after the sign flip on the next line
			// y rides 25..35. For (-40,32) it gives -32+5·sin, which flips to 32-5·sin. Each wave
			// spans 20 units of x.
			return Mathf.Sin((coordinates.x+dx)/10.0f*Mathf.PI)*5+Mathf.Sign(nextPoint.x)*nextPoint.y;
		};
	
		// The loop stops once the boss is within one frame's step of the target, so it ends near
		// the point without snapping onto it.
		while(Mathf.Abs(coordinates.x-nextPoint.x) >= Globals.getSmoothDeltaTime()*movingSpeed) {
			float x = Mathf.Sign(nextPoint.x-coordinates.x) * Globals.getSmoothDeltaTime() * movingSpeed;
			float height = wave(x);
			// The -coordinates.y term cancels the current height, so each step sets y to the wave
			// value rather than adding to it.
			addToAbstractCoords(new Vector2(0,-coordinates.y)+new Vector2(x,Mathf.Sign(nextPoint.x)*height));
			yield return null;
		}

		setMeInvincible(false);
		//this should have cleared the action for us
		actions[0] = new ActionNode("move",move,replaceFirst);
		
		yield return null;
	}
	
	public override bool wantsToAttack() {
		// Integer Range excludes its max, so this picks 0..4, giving a one in five chance.
		return Random.Range(0,5) == 0;
	}
	
	public	override	Dictionary<string,float>	setAnimatorProperties() {
		Dictionary<string,float> ret = new Dictionary<string,float>();
		
		ret.Add("colCount",8);
		ret.Add("rowCount",3);
		ret.Add("fps",40);//higher framerate looks a lot nicer for facing monsters
		
		return ret;
	}
	
	public virtual Dictionary<string,float> setShieldAnimatorProperties() {
		Dictionary<string,float> ret = new Dictionary<string,float>();
		
		ret.Add("colCount",7);
		ret.Add("rowCount",3);
		ret.Add("rowNum",2);
		ret.Add("fps",20);//slower framerate because it should look dirty
		
		return ret;
	}
	
	public virtual void setShieldProperties() {
		Dictionary<string,float> data = setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(data);
		AnimatorProperties.getInstance().map[shield] = data;
	}

	/// <summary>
	/// Animator errors are only logged in debug mode, and the attack goes ahead. The boss stays
	/// invincible and shielded for the whole dive.
	/// </summary>
	public	override void startAttack() {
		props = animator.props;
		try {
			animator.reset();
			props["rowNum"] = 0;
			animator.setStaticProps();
			animator.resume();
		} catch(System.Exception e) {
			if (Globals.debug())
				Debug.Log(e);
		}
		
		setMeInvincible(true);
		
		disruptAttack = false;
		
		base.startAttack();
	}
	
	/// <summary>
	/// Steps the base animation to its end but yields null each frame, dropping whatever the base
	/// yields.
	/// </summary>
	public	override	IEnumerator	attackAnimation(Vector2 attackVector, Vector2 target) {
		IEnumerator gen = base.attackAnimation(attackVector,target);
		while(gen.MoveNext())
			yield return null;
	}
	
	/// <summary>
	/// Turning invincibility on also rewinds the shield to its idle row 0. Turning it off only
	/// hides the shield.
	/// </summary>
	public	override	void setMeInvincible(bool b) {
		if (shieldAnimator.props != null) {
			if (b) {
				shieldAnimator.props["rowNum"] = 0;
				shieldAnimator.setStaticProps();
			}
		}
		invincible = b;
		toggleShield(b);
	}
	
	public virtual void toggleShield(bool b) {
		if (shield != null)
			shield.renderer.enabled = b;
	}
	
	/// <summary>
	/// targets[1] is the point the last move reached, so the boss returns there. The first frame
	/// with y at 15 or above runs the whole volley while the return motion pauses. `call` is
	/// cleared so the volley fires only once.
	/// </summary>
	public	override	IEnumerator		returnFromAttack() {
		Vector2 target = targets[1];
		IEnumerator gen = attackAnimation(target-coordinates,target);
		System.Func<IEnumerator> call = null;
		call = shootVolley;
		while (gen.MoveNext()) {
			if (call != null && coordinates.y>=15) {
				IEnumerator volley = call();
				while(volley.MoveNext())
					yield return null;
				call = null;
			}
			yield return null;
		}
		calmDown();
		
		yield return null;
	}

	internal IEnumerator shootVolley() {
		animator.reset();
		props = animator.props;
		props["mode"] = 0;
		props["rowNum"] = 1;
		animator.setStaticProps();
		animator.resume();
		// Three left/right pairs fired 0.2 apart, so the volley lasts about 0.6.
		for (int i = 0; i < 3; i++) {
			Globals.playClipByName(GameObject.Find("Enemies"),"slimeball_shoot_fast");
			spawnProjectile(new Vector3(-1,-0.1f,-0.01f),new Vector2(-1,-1));
			spawnProjectile(new Vector3( 1,-0.1f,-0.01f),new Vector2( 1,-1));
			float starttime = Time.time;
			while (Time.time < starttime+0.2f)
				yield return null;
		}
		animator.reset();
		props["rowNum"] = 0;
		props["mode"] = 0;
		// maxCol 8 restores the full row width that gettingAngry narrows to 2.
		props["maxCol"] = 8;
		animator.setStaticProps();
		animator.resume();
		yield return null;
	}
	
	public	override Drone getNew() {
		return new BigMouthBoss();
	}

	public	override	int getDamage() {
		return (int)damage;
	}
	
	public override void badHitMe() {
		ActionNode bounce = new ActionNode("bounceSetup",bounceSetup,insertIfRaging);
			
		// A bounce is queued only when the boss is not already bouncing, moving to the front, or
		// shielded.
		if (!getState().Contains("bounce") && !invincible && !getState().Contains("moveToFront"))
			actions.Insert(0,bounce);
	}

	public	override void survivedAHit() {
		// Each survived hit replaces the current action and raises both speeds by 2.5%, for
		// example movingSpeed 45 to 46.125.
		actions[0] = new ActionNode("gettingAngry",gettingAngry);
		movingSpeed *= 1.025f;
		attackSpeed *= 1.025f;
		//rage mode~~ everything faster
	}
	
	public override void doHitMe() {
		if (!invincible) {
			// hitpoints only drops inside gettingAngry, so starting from 7, seven surviving hits
			// bring it to 0 and the next unshielded hit kills. Range(1,3) picks swoop1 or swoop2.
			if (hitpoints <= 0) {
				Globals.playClipByName(Smash.getInstance().gameObject,"swoop"+UnityEngine.Random.Range(1,3));
				die();
				Tongue.getInstance().actions[0].send(
					new ActionNode("tongueHit",Tongue.getInstance().hitEnemy(eatTex,gameObject.transform.GetChild(0).renderer.transform.localScale*0.3f,this)));
			}
			else {
				survivedAHit();
			}
		} else {
			// The row check keeps repeated hits from restarting a flicker already playing.
			// resetShield is registered to run when the flicker finishes.
			if (shieldAnimator.props["rowNum"] != 1) {
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"] = 1;
				shieldAnimator.props["mode"] = 2;//toPingPong only
				shieldAnimator.setStaticProps();
				Globals.playClipByName(GameObject.Find("Enemies"),"buzz");
				shieldAnimator.registerCallback(new System.Action(resetShield));
				shieldAnimator.resume();
			}
		}
	}
	
	public override	void die() {
		Globals.stopClipByName(GameObject.Find("Levelmarker"),"walt_wueste_endg_2");
		Frogo.getMe().finishedEatingClip = "bigmouth";
		Globals.musicOn(Globals.musicEnabled);
		base.die ();
	}

	internal IEnumerator idleLoop(ActionNode action) {
		// Never finishes, so it holds its slot until something replaces or inserts ahead of it.
		for (;;)
			yield return null;
	}

	internal void insertFirst(ActionNode action) {
		actions.Insert(0,action);
	}

	internal void replaceFirst(ActionNode action) {
		actions[0] = action;
	}

	internal void insertIfRaging(ActionNode action) {
		// Nodes with any other label are not added by this callback.
		if (action.label == "startRaging")
			actions.Insert(1,action);
	}

	/// <summary>
	/// Takes the tongue's root-to-tip direction in the x/z plane. The chain then runs away along
	/// the negated vector, back along it, and finally to animationStarter.
	/// </summary>
	internal IEnumerator bounceSetup(ActionNode action) {
		setMeInvincible(true);
		setAnimationSpeed(0);
		hitTime = Time.time;
		
		Vector2 tip = new Vector2(Tongue.getInstance().tip.x,Tongue.getInstance().tip.z);
		Vector2 root = new Vector2(Tongue.getInstance().root.x,Tongue.getInstance().root.z);
		bounceVector = (tip-root).normalized;
		
		action.addChild(new ActionNode("bounceAnimation",bounceAway,insertIfRaging));
		yield return true;
	}

	internal IEnumerator bounceAway(ActionNode action) {
		action.addChild(new ActionNode("BackAnimation",bounceBack,insertIfRaging));
		while(doBounce(-bounceVector,bounceSpeed).MoveNext())
			yield return null;
		hitTime = Time.time;
	}

	internal IEnumerator bounceBack(ActionNode action) {
		action.addChild(animationStarter);
		while (doBounce(bounceVector,bounceBackSpeed).MoveNext())
			yield return null;
		setMeInvincible(false);
		yield return null;
	}

	/// <summary>
	/// Shows the smash effect, removes one hitpoint and plays two columns of the crying row. After
	/// 0.3 it hands over to enrageMove.
	/// </summary>
	internal IEnumerator gettingAngry(ActionNode action) {
		Smash.getInstance().show(1);
		Smash.getInstance().playSound("hit_zwischengegner");
		setMeInvincible(true);
		hitpoints--;
		float starttime = Time.time;
		//start playing the crying animation~
		props = animator.props;
		animator.reset();
		props["rowNum"] = 2;
		props["mode"] = 0;
		props["maxCol"] = 2;//hack ^
		animator.setStaticProps();
		animator.resume();
		action.addChild(new ActionNode("moveEnrage",enrageMove));
		while (Time.time < starttime+0.3f)
			yield return null;
	}

	/// <summary>
	/// Restores the normal eight-column row and queues a move into slot 0.
	/// </summary>
	internal IEnumerator enrageMove(ActionNode action) {
		animator.reset();
		props["rowNum"] = 0;
		props["mode"] = 0;
		props["maxCol"] = 8;
		animator.setStaticProps();
		animator.resume();
		
		action.addChild(new ActionNode("move",move,replaceFirst));
		
		yield return null;
	}

	/// <summary>
	/// Runs as the shield animator's callback. It returns the shield to row 0 in normal mode and
	/// stops the buzz clip.
	/// </summary>
	internal void resetShield() {
		shieldAnimator.props["rowNum"] = 0;
		shieldAnimator.props["mode"] = 0;//no hacks, game as intended
		shieldAnimator.setStaticProps();
		shieldAnimator.resume();
		Globals.stopClipByName(GameObject.Find("Enemies"),"buzz");
	}

}
