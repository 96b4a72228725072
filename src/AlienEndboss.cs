/*
 * An end boss that cycles through six attack behaviours and carries a shield sprite that is
 * visible while it is invincible. Each hit taken while vulnerable moves the front behaviour to the
 * back of the list and replaces the current action with a stun sequence. That sequence flies to
 * the next target with the shield up, drops the shield, enrages, and attacks with the new front
 * behaviour. Hits while shielded only play a shield flash. DelegateCallable wraps C# delegates as
 * Boo callables so methods here can be passed to ActionNode.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class AlienEndboss: WaspBoss {
	public List<BossBehaviour> behaviours;
	public GameObject shield;
	public SpriteAnimator shieldAnimator;
	public override void init(GameObject g){
		// The shield is the first child of g's first child. It must be found before
		// setShieldProperties, which keys the animator map by it, and shieldAnimator must be set
		// before setMeInvincible reads it.
		shield=g.transform.GetChild(0).gameObject.transform.GetChild(0).gameObject;
		setShieldProperties();
		shieldAnimator=((AnimateMe)shield.GetComponent(typeof(AnimateMe))).animator;
		base.init(g);
		// These values are set after base.init, so they replace whatever the base class assigned.
		eatSheet=3f;
		eatAnimationRow=3f;
		hitpoints=25;
		eatTex=Resources.Load("Textures/zungenspitze_alien_endboss") as Texture;
		// The front element is the active behaviour. survivedAHit rotates the list, so the order
		// here is the order the attacks take over.
		behaviours=new List<BossBehaviour>();
		behaviours.Add(new WaspBehaviour().init(this));
		behaviours.Add(new BumbleBehaviour().init(this));
		behaviours.Add(new PewPewBehaviourOne().init(this));
		behaviours.Add(new WaspBehaviour().init(this));
		behaviours.Add(new BumbleBehaviour().init(this));
		behaviours.Add(new PewPewBehaviourTwo().init(this));
		Globals.playClipByName(GameObject.Find("Enemies"),"endgegner_6_idle",true);
		setMeInvincible(true);
	}
	public override Drone getNew(){
		return new AlienEndboss();
	}
	public virtual Dictionary<string,float> setShieldAnimatorProperties(){
		var animatorProperties=new Dictionary<string,float>();
		animatorProperties.Add("colCount",7f);
		animatorProperties.Add("rowCount",3f);
		animatorProperties.Add("rowNum",0f);
		animatorProperties.Add("fps",20f);
		return animatorProperties;
	}
	public virtual void setShieldProperties(){
		var animatorProperties= setShieldAnimatorProperties();
		AnimatorProperties.getInstance().fillMissingValues(animatorProperties);
		AnimatorProperties.getInstance().map[shield]=animatorProperties;
	}
	/// <summary>
	/// The shield animation restarts at row 0 only when turning invincible on and only once its
	/// props exist. The flag and the shield visibility are updated in either case.
	/// </summary>
	public override void setMeInvincible(bool b){
		if(shieldAnimator.props!=null){
			if(b){
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"]=0f;
				shieldAnimator.setStaticProps();
				shieldAnimator.resume();
			}
		}
		this.invincible=b;
		toggleShield(b);
	}
	public virtual void toggleShield(bool b){
		if(shield!=null)
			shield.renderer.enabled=b;
	}
	public override IEnumerator move(ActionNode action){
		setMeInvincible(true);
		// Falls back to a fresh WaspBehaviour when the list is null or its front entry is null.
		if(behaviours==null || behaviours[0]==null)
			return new WaspBehaviour().init(this).move(action);
		return behaviours[0].move(action);
	}
	public override void startAttack(){
		behaviours[0].startAttack();
	}
	public override IEnumerator attackAnimation(Vector2 attackVector, Vector2 target){
		return behaviours[0].attackAnimation(attackVector,target);
	}
	public override IEnumerator returnFromAttack(){
		return behaviours[0].returnFromAttack();
	}
	/// <summary>
	/// Example rotation: after the first hit, [Wasp, Bumble, PewPewOne, Wasp, Bumble, PewPewTwo]
	/// becomes [Bumble, PewPewOne, Wasp, Bumble, PewPewTwo, Wasp]. The old front gets gotHit before
	/// it moves to the back.
	/// </summary>
	public override void survivedAHit(){
		hitpoints-=1;
		behaviours[0].gotHit();
		Smash.getInstance().show(1.0f);
		Smash.getInstance().playSound("hit_zwischengegner");
		var current=behaviours[0];
		behaviours.RemoveAt(0);
		behaviours.Add(current);
		var stun=DelegateCallable.FromCoroutine(stunning);
		// The stun only takes over actions[0] outside the moveToFront state. Speeds then grow 1%
		// per such hit, for example about 1.105 times after ten hits.
		if(!getState().Contains("moveToFront")){
			actions[0]=new ActionNode("stunning",stun);
			movingSpeed*=1.01f;
			attackSpeed*=1.01f;
		}
	}
	/// <summary>
	/// Plays row 4 for 0.25 s, then returns to row 0. It then runs the new front behaviour's attack
	/// toward targets[1] and rotates the targets list. Next it glides to the old targets[0] with
	/// the shield up, lowers the shield, and queues the enrage child.
	/// </summary>
	private IEnumerator stunning(ActionNode action){
		props=animator.props;
		animator.reset();
		props["rowNum"]=4.0f;
		animator.setStaticProps();
		animator.resume();
		var stunTimeStartedAt=Time.time;
		while(Time.time<stunTimeStartedAt+0.25f)
			yield return null;
		animator.reset();
		props["rowNum"]=0f;
		animator.setStaticProps();
		animator.resume();
		yield return null;
		Vector2 attackRelatedPosition=targets[1];
		// Wave height: sin((x + step) / 10 · π) · 5 plus sign(target.x) · target.y. Example: with
		// x = 0 and a step of 5, the sine term is sin(0.5π) · 5 = 5.
		System.Func<float,float> suspense=x=>Mathf.Sin((coordinates.x+x)/10f*Mathf.PI)*5f+Mathf.Sign(attackRelatedPosition.x)*attackRelatedPosition.y;
		var toCenterAnimation=attackAnimation(attackRelatedPosition-coordinates,attackRelatedPosition);
		while(toCenterAnimation.MoveNext())
			yield return null;
		attackRelatedPosition=targets[0];
		targets.RemoveAt(0);
		targets.Add(attackRelatedPosition);
		//move to this targetposition
		setMeInvincible(true);
		float realDelta;
		// Stops once the remaining distance is under one step of smoothDelta · 1.5 · movingSpeed,
		// so the last step cannot overshoot.
		while(Mathf.Abs(coordinates.x-attackRelatedPosition.x)>=Globals.getSmoothDeltaTime()*1.5f*movingSpeed){
			var delta=Mathf.Sign(attackRelatedPosition.x-coordinates.x)*Globals.getSmoothDeltaTime()*1.5f*movingSpeed;
			realDelta=suspense(delta);
			// The -coordinates.y term cancels the current height. The new height is therefore
			// sign(target.x) · suspense(delta) each frame rather than a running sum.
			addToAbstractCoords(new Vector2(0,-coordinates.y)+new Vector2(delta,Mathf.Sign(attackRelatedPosition.x)*realDelta));
			yield return null;
		}
		// Snaps exactly onto the target to remove the leftover distance of less than one step.
		addToAbstractCoords(new Vector2(-coordinates.x,-coordinates.y)+new Vector2(attackRelatedPosition.x,attackRelatedPosition.y));
		yield return null;
		setMeInvincible(false);
		// The handler adopts only actions labelled attackSuper as the boss's current action.
		action.addChild(new ActionNode("enrageAnimation",DelegateCallable.FromCoroutine(enrageAnimation),DelegateCallable.FromHandler(superAction=>{
			if(superAction.label=="attackSuper")this.actions[0]=superAction;
		})));
	}
	/// <summary>
	/// Shows row 1 for 0.1 s, sets enraged, then starts the front behaviour's attack.
	/// </summary>
	private IEnumerator enrageAnimation(ActionNode action){
		props=animator.props;
		animator.reset();
		props["rowNum"]=1.0f;
		animator.setStaticProps();
		animator.resume();
		enraged=true;
		var starttime=Time.time;
		while(Time.time<starttime+0.1f)
			yield return null;
		startAttack();
		yield return null;
	}
	public override void doHitMe(){
		if(!invincible){
			if(hitpoints<=0){
				// The integer Random.Range excludes its upper bound, so this picks swoop1 or
				// swoop2.
				Globals.playClipByName(Smash.getInstance().gameObject,"swoop"+Random.Range(1,3));
				die();
				Tongue.getInstance().actions[0].send(new ActionNode("tongueHit",Tongue.getInstance().hitEnemy(eatTex,gameObject.transform.GetChild(0).renderer.transform.localScale*0.3f,this)));
			}
			else
				survivedAHit();
		}
		else{
			// Checking for row 1 keeps a flash already in progress from restarting. The callback
			// restores row 0 and mode 0 and stops the buzz sound.
			if(shieldAnimator.props["rowNum"]!=1f){
				shieldAnimator.reset();
				shieldAnimator.props["rowNum"]=1f;
				shieldAnimator.props["mode"]=2f;
				shieldAnimator.setStaticProps();
				Globals.playClipByName(GameObject.Find("Enemies"),"buzz");
				shieldAnimator.registerCallback(
					DelegateCallable.FromAction(()=>{
						shieldAnimator.props["rowNum"]=0f;
						shieldAnimator.props["mode"]=0f;
						shieldAnimator.setStaticProps();
						shieldAnimator.resume();
						Globals.stopClipByName(GameObject.Find("Enemies"),"buzz");
					})
				);
				shieldAnimator.resume();
			}
		}
	}
	public override void dieHard(){
		Globals.stopClipByName(GameObject.Find("Enemies"),"endgegner_6_idle");
		base.dieHard();
	}
	/// <summary>
	/// finishedEatingClip is cleared before and after base.die. The listener fires lastBossEaten
	/// once and then deregisters itself.
	/// </summary>
	public override void die(){
		Frogo.getMe().finishedEatingClip=string.Empty;
		Observer.getInstance().registerListener("finishedEating",this,DelegateCallable.FromAction(()=>{
			Observer.getInstance().fireEvent("lastBossEaten");
			Observer.getInstance().deregisterListener("finishedEating",this);
		}));
		Globals.stopClipByName(GameObject.Find("Levelmarker"),"walt_wiese_zw_gegner_02_schnell");
		Globals.musicOn(Globals.musicEnabled);
		behaviours[0].gotHit();
		base.die();
		Frogo.getMe().finishedEatingClip=string.Empty;
	}
	public override Dictionary<string,float> setAnimatorProperties(){
		var animatorProperties=new Dictionary<string,float>();
		animatorProperties.Add("colCount",8f);
		animatorProperties.Add("rowCount",5f);
		animatorProperties.Add("fps",40f);
		return animatorProperties;
	}
	/// <summary>
	/// Starts the move coroutine. Its handler replaces actions[0] with any incoming attackSuper
	/// action.
	/// </summary>
	public override void gotSpawned(){
		actions[0].send(new ActionNode("move",DelegateCallable.FromCoroutine(this.move),DelegateCallable.FromHandler(action=>{
			if(action.label=="attackSuper")this.actions[0]=action;
		})));
	}
}

/// <summary>
/// Each factory casts args[0] to ActionNode; FromAction ignores args. The handler and action forms
/// return null.
/// </summary>
internal sealed class DelegateCallable: Boo.Lang.ICallable {
	private readonly System.Func<object[],object> body;
	public DelegateCallable(System.Func<object[],object> body){
		this.body=body;
	}
	public object Call(object[] args){
		return body(args);
	}
	public static Boo.Lang.ICallable FromCoroutine(System.Func<ActionNode,IEnumerator> coroutine){
		return new DelegateCallable(args=>coroutine((ActionNode)args[0]));
	}
	public static Boo.Lang.ICallable FromHandler(System.Action<ActionNode> handler){
		return new DelegateCallable(args=>{
			handler((ActionNode)args[0]);
			return null;
		});
	}
	public static Boo.Lang.ICallable FromAction(System.Action callback){
		return new DelegateCallable(args=>{
			callback();
			return null;
		});
	}
}
