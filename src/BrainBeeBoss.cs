/*
 * A boss bee that weaves between four fixed points, fires three-way volleys and answers hits with
 * a bounce or a rage step. Its behaviour runs as ActionNode coroutines at actions[0]. The handlers
 * for moving, shooting and being hit each insert or replace the front node, and child nodes chain
 * the later steps. A shield child object is shown while invincible. doHitMe decides between the
 * shield flash, the rage step and death.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class BrainBeeBoss:IntermediateEnemy {
	public Vector2 actualTarget;
	public bool disruptAttack;
	public bool exactHit = false;
	public GameObject shield;
	public SpriteAnimator shieldAnimator;
	public float lineLength;
	 	
	public BrainBeeBoss():base(){
		lineLength = 15;
	
	}
	
	public override void init( GameObject g ){
		// The shield is the first grandchild, and it must be found before setShieldProperties
		// stores its animator entry.
		shield = g.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		this.setShieldProperties();
		this.shieldAnimator = (shield.GetComponent(typeof(AnimateMe)) as AnimateMe).animator;
		this.toggleShield(false);
		// shieldAnimator is assigned just before this call because setMeInvincible reads its
		// props.
		this.setMeInvincible(false);
		
		base.init(g);
		
		this.attackSpeed = 60;
		this.firstAttackDelay = 0.1f;
		this.attackDelay = 0.5f;
		this.points = 25;
		this.hitpoints = 10;
		this.firstAttackDelay = 1;
		this.attackDelay = 1;
		this.movingSpeed = 45;
		
		eatSprite = "zungenspitze_zwischengegner_06";
		eatTex = Resources.Load("Textures/"+eatSprite) as Texture;
		targets = new List<Vector2>();
		targets.Add(new Vector2(-40,12));
		targets.Add(new Vector2 (40,30));
		targets.Add(new Vector2 (-40,32));
		targets.Add (new Vector2 (40,10));
		eatSheet = 2;
		eatAnimationRow = 3;
		
		Globals.playClipByName(g.transform.GetChild(0).gameObject,"hummel01",true);
		
		
	}
	

	public override void gotSpawned() {
		Globals.stopAllMusic();
		if(Globals.musicEnabled) Globals.playClipByName(GameObject.Find("Levelmarker"),"walt_wald_oder_endboss_endg",true,false);
		base.gotSpawned();
	}
	
	public override Vector3 getSecCamPos(){
		return new Vector3(36,26.2f,324.8f);
	 }

	public virtual void enrage(){
		
	}
	
	public override void tongueDropped(){
			
	}
	
	public override IEnumerator  move ( ActionNode action ){
		
			// Rotates the list, so the four targets are visited in a fixed cycle.
			Vector2 target = targets[0]; targets.RemoveAt(0); targets.Add(target);
			System.Func<float,float> wave = intersectY;
			
			// Steps until the x gap is under one frame's step, for example 45 * 0.02 = 0.9 units.
			while(Mathf.Abs(coordinates.x-target.x) >= Globals.getSmoothDeltaTime()*movingSpeed){
				float absolut = Globals.getSmoothDeltaTime()*movingSpeed;
				float newX = coordinates.x + Mathf.Sign(target.x-coordinates.x)*absolut;
				float wobble = wave(newX);
				this.addToAbstractCoords((target-coordinates).normalized*absolut);
				// Adds a vertical wobble on top, with its sign set by the side of the target.
				this.addToAbstractCoords(new Vector2(0,Mathf.Sign(target.x)*wobble));
					
					
				yield return null;
			}
			// Queues a fresh move toward the next target; its callback replaces the front with
			// whatever node it receives.
			actions[0] = new ActionNode("move",move,delegate(ActionNode action2){actions[0]=action2;});
			yield return null;	
	}
	
	internal float intersectY( float x ){
		// sin(x·π/10)·0.5 has amplitude 0.5 and repeats every 20 units in x, so at x = 5 it gives
		// 0.5.
		return Mathf.Sin(x/10*Mathf.PI)*0.5f;
	}
	
	public override bool wantsToAttack () {
		// The integer Range excludes 3, so this is a one-in-three chance.
		return Random.Range(0,3) == 0;
	}
	
	public override Dictionary<string,float> setAnimatorProperties(){
		 Dictionary<string,float> animatorProperties = new Dictionary<string,float>();
		 
		 animatorProperties.Add("colCount",8);
		 animatorProperties.Add("rowCount",3);
		 animatorProperties.Add("fps",40);
		 
		
		 return animatorProperties;
	}
	
	public virtual Dictionary<string,float> setShieldAnimatorProperties(){
		 Dictionary<string,float> animatorProperties = new Dictionary<string,float>();
		 
		 animatorProperties.Add("colCount",7);
		 animatorProperties.Add("rowCount",3);
		 animatorProperties.Add("rowNum",2);
		 animatorProperties.Add("fps",20);
		 
		
		 return animatorProperties;
	}
	
	public virtual void setShieldProperties(){
		Dictionary<string,float> prop = setShieldAnimatorProperties();
		
		// Unset animator keys are filled before the dictionary is stored under the shield object.
		AnimatorProperties.getInstance().fillMissingValues(prop);
		
		AnimatorProperties.getInstance().map[shield] = prop;
	}
	
	public override void startAttack(){
		// No shooting while moving to the front or during the spawn animation.
		if(getState() != "moveToFront" && getState() != "spawnAnimation")
			actions.Insert(0,new ActionNode("shoot", shoot));
	}
	
	IEnumerator shoot(ActionNode action){
		setMeInvincible(true);
		animator.reset();
		props = animator.props;
	    props["mode"] = 0f;
	    props["rowNum"] = 1f;
	    animator.setStaticProps();
	    this.enraged = true;
		animator.resume();
		float starttime = 0f;
		// Three volleys of left, straight and right shots, 0.2 s apart, while invincible;
		// afterwards it goes back to row 0 with 8 columns and becomes vulnerable.
		for(int i=0;i<3;i++){
			Globals.playClipByName(GameObject.Find("Enemies"),"slimeball_shoot_fast");
			spawnProjectile(new Vector3(-1,-0.1f,-0.01f),new Vector2(-1,-1));
			spawnProjectile(new Vector3(0,-0.1f,-0.01f),new Vector2(0,-1));
			spawnProjectile(new Vector3(+1,-0.1f,-0.01f),new Vector2(+1,-1));
			starttime = Time.time;
			while(Time.time < starttime + .2f) yield return null;
		}
		animator.reset();
	    props["rowNum"] = 0f;
	    props["mode"] = 0f;
		props["maxCol"] = 8;
	    animator.setStaticProps();
	    animator.resume();
		setMeInvincible(false);
		
		yield return null;
	}
	
	public override void setMeInvincible(bool b){
		if(this.shieldAnimator.props != null) {
			// The shield row is reset only when switching it on.
			if(b){
				this.shieldAnimator.props["rowNum"] = 0f;
				this.shieldAnimator.setStaticProps();
			} 
		}
		
		this.invincible = b;
		toggleShield(b);
	}
	
	public virtual void toggleShield(bool b){
		if(this.shield != null)
			shield.renderer.enabled=  b;
	}
	

	
	public override IEnumerator returnFromAttack(){
		IEnumerator baseReturn = base.returnFromAttack();
		// Runs the base return one frame per step, yielding null in place of its values, then
		// waits one more frame.
		while(baseReturn.MoveNext()){
			yield return null;
		}
		yield return null;
	}

	public override Drone getNew() {
		return new BrainBeeBoss();
	}
	
	public override int getDamage() {
		// The float damage is truncated.
		return (int)damage;
	}
	
	
	public override void badHitMe(){
		
		ActionNode bounce = new ActionNode("bounceSetup",bounceSetup,
		delegate(ActionNode action){
			if(action.label == "startRaging") actions.Insert(1,action);
		});
	
		// A bounce starts only when the bee is not already bouncing, not invincible and not moving
		// to the front.
		if(!getState().Contains("bounce") && !invincible && !getState().Contains("moveToFront")) actions.Insert(0,bounce);
	}
	
	IEnumerator bounceSetup(ActionNode action){
		setMeInvincible(true);
		this.setAnimationSpeed(0);
		this.hitTime = Time.time;
		Vector2 myTip = new Vector2(Tongue.getInstance().tip.x,Tongue.getInstance().tip.z);
		Vector2 myRoot = new Vector2(Tongue.getInstance().root.x,Tongue.getInstance().root.z);
	
		// The bounce axis is the tongue's direction from root to tip on the x/z plane.
		bounceVector = (myTip - myRoot).normalized; 
		// The chain runs bounceSetup, then bounceAnimation, BackAnimation and animationStarter;
		// each callback puts a "startRaging" node at index 1.
		action.addChild(new ActionNode("bounceAnimation",bounceAnimation,
		delegate(ActionNode next)
		{
			if(next.label == "startRaging") actions.Insert(1,next);
		}));
		yield return true;
	}
	
	IEnumerator bounceAnimation(ActionNode action){
		action.addChild(new ActionNode("BackAnimation",backAnimation,
			delegate(ActionNode next){
				if(next.label == "startRaging") actions.Insert(1,next);
			}));
		while(doBounce(-bounceVector,bounceSpeed).MoveNext()){
			yield return null;
		}
		hitTime = Time.time;
	}
	
	IEnumerator backAnimation(ActionNode action){
		action.addChild(animationStarter);
		while(doBounce(bounceVector,bounceBackSpeed).MoveNext())
			yield return null;
	}

	public override void survivedAHit(){
		actions[0] = new ActionNode("gettingAngry",hitBackAction);
		
		// Each survived hit adds 2.5 % to both speeds, so movingSpeed goes from 45 to 46.125.
		movingSpeed*=1.025f;
		attackSpeed*=1.025f;
	}
	
	IEnumerator hitBackAction(ActionNode action){
		Smash.getInstance().show(1f);
		Smash.getInstance().playSound("hit_zwischengegner");
		// This is the only place hitpoints drop. With 10 hitpoints, the eleventh hit kills.
		hitpoints--;
		float starttime = Time.time;
		props = animator.props;
		animator.reset();
		props["rowNum"] = 2f;
		props["mode"] = 0f;
		props["maxCol"] = 2f;
		animator.setStaticProps();
		animator.resume();
		// After the 0.3 s hit pose, moveEnrage restores row 0 and restarts move.
		action.addChild(new ActionNode("moveEnrage",moveEnrage));
		while(Time.time < starttime + 0.3f) yield return null;
	}
	
	IEnumerator moveEnrage(ActionNode action){
		animator.reset();
		props["rowNum"] = 0f;
		props["mode"] = 0f;
		props["maxCol"] = 8f;
		animator.setStaticProps();
		animator.resume();
		actions[0] = new ActionNode("move",move,delegate(ActionNode action2){actions[0]=action2;});
		yield return null;
	}
	
	public override void doHitMe() {
		
		if(!invincible)
			if(hitpoints <= 0){
				// The integer Range picks swoop1 or swoop2.
				Globals.playClipByName(Smash.getInstance().gameObject, "swoop"+Random.Range(1,3));
				die();		
				
				Tongue.getInstance().actions[0].send(
				   	new ActionNode("tongueHit",Tongue.getInstance().hitEnemy(eatTex,gameObject.transform.GetChild(0).renderer.transform.localScale*.3f,this))
				);
			}
			else {
				survivedAHit();
			}
		else  {
			// While the row-1 flash is playing it is not restarted. The callback returns the
			// shield to row 0 and stops the buzz.
			if(shieldAnimator.props["rowNum"] != 1){
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"] =1;
				shieldAnimator.props["mode"]=2;
				shieldAnimator.setStaticProps();
				Globals.playClipByName(GameObject.Find("Enemies"),"buzz");
				shieldAnimator.registerCallback((System.Action)delegate {
						shieldAnimator.props["rowNum"] = 0;
						shieldAnimator.props["mode"]=0;
						shieldAnimator.setStaticProps();
						shieldAnimator.resume();
						Globals.stopClipByName(GameObject.Find("Enemies"),"buzz");
					});
				shieldAnimator.resume();
			}
			
		}

	}
	
	public override void die(){
		// Stops the boss track and restores music according to the setting before the shared death
		// logic runs.
		Globals.stopClipByName(GameObject.Find("Levelmarker"),"walt_wald_oder_endboss_endg");
		Frogo.getMe().finishedEatingClip = "brainbee";
		Globals.musicOn(Globals.musicEnabled);
		base.die();
	}
	
		
}
