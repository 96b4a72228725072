/*
 * Runs the player frog character, tied to the "walt" game object, as a lazily created singleton
 * Collidable. Behaviour runs through the inherited actions list of ActionNode entries: the node at
 * index 0 is the current one, and new work is either inserted at index 0 directly or sent to
 * actions[0], whose handler decides whether to accept it. Most routines drive one shared
 * SpriteAnimator the same way: set props such as rowNum, mode and fps, call setStaticProps,
 * register a completion callback, then resume; the callbacks deregister and reset. Hit points
 * choose the damage and rage textures through healthDeficit, and hurt leads either to
 * invincibility and a duck animation or to death and game over.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class Frogo : Collidable
{
	/// <summary>
	/// Singleton instance, created and initialised on the first getMe call.
	/// </summary>
	[System.NonSerialized]
	static public Frogo me;
	public bool isJumping;
	
	public bool tipped = false; // umgekippt
	
	public int target;
	public int start;
	public int end;

	public int frame;
	public bool isSurfing;
	
	/// <summary>
	/// Local position of the walt object, captured in init and captured again after init moves the
	/// object.
	/// </summary>
	public Vector3 waltDefaultPosition;
	public Vector2 defaultPosition;
	
	public int surfDirection;
	public float hitPoints;
	public float maxHitPoints;
	public bool isInvincible;
	public float invincibleStart;
	public float invincibleTime = 2.4f;
	
	/// <summary>
	/// Number of finished eats; burp compares it with burpAfterXEats and sets it back to 0 when a
	/// burp plays.
	/// </summary>
	public int eatCounter;
	
	/// <summary>
	/// Damage textures indexed by healthDeficit; init fills them from Resources only when the list
	/// is empty.
	/// </summary>
	public List<Texture> texs = new List<Texture>();
	public List<Texture> rageTexs = new List<Texture>();
	/// <summary>
	/// Number of damage and rage textures to load; healthDeficit never returns more than
	/// spriteCount - 1.
	/// </summary>
	public int spriteCount = 4;
	public int angle;
	public int index;
	
	public float healAmount;
	public bool healing;
	
	public bool movePlatform = true;
	
	/// <summary>
	/// Abstract coordinates that init moves the character to when it sits anywhere else.
	/// </summary>
	public  Vector2 standardCoords = new Vector2(0.1423008f, -13.90006f);
	
	public bool surfReturning; // returning vom surfen
	
	public bool burning;
	public bool dying;
	
	public bool eating;
	public bool burping;
	public bool enraged;
	
	public int burpAfterXEats = 6;
	
	public SpriteAnimator animator;
	
	public bool active;
	
	/// <summary>
	/// Row and sheet for the separate eat overlay animation; eatSheet is truncated to pick from
	/// eatSheets.
	/// </summary>
	public float eatAnimationRow;
	public float eatSheet;
	public GameObject eatPlane;
	public SpriteAnimator eatAnimator;
	public List<Texture2D> eatSheets;
	
	/// <summary>
	/// Set to 1 by invincible and to 0 by vincible.
	/// </summary>
	public float hurtAlpha;
	
	/// <summary>
	/// Clip spoken on the next "finishedEating" event; the listener clears it after speaking, so
	/// each value plays once.
	/// </summary>
	public string finishedEatingClip;
	
	private float LowPassFilterFactor;
	private Vector3 lowPassValue;
	
	/// <summary>
	/// Clip most recently started by speaking; stopTalking uses it to stop audio and subtitles.
	/// </summary>
	public string saying;
	
	/// <summary>
	/// Adapts a parameterless delegate to the Boo callable interface used by Observer and the
	/// animators; any arguments are ignored and the call returns null.
	/// </summary>
	class VoidCall : Boo.Lang.ICallable
	{
		System.Action body;
		
		public VoidCall( System.Action body)
		{
			this.body = body;
		}
		
		public object Call( object[] args)
		{
			body();
			return null;
		}
	}
	
	/// <summary>
	/// Adapts a coroutine method to the Boo callable interface; the first argument is passed on as
	/// an ActionNode, or as null when no arguments are given or the first is not an ActionNode.
	/// </summary>
	class RoutineCall : Boo.Lang.ICallable
	{
		System.Func<ActionNode, IEnumerator> body;
		
		public RoutineCall( System.Func<ActionNode, IEnumerator> body)
		{
			this.body = body;
		}
		
		public object Call( object[] args)
		{
			return body( args != null && args.Length > 0 ? args[0] as ActionNode : null);
		}
	}
	
	/// <summary>
	/// init runs only when the instance is first created; later calls return the same object
	/// untouched.
	/// </summary>
	public static Frogo getMe()
	{
		if( me == null)
		{
			me = new Frogo();
			me.init();
		}
		
		return me;
	}
	
	/// <summary>
	/// Writes to me.actions rather than this.actions, so it depends on me already being assigned,
	/// which getMe does before calling it.
	/// </summary>
	public virtual void init()
	{
		gameObject = Globals.getWalt();
		Splatter.activated = false;
		
		waltDefaultPosition = Globals.getWalt().transform.localPosition;
		
		collisionRadius = 0.3f;
		hitPoints = 4; // base hp
		maxHitPoints = 4;
		isInitiator = true;
		movePlatform = true;
		surfReturning = false;
		
		// Shifts the character by the difference to standardCoords so its coordinates end up
		// exactly there; for example, coordinates (1, -10) get (-0.858, -3.9) added. The transform
		// and default position are then updated to match.
		if( StringInstanceMap.getGameObjectByInstance(this) != null && coordinates != standardCoords)
		{
			
			addToAbstractCoords(standardCoords - this.coordinates);
			Globals.getWalt().transform.position = transformToNaturalCoords();
			waltDefaultPosition = Globals.getWalt().transform.localPosition;
			
		}
		
		// Loads names ending in 00 to 03 for the default spriteCount of 4.
		if( texs == null || texs.Count == 0)
		{
			for( int i = 0; i < spriteCount; i++)
				texs.Add(Resources.Load("Textures/walt_damage_sprite_0" + i) as Texture);
		}
		
		if( rageTexs == null || rageTexs.Count == 0)
		{
			for( int i = 0; i < spriteCount; i++)
				rageTexs.Add(Resources.Load("Textures/walt_rage_sprite_0" + i) as Texture);
		}
		
		animator = ((AnimateMe) Globals.getWalt().transform.GetComponent(typeof(AnimateMe))).animator;
		
		// When the animator has no object yet, Awake is forced and the animator is read again
		// afterwards.
		if( animator.obj == null)
		{
			((AnimateMe) Globals.getWalt().transform.GetComponent(typeof(AnimateMe))).Awake();
			
			animator = ((AnimateMe) Globals.getWalt().transform.GetComponent(typeof(AnimateMe))).animator;
		}
	
		Globals.getWalt().renderer.material.SetColor("_Color", new Color(1,1,1,1));
		
		Tongue.getInstance().setVisibility( true);
		
		me.actions = new List<ActionNode>();
		// The action list starts over with one idle node; idleFunction never ends, so idle stays
		// at the head until something is placed before it.
		me.actions.Add( new ActionNode("idle", new RoutineCall( idleFunction), new RoutineCall( idleHandler)));
		
		active = true;
		dying = false;
		burning = false;
		
		eatPlane = GameObject.Find( "Frogo/Eat");
		eatPlane.renderer.enabled = false;
		eatAnimator = ((AnimateMe) eatPlane.GetComponent(typeof(AnimateMe))).animator;
		
		// Speaks finishedEatingClip only when it is set, and clears it in the speech callback.
		Observer.getInstance().registerListener( "finishedEating", this, new VoidCall( delegate( ){
		
			if( !string.IsNullOrEmpty( finishedEatingClip) && finishedEatingClip != string.Empty)
				meSays( finishedEatingClip, new VoidCall( delegate{
					finishedEatingClip = string.Empty;
				}));
		}));
		
		
	}
	
	/// <summary>
	/// Yields every frame and never finishes.
	/// </summary>
	public virtual IEnumerator idleFunction( ActionNode action)
	{
		while( true)
			yield return null;
	}
	
	/// <summary>
	/// Not an iterator, so the insert happens as soon as it is called. The sent node goes to the
	/// head when the tongue state is "idle"; "duckAnimate" and "eat" nodes are accepted in any
	/// tongue state. Any other node is dropped, for example a water jump sent while the tongue is
	/// busy.
	/// </summary>
	public virtual IEnumerator idleHandler( ActionNode action)
	{
		if( (Tongue.getInstance().getState() == "idle" || action.getLabel() == "duckAnimate" || action.getLabel() == "eat")) 
			me.actions.Insert( 0, action);
		
		return UnityScript.Lang.UnityRuntimeServices.EmptyEnumerator;
	}
	
	public virtual void setEatSheet()
	{
		// A float sheet index such as 1.7 selects eatSheets[1].
		eatPlane.renderer.material.SetTexture( "_MainTex", eatSheets[(int) eatSheet]);
	}
	
	
	
	/// <summary>
	/// Plays the body animation on row 3 with the tongue hidden. Its callback shows the tongue
	/// again, queues a heal when one is pending, then queues a burp. Because both go in at index 0,
	/// the burp ends up ahead of the heal. It then increments eatCounter and fires
	/// "finishedEating".
	/// </summary>
	public virtual IEnumerator eat( ActionNode action)
	{
		eating = true;
		
		Globals.playClipByName( Globals.getWalt(), "mampf");
		
		// set walt animator props
		
		Dictionary<string, float> props = animator.props;
		props["rowNum"] = 3;
		animator.reset();
		props["mode"] = 2;
		animator.setStaticProps();
		Tongue.getInstance().setVisibility( false);
		
		animator.registerCallback( new VoidCall( delegate{
			eating = false;
			Tongue.getInstance().setVisibility( true);
			if( healing)
			{
				actions.Insert( 0, new ActionNode("heal", new RoutineCall( doHeal)));
				healing = false;
			}
			
			animator.deregisterCallback();
			animator.reset();
			actions.Insert( 0, new ActionNode("burp", new RoutineCall( burp)));
			eatCounter++;
			Observer.getInstance().fireEvent("finishedEating");
		}));
		
		// now animate the eat sheet
		eatPlane.renderer.enabled = true;
		// The overlay animation runs on its own animator alongside the body animation, and hides
		// its plane when it completes.
		Dictionary<string, float> eatProps = eatAnimator.props;
		setEatSheet();
	
		eatAnimator.reset();
		eatProps["rowNum"] = eatAnimationRow;
		eatAnimator.setStaticProps();
		eatAnimator.registerCallback( new VoidCall( delegate{
			
			eatPlane.renderer.enabled = false;
			eatAnimator.deregisterCallback();
			eatAnimator.reset();
			
		}));
		
		eatAnimator.resume();
		animator.resume();
		
		// Yields once; the rest of the work happens in the animator callbacks after this routine
		// has ended.
		yield return null;
	}
	
	public virtual IEnumerator burp( ActionNode action)
	{
		// The burp node is queued before eatCounter is incremented but runs later, so it sees the
		// new count; with the default of 6, the sixth eat triggers it.
		if( eatCounter >= burpAfterXEats)
		{
			
			burping = true;
			Globals.playClipByName( Globals.getWalt(), "ruelps");
			
			Dictionary<string, float> props = animator.props;
			animator.reset();
			props["rowNum"] = 4;
			props["mode"] = 2;
			animator.setStaticProps();
			Tongue.getInstance().setVisibility( false);
			
			eatCounter = 0;
			animator.registerCallback( new VoidCall( delegate{
				
				Globals.stopClipByName( Globals.getWalt(), "ruelps");
				burping = false;
				Tongue.getInstance().setVisibility( true);
				animator.deregisterCallback();
				animator.reset();
				
			}));
			animator.resume();
			
			
		}
		yield return null;
	}
	
	public virtual void stopAnimation()
	{
		animator.reset();
		Tongue.getInstance().setVisibility( true);
	}
	
	public virtual void stopTalking()
	{
		// Does nothing when no clip has been said; saying itself is not cleared here.
		if( saying != null && saying != string.Empty)
		{
			stopAnimation();
			Globals.stopClipByName( Globals.getWalt(), saying);
			Subtitles.getInstance().hideSubtitle( saying);
		}
	}
	
	/// <summary>
	/// Uses an empty callback, and the tongue is reactivated afterwards.
	/// </summary>
	public virtual void meSays( string clipName)
	{
		meSays( clipName, new VoidCall( delegate(){}));
	}
	
	public virtual void meSays( string clipname, Boo.Lang.ICallable cb)
	{
		meSays( clipname, cb, true);
	}
	
	public virtual void meSays( string clipname, Boo.Lang.ICallable cb, bool reactivateTongue)
	{
		// Inserted straight at the head without going through the current node's handler, so
		// speech takes over from whatever is running.
		actions.Insert(0, new ActionNode( "speaking", new RoutineCall( delegate( ActionNode action){
			return speaking( clipname, cb, reactivateTongue);
		}),
		new RoutineCall( speakingHandler)));
	}
	
	/// <summary>
	/// Uses row 2. When the game is not paused, mode 0 at 8 fps is set; the completion callback
	/// switches back to mode 2 at 20 fps.
	/// </summary>
	IEnumerator speaking( string clipname, Boo.Lang.ICallable cb, bool reactivateTongue)
	{
		// set walt stuff
		Dictionary<string, float> props;
		
		Tongue.getInstance().setVisibility( false);
		
		Tongue.getInstance().active = false;
		
		saying = clipname;
		if( Globals.debug())
			Debug.Log( "walt: " + clipname);
		
		// get textbox
		Subtitles.getInstance().showSubtitle( clipname);
		
		float rowNumber = 2;
		animator.reset();
		props = animator.props;
		props["rowNum"] = rowNumber;
		if( !Globals.paused)
		{
			
			props["mode"] = 0;
			props["fps"] = 8f;
		}
		animator.setStaticProps();
		
		animator.registerCallback( new VoidCall( delegate{
										
			if( reactivateTongue)
			{
				Tongue.getInstance().setVisibility( true);
				Tongue.getInstance().active = true;
			}
										
			Globals.stopClipByName( Globals.getWalt(), clipname);
			
			props["mode"] = 2;
			props["fps"] = 20f;
			
			animator.setStaticProps();
			
		}));
		animator.resume();
		
		if( !Globals.paused)
		{
		
			AudioSource src = null;
			
			// Picks the walt AudioSource whose clip name matches; when several match, the last one
			// wins, and when none match there is no wait.
			foreach( AudioSource source in Globals.getWalt().GetComponents(typeof(AudioSource)))
			{
				if( source.clip.name == clipname)
					src = source;
			}
			
			// find clip volume
			if( src != null)
			{
			
				if( Globals.sfxEnabled)
					src.PlayOneShot( src.clip);
				
				// For the clip's length, the tongue is hidden and deactivated again every frame.
				float audiostart = Time.time;
				while( Time.time < audiostart + src.clip.length)
				{
					Tongue.getInstance().setVisibility( false);
					Tongue.getInstance().active = false;
					yield return null;
				}
			}
			
			// back to idle
			animator.reset();
		}
		
		// When paused, the routine skips audio and the animator reset, but still restores the
		// tongue, runs the callback and hides the subtitle after one frame.
		yield return null;

		// reaktiviere tongue?
		if( reactivateTongue)
		{
			Tongue.getInstance().setVisibility( true);
			Tongue.getInstance().active = true;
		}
		
		// mache cb
		cb.Call( new object[0]);
		
		Subtitles.getInstance().hideSubtitle( clipname);
		
		yield return null;
	}
	
	IEnumerator speakingHandler( ActionNode action)
	{
		yield return null;
	}
	
	
	public override Vector3 transformToNaturalCoords()
	{
		// While movePlatform is set, the platform's x follows the walt object's local x;
		// jumpRoutine turns this off.
		if( movePlatform)
		{
			float x = Globals.getWalt().transform.localPosition.x;
			
			Vector3 coords = Globals.getPlatform().transform.localPosition;
			
			coords.x = x;
			
			Globals.getPlatform().transform.localPosition = coords;
		}
		
		return base.transformToNaturalCoords();
	}
	
	/// <summary>
	/// Toggles alpha between 1 and 0.66 while invincible, with growing pauses of (count/50)^1.2
	/// seconds: about 0.009 s after the first toggle and 1 s after the fiftieth.
	/// </summary>
	public virtual IEnumerator blink()
	{
		int count = 0;
		while( isInvincible)
		{
			if( Globals.getWalt().renderer.material.GetColor( "_Color") == new Color (1,1,1,1))
				Globals.getWalt().renderer.material.SetColor( "_Color", new Color (1,1,1,0.66f));
			else
				Globals.getWalt().renderer.material.SetColor( "_Color", new Color (1,1,1,1));
			yield return new WaitForSeconds( Mathf.Pow( ++count/50f, 1.2f));
		}
		yield return null;
	}
	
	public virtual void invincible()
	{
		isInvincible = true;
		hurtAlpha = 1f;
		invincibleStart = Time.time;
	}
	
	public virtual void vincible()
	{
		hurtAlpha = 0;
		isInvincible = false;
	}
	
	public virtual float health()
	{
		// Rounded, so a remaining 0.4 hit points counts as 0 in hurt.
		return Mathf.Round( hitPoints);
	}
	
	public virtual void heal( float amount)
	{
		// healing is set before the hit point check, so the next finished eat queues doHeal even
		// at full health.
		healAmount = amount; healing = true;
		Observer.getInstance().fireEvent("heal");
		if( hitPoints < maxHitPoints)
		{
			if( Globals.healAura == null)
				Globals.healAura = GameObject.Find("HealAura");
				Globals.healAura.renderer.enabled = true;
			
			// Clamped to the maximum: 3 hit points plus 2 with a maximum of 4 gives 4.
			hitPoints = Mathf.Min( hitPoints + healAmount, maxHitPoints);
			Globals.playClipByName( Globals.getWalt(), "heilung");
			SpriteAnimator spriteAnimator = ( (AnimateMe) Globals.healAura.GetComponent( typeof( AnimateMe))).animator;
				
			spriteAnimator.reset();
			spriteAnimator.resume();
		}
	}
	
	/// <summary>
	/// Updates the damage and rage textures for the new health, then pauses and hides the heal
	/// aura.
	/// </summary>
	public virtual IEnumerator doHeal( ActionNode action)
	{
		// set the proper texture, bassiert auf healthDeficit
		Globals.getWalt().renderer.material.SetTexture("_MainTex", texs[ healthDeficit()]);
		Globals.rageAura.renderer.material.SetTexture("_MainTex", rageTexs[ healthDeficit()]);
		
		// health aura pausiseren udn nicht sichtbar machen
		if( Globals.healAura == null)
			Globals.healAura = GameObject.Find( "HealAura");
		
		SpriteAnimator healAnimator = ((AnimateMe) Globals.healAura.GetComponent( typeof( AnimateMe))).animator;
		healAnimator.pause();
		Globals.healAura.renderer.enabled = false;
		yield return null;
	}
	
	public virtual int healthDeficit()
	{
		// Rounded missing hit points, clamped to the last texture; with a maximum of 4, hit points
		// of 1.4 give 3, and hit points of 0 give 4, clamped to 3.
		return Mathf.Min( UnityScript.Lang.UnityBuiltins.parseInt( Mathf.Round(  maxHitPoints - hitPoints )), spriteCount - 1); // - 1, weil die txtures bei 0 anfängt
	}
	
	public virtual void hurt( float amount)
	{
		// Ignored when the amount is not positive, while invincible or enraged, or while the game
		// is paused; hit points never go below 0.
		if( amount > 0)
		{
	
			if( !isInvincible && !enraged )
			{
				if( !Globals.paused)
				{	
					hitPoints = Mathf.Max(hitPoints - amount, 0);
					
					if( Globals.vibEnabled)
						Handheld.Vibrate();
					
					// For example, 4 hit points minus 3.6 leaves 0.4, which rounds to 0 and kills.
					if( health() == 0)
					{
						invincible();
						die();
					}
					else
					{
						// Random.Range with ints picks 1 to 3, so one of "ouch1", "ouch2" or
						// "ouch3" plays.
						Globals.playClipByName( Globals.getWalt(), "ouch" + Random.Range( 1, 4));
						invincible();	
						Observer.getInstance().fireEvent("hit");
						// jetzt vom füße duckn?
						duckAfterHit();
					}
				}
			}
		}
	}
	
	public virtual void die()
	{
		// The dying flag makes this run at most once, and god mode skips it entirely.
		if( !Globals.godMode && !dying)
		{
			RageThing.getInstance().toggleState( false);
			
			Globals.playClipByName(Globals.getWalt(), "walt_explode");
			
			dying = true;
			Observer.getInstance().fireEvent("died");
			isSurfing = false;
			
			Dictionary<string, float> props = animator.props;
			animator.reset();
			props["rowNum"] = 7;
			props["mode"] = 2;
			animator.setStaticProps();
			
			// clear actions
			actions[0].handleMessage = new VoidCall( delegate{});
			
			animator.registerCallback( new VoidCall( delegate{
				
				// make transparent

				Globals.getWalt().renderer.material.SetColor("_Color", new Color(1,1,1,0));
				actions.Insert( 0, new ActionNode( "splatter", new RoutineCall( splatterAndEnd)));
				animator.deregisterCallback();
				animator.reset();
			}));
			animator.resume();
			
			// disable tongue
			Tongue.getInstance().setVisibility( false);
			
		}
	}
	
	/// <summary>
	/// Waits 0.2 s, splatters, then waits 0.8 s more before game over.
	/// </summary>
	IEnumerator splatterAndEnd( ActionNode action)
	{
		float start = Time.time;
		// wait for splat rise
		while( Time.time < start + 0.2f)
			yield return null;
		
		// jetzt splatter, oder?
		splatter( true);
		Globals.playClipByName( Globals.getWalt(), "squelch");
		
		yield return null;
		
		start = Time.time;
	
		while( Time.time < start + 0.8f)
			yield return null;
		
		// and now, gameover
		Globals.gameOver();
	
		Splatter.activated = false;
	}
	
	public virtual void splatter( bool b)
	{
		((Splatter) GameObject.Find("Frogo/Splatter").GetComponent( typeof( Splatter))).splatter(b);
	}
	
	public override System.Action collides( Collidable other)
	{
		// Inactive, for example during the water jump, means no collision effects.
		if( !active)
			return delegate{};
		
		if( other is Drone)
		{
			
			Drone drone = other as Drone;
			
			// Drone damage needs the attack state and both overlap checks; the damage is applied
			// only when the returned action is invoked.
			if ( (drone.getState() == "attackAnimation") && boundingBoxCheck( drone) && exactMatch( drone))
			{
				return delegate{ hurt( drone.getDamage()); };
			}
		}
		else if( other is Abwasser || other is FireSteam || other is CollidableObj)
		{
			// For these obstacle types the obstacle's own collides decides the effect, with this
			// character as the other party.
			return other.collides( this);
		}
		
		return delegate{};
		
	}
	
	public virtual void followTongue( float alpha)
	{
		
		// zuerst das eat disablen, ppllleassee :D
		eatAnimator.reset();
		eatPlane.renderer.enabled = false;
		// alpha 90 gives angle 315 and index 7; alpha 45 gives angle 0 and index 0. Each index
		// covers a 45 degree step.
		angle = (360-(Mathf.FloorToInt( alpha) - 45)) % 360; // tongue verlängert sich ja gegengleich zur rotation, deswegen funzt das so mit den winkeln
		index = Mathf.RoundToInt( angle/45f) % 8;
		
		Dictionary<string, float> props = animator.props;
		animator.reset();
		props["rowNum"] = 6;
		props["mode"] = 2; // right, !animate
		animator.setStaticProps();
		
		Vector2 size = new Vector2( 1 / props["colCount"], 1 / props["rowCount"]);
		// Picks column index in row rowNum counted from the top; for example, with 8 columns and 8
		// rows on row 6, the size is 0.125 and the y offset is 1 - 0.125 - 0.75 = 0.125.
		Vector2 offset = new Vector2( index * size.x, 1 - size.y - props["rowNum"] * size.y);
		Globals.setTextureStuff( Globals.getWalt(), "_MainTex", offset, new Vector2( size.x * props["scaleX"], size.y * props["scaleY"]) );
	}
	
	public virtual void startEating()
	{
		// The idle handler accepts "eat" whatever the tongue state is.
		actions[0].send( new ActionNode("eat", new RoutineCall( eat)));
	}
	
	public virtual void idleAnimate()
	{
	}
	
	
	static public void setMeOnFire( bool active)
	{
		
		// Switches every particle emitter and the light under the walt object's "OIl_Fire" child.
		foreach( ParticleEmitter e in Globals.getWalt().transform.Find("OIl_Fire").transform.GetComponentsInChildren( typeof( ParticleEmitter)))
		{
			e.emit = active;
		}
		
		( (Light) Globals.getWalt().transform.Find("OIl_Fire").transform.GetComponentInChildren( typeof( Light))).enabled = active;
	}
	
	public virtual void jumpIntoTheWater( int dir)
	{
		Boo.Lang.ICallable jump = new RoutineCall( delegate( ActionNode action)
		{
			return jumpRoutine( dir);
		});
		
		// Ignored in god mode or while enraged; the idle handler accepts it only while the tongue
		// is idle.
		if( !Globals.godMode && !enraged)
			actions[ 0].send( new ActionNode("jumpIntoTheWater", jump));
	}
	
	IEnumerator jumpRoutine( int dir)
	{
		Observer.getInstance().fireEvent( "jumpIntoWater");
		Tongue.getInstance().setVisibility( false);
		Tongue.getInstance().active = false;
		RageThing.getInstance().toggleState( false);
		
		// A burning character shows fire for 1 s; otherwise the splash and foam animations play,
		// and each is restarted once by the splash callback.
		if( burning)
		{	
			setMeOnFire( true);
			float startTime = Time.time;
			while( Time.time - startTime < 1)
				yield return null;
		}
		else
		{
			float jumpTime = 0; // the single anims should be quick
			SpriteAnimator spritzAnimator = ( (AnimateMe) Globals.spritz.transform.GetComponent( typeof( AnimateMe))).animator;
			spritzAnimator.reset();
			spritzAnimator.resume();
			Globals.spritz.renderer.enabled = true;
			
			SpriteAnimator schaumAnimator = ( (AnimateMe) Globals.waltSchaum.transform.GetComponent( typeof( AnimateMe))).animator;
			schaumAnimator.reset();
			schaumAnimator.resume();
			Globals.waltSchaum.renderer.enabled = true;
			
			spritzAnimator.registerCallback( new VoidCall( delegate{
				
				spritzAnimator.reset();
				spritzAnimator.resume();
				spritzAnimator.registerCallback( new VoidCall( delegate{
					
					Globals.spritz.renderer.enabled = false;
					jumpTime = Time.time;
				}));
				
				schaumAnimator.reset();
				schaumAnimator.resume();
				schaumAnimator.registerCallback( new VoidCall( delegate{
					
					Globals.waltSchaum.renderer.enabled = false;
					jumpTime = Time.time;
					
				}));
			}));
			
			// wait until both are ready
			while( Time.time < jumpTime || jumpTime == 0)
				yield return null;
			
		}
		
		Globals.playClipByName( Globals.getWalt(), "ay");
		
		float rowNumber = dir == 1 ? 0f : 1f;
		Dictionary<string, float> props = animator.props;
		animator.reset();
		props["rowNum"] = rowNumber;
		props["mode"] = 2; // right
		props["fps"] = 10f;
		props["maxCol"] = 6f;
		animator.setStaticProps();
		// Computed once from the smoothed delta time, then used unchanged for every frame of the
		// jump; a delta of 0.02 gives (2.4 * dir, 1).
		Vector2 jumpSpeed = new Vector2( dir*Globals.getSmoothDeltaTime() * 120, Globals.getSmoothDeltaTime() * 50);
		
		animator.registerCallback( new VoidCall( delegate{}));
		animator.resume();
		
		Vector2 size = new Vector2( 1 / props["colCount"], 1 / props["rowCount"]);
		Vector2 offset = new Vector2( size.x, 1 - size.y - props["rowNum"] * size.y);
		
		// The platform stops following the character, and collisions become no-ops for the rest of
		// the jump.
		movePlatform = false;
		active = false;
		
		// extra setup for snake mode
		Globals.end = true;
		
		// After frame 3 is reached the animator is paused, and frames 3, 4 and 5 are set by hand
		// for the rise, the fall and the fly-out.
		while( animator.index < 3)
			yield return null;
		
		animator.pause();
		offset = new Vector2( 3* size.x, 1 - size.y - props["rowNum"] * size.y);
		Globals.setTextureStuff( Globals.getWalt(), "_MainTex", offset);
		while( Globals.getWalt().transform.localPosition.y < 23)
		{
			Tongue.getInstance().setVisibility( false);
			addToAbstractCoordinates( jumpSpeed);
			
			yield return null;
		}
		
		offset = new Vector2( 4* size.x, 1 - size.y - props["rowNum"] * size.y);
		Globals.setTextureStuff( Globals.getWalt(), "_MainTex", offset);
		// Falls at twice the rise speed until y drops to 13 or below.
		while( Globals.getWalt().transform.localPosition.y > 13)
		{
			Tongue.getInstance().setVisibility( false);
			addToAbstractCoordinates( new Vector2( jumpSpeed.x, -2 * jumpSpeed.y));
			
			yield return null;
		}
		
		// reposition
		addToAbstractCoordinates( new Vector2( 0, -31 - coordinates.y));
		
		setMeOnFire( false);
		
		// jetzt muss er rausfliegen
		
		offset = new Vector2( 5* size.x, 1 - size.y - props["rowNum"] * size.y);
		Globals.setTextureStuff( Globals.getWalt(), "_MainTex", offset);
		// move to level edge
		while( Globals.getWalt().transform.localPosition.x > -15)
		{
			Tongue.getInstance().setVisibility( false);
			// Moves left by 50 units per second of smoothed delta time until local x reaches -15
			// or less.
			Frogo.getMe().addToAbstractCoordinates( new Vector2( -50 * Globals.getSmoothDeltaTime(), 0));
			yield return null;
		}
		
		// und gameover
		
		Observer.getInstance().fireEvent( "died");
		// Restores the animator props before game over.
		props["mode"] = 2; // right
		props["fps"] = 20f;
		props["maxCol"] = 8f;
		animator.setStaticProps();
		
		
		Globals.gameOver();
			
		yield return null;
	}
	
	public virtual void duckAfterHit()
	{
		// Tongue and bomb panel collisions stay off until the duck animation's callback turns them
		// back on.
		Tongue.getInstance().setVisibility( false);
		BombPanelSet.getInstance().setCollidable(false);
		Boo.Lang.ICallable duck = new RoutineCall( duckAnimate);
				
		actions[0].send( new ActionNode( "duckAnimate", duck));
		
		
	}
	
	IEnumerator duckAnimate( ActionNode action)
	{
		float rowNumber = 5;
		Dictionary<string, float> props = animator.props;
		animator.reset();
		props["rowNum"] = rowNumber;
		props["mode"] = 2; // right
		animator.setStaticProps();
		
		animator.registerCallback( new VoidCall( delegate{
		
			Tongue.getInstance().setVisibility( true);
			BombPanelSet.getInstance().setCollidable(true);
			animator.deregisterCallback();
			animator.reset();
			
		}));
		animator.resume();
		
		// Updates the damage textures to the health left after the hit, then shows column 0 of row
		// 5.
		Globals.getWalt().renderer.material.SetTexture("_MainTex", texs[ healthDeficit()]);
		Globals.rageAura.renderer.material.SetTexture("_MainTex", rageTexs[ healthDeficit()]);

		Vector2 size = new Vector2( 1 / props["colCount"], 1 / props["rowCount"]);
		Vector2 offset = new Vector2( 0, 1 - size.y - props["rowNum"] * size.y);
		Globals.setTextureStuff( Globals.getWalt(), "_MainTex", offset);
		
		yield return null;
	}
}
