/*
 * Connects the player object to Unity input and rendering: Start wires up the shared Frogo
 * instance, starts its action coroutine and schedules repeating idle, tilt and touch polling. Tilt
 * readings are smoothed by a low-pass filter into a surf target position and speed, which Update
 * applies each frame while the instance is surfing and active and the game is unpaused. Touches
 * and mouse clicks drag and drop the tongue, and OnGUI fades a full-screen hurt overlay during
 * invincibility. CallableAction adapts a parameterless delegate to the ICallable listener
 * interface.
 */
using Boo.Lang;
using Boo.Lang.Runtime;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class FrogoBehaviour : MonoBehaviour
{
	/// <summary>
	/// Statics, reset in each Start; surfSpeed is also rewritten by every tilt poll that passes the
	/// dead zone.
	/// </summary>
	[NonSerialized] public static int platformDistance;
	[NonSerialized] public static float surfDistance;
	[NonSerialized] public static float surfSpeed;
	
	public GameObject tongueObject;
	public float AccelerometerUpdateInterval;
	public float LowPassKernelWidthInSeconds;
	public float maxAcceleration;
	public float minSurfDist;
	public float surfPosition;
	public SpriteAnimator animator;
	public Texture2D hurtTex;
	public float tilt;
	public short orientationFactor;
	/// <summary>
	/// Blend weight per filter step: 1/60 divided by 0.3 is about 0.056, so each reading moves the
	/// smoothed value about 5.6% toward the new sample.
	/// </summary>
	float LowPassFilterFactor;
	Vector3 lowPassValue;
	
	public Frogo instance;
	public int touchCount;
	public Touch touch;

	public virtual void OnMouseDown()
	{
		if ((!Globals.paused)) { Tongue.getInstance().drag(); }
	}

	public virtual void OnMouseUp()
	{
		if ((!Globals.paused)) { Tongue.getInstance().drop(); }
	}

	public virtual void Start()
	{
		// Horizontal gap between the current platform and the object named Platform1, truncated to
		// an int; 0 when either is missing.
		platformDistance = ((Globals.getPlatform() != null) && GameObject.Find("Platform1")) ? (int)(Mathf.Abs((Globals.getPlatform().renderer.transform.position.x - GameObject.Find("Platform1").renderer.transform.position.x))) : 0;
		surfDistance = 50;
		surfSpeed = 50;
		surfPosition = 0;
		maxAcceleration = 0.5f;
		minSurfDist = 10f;
		tongueObject = GameObject.Find("Tongue");
		AccelerometerUpdateInterval = 1.0f/60.0f;
		LowPassKernelWidthInSeconds = 0.3f;
		LowPassFilterFactor = AccelerometerUpdateInterval/LowPassKernelWidthInSeconds;
		lowPassValue = Input.acceleration;
		tilt = Input.acceleration.y;
		instance = Frogo.getMe();
		instance.eatSheets = getEatSheets();
		StringInstanceMap.addObject(transform.gameObject, instance);
		// defaultPosition is captured from the standard coordinates; surf uses it as the point the
		// frog returns to.
		instance.coordinates = instance.standardCoords;
		instance.defaultPosition = instance.coordinates;
		instance.surfDirection = 1;
		
		AnimateMe myAnimateMe = null;
		
		myAnimateMe = (AnimateMe)gameObject.transform.GetComponent(typeof(AnimateMe));
		
		if (myAnimateMe != null)
		{
			myAnimateMe.Awake();
			animator = myAnimateMe.animator;
		}
		
		Globals.bugwelle().renderer.enabled = false;
		StartCoroutine(instance.processActions());
		// Idle animation every second, tilt polling every 1/15 s, touch polling every 0.01 s.
		InvokeRepeating("idleAnimate", 0, 1);
		InvokeRepeating("onTilt", 0, 0.06666667f);
		InvokeRepeating("touchMe", 0, 0.01f);
		// One-shot listener: on the first hit, if PlayerPrefs has no earlier hit recorded, it
		// records one and shows the sidekick hint; either way it deregisters itself.
		Observer.getInstance().registerListener("hit", this, new CallableAction(delegate() {
			if (!PlayerPrefs.HasKey("gotHit") || (PlayerPrefs.GetInt("gotHit") <= 0))
			{
				PlayerPrefs.SetInt("gotHit", 1);
				PlayerPrefs.Save();
				Sidekick.getInstance().appearSayDisappear("eat_bugs");
			}
			Observer.getInstance().deregisterListener("hit", this);
		}));
	}

	public virtual List<Texture2D> getEatSheets()
	{
		var eatSheets = new List<Texture2D>();
		// The float counter prints as 1 to 4, and PadLeft adds the leading zero, giving suffixes
		// 01 to 04.
		for (float i = 1; (i <= 4); i++)
		{
			eatSheets.Add((Texture2D)(Resources.Load(RuntimeServices.op_Addition("Textures/walt_fressen_", i.ToString().PadLeft(2, '0')))));
		}
		return eatSheets;
	}
	
	public virtual void idleAnimate()
	{
		instance.idleAnimate();
	}
	
	public virtual void onTilt()
	{
		maxAcceleration = Globals.tiltSens;
		var lowPass = LowPassFilterAccelerometer();
		orientationFactor = Screen.orientation == ScreenOrientation.LandscapeLeft  ? (short)1 : (short)-1;
		orientationFactor = 1;
		// Dead zone: readings within 0.0001 of zero leave the surf state unchanged.
		if ((Mathf.Abs(lowPass) > 0.0001f))
		{
			// surfstart fires only on the transition into surfing.
			if (!Frogo.getMe().isSurfing) { Observer.getInstance().fireEvent("surfstart"); }
			Frogo.getMe().isSurfing = true;
			// Direction follows the sign of the change since the last poll; changes of 0.005 or
			// less keep the previous direction. E.g. tilt 0.10 and lowPass 0.12 give sign(-0.02) =
			// -1.
			Frogo.getMe().surfDirection = (int)(orientationFactor*((Mathf.Abs((tilt - lowPass)) <= 0.005f) ? Frogo.getMe().surfDirection : Mathf.Sign((tilt - lowPass))));
			var bugwelleScale = Globals.bugwelle().renderer.transform.localScale;
			// Mirrors the wave sprite horizontally to face the surf direction while keeping its
			// size.
			bugwelleScale.x = Frogo.getMe().surfDirection*Mathf.Abs(bugwelleScale.x);
			Globals.bugwelle().renderer.transform.localScale = bugwelleScale;
			tilt = lowPass;
			// Speed grows with the cube of twice the tilt: lowPass 0.25 gives 0.125 times smoothed
			// delta time times 5000.
			surfSpeed = Mathf.Pow((2*Mathf.Abs(lowPass)), 3)*Globals.getSmoothDeltaTime()*5000;
			// Target offset is proportional to tilt: with surfDistance 50 and maxAcceleration 0.5,
			// lowPass 0.25 gives 25, times orientationFactor.
			surfPosition = ((surfDistance/maxAcceleration)*lowPass)*orientationFactor;
			// The wave is shown only when the target is at least minSurfDist from the center.
			Globals.bugwelle().renderer.enabled = !(Mathf.Abs(surfPosition) < minSurfDist);
		}
	}
	
	public virtual float LowPassFilterAccelerometer()
	{
		// Exponential smoothing of the negated x acceleration, kept in the y component and clamped
		// to plus or minus maxAcceleration; every call advances the filter, so surf's check moves
		// it too.
		lowPassValue.y = Mathf.Max(-maxAcceleration, Mathf.Lerp(lowPassValue.y, -Input.acceleration.x, LowPassFilterFactor));
		lowPassValue.y = Mathf.Min(maxAcceleration, lowPassValue.y);
		return lowPassValue.y;
	}
	
	public virtual void surf(Frogo me)
	{
		if ((Mathf.Abs(LowPassFilterAccelerometer()) > 0))
		{
			// Distance from the current x to the target, which is surfPosition mirrored.
			var dist = ((-1f*surfPosition) - me.coordinates.x);
			// Damping by how far out the frog is, as a fraction of surfDistance: a full step below
			// 0.8, then a quadratic fall, e.g. 0.9 gives 1 - 0.01/0.05 = 0.8 and 1.0 gives 0.2.
			Func<float, float> getPartOfdist = delegate(float x) {
				return x < 0.8f ? 1f : 1f - Mathf.Pow(x - 0.8f, 2) / 0.05f;
			};
			// Inside 80% of surfDistance the whole remaining distance is covered in one step.
			var surfX = dist*getPartOfdist((Mathf.Abs((me.coordinates.x/surfDistance))));
			me.addToAbstractCoordinates(new Vector2(surfX, 0));
			if ((Mathf.Abs(surfPosition) < minSurfDist)) { me.isSurfing = false; }
		}
		else if ((!me.tipped))
		{
			me.isSurfing = false;
		}
		// Tipped mode: with the tongue hidden, the frog slides at surfSpeed toward defaultPosition
		// offset by surfDistance in surfDirection.
		if (me.tipped)
		{
		    Tongue.getInstance().setVisibility(false);
			// Moves one frame's travel in surfDirection while the end point is farther away than
			// that.
			if ((Mathf.Abs((me.coordinates.x - (me.defaultPosition.x + (me.surfDirection*surfDistance)))) > (Globals.getSmoothDeltaTime()*surfSpeed))) { me.addToAbstractCoordinates(new Vector2(((Globals.getSmoothDeltaTime()*me.surfDirection)*surfSpeed), 0)); }
			// Once within one frame's travel of defaultPosition and surfReturning is set, surfing
			// and tipping end and x snaps exactly to defaultPosition.
			if ((Mathf.Abs((me.coordinates.x - me.defaultPosition.x)) < (Globals.getSmoothDeltaTime()*surfSpeed)))
			{
				if (instance.surfReturning)
				{
					me.isSurfing = false;
					me.tipped = false;
					instance.surfReturning = false;
					me.addToAbstractCoordinates(new Vector2((me.defaultPosition.x - me.coordinates.x), 0));
				}
			}
		}
	}
	
	public virtual void setTexture(Dictionary<string, float> props, int index)
	{
		// Sprite-sheet cell: with colCount 4 and rowCount 2 a cell is 0.25 by 0.5, and index 1 on
		// rowNum 0 gives offset (0.25, 0.5), because texture v runs bottom-up and row 0 is the top
		// row.
		var units = new Vector2((1f / (props["colCount"])), (1f / (props["rowCount"])));
		var offset = new Vector2((index*units.x), (((1f - units.y) - ((props["rowNum"])*units.y))));
		Globals.setTextureStuff(gameObject, "_MainTex", offset, new Vector2((units.x*(props["scaleX"])), (units.y*(props["scaleY"]))));
	}

	public virtual void touchMe()
	{
		// Release is taken from the touch kept since the previous tick, before it is replaced; once
		// handled, the kept touch is cleared so the release is handled only once.
		if ((!(RuntimeServices.EqualityOperator(touch, null)))) { if (((touch.phase == TouchPhase.Ended) || (touch.phase == TouchPhase.Canceled))) { OnMouseUp(); touch = new Touch(); } }
		touchCount = Input.touchCount;
		// Only single-finger input updates the kept touch; with zero or several fingers it is left
		// as it was.
		if ((touchCount == 1))
		{
			touch = Input.GetTouch(0);
			if ((touch.phase == TouchPhase.Began))
			{
				// A touch beginning 5 to 125 pixels in x and 5 to 125 pixels below the top edge is
				// ignored; touch y counts from the bottom.
				if ((!(touch.position.x < 5)) && (!(touch.position.x > 125)) && (!(touch.position.y > (Screen.height - 5))) && (touch.position.y >= (Screen.height - 125)))
				{
					return;
				}
				OnMouseDown();
			}
		}
	}

	public virtual void OnGUI()
	{
		if (instance.isInvincible)
		{
			if ((Time.time <= (instance.invincibleStart + instance.invincibleTime)))
			{
				// Fades by smoothed delta time divided by invincibleTime squared, never below 0;
				// with invincibleTime 2 that removes a quarter of full opacity per second.
				instance.hurtAlpha = Mathf.Max(0, (instance.hurtAlpha - (Globals.getSmoothDeltaTime()/(instance.invincibleTime*instance.invincibleTime))));
				Color guiColor = GUI.color;
				guiColor.a = instance.hurtAlpha;
				GUI.color = guiColor;
				GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), hurtTex, ScaleMode.StretchToFill);
				// Restores full opacity so later GUI drawing is unaffected.
				guiColor = GUI.color;
				guiColor.a = 1;
				GUI.color = guiColor;
			}
			else
			{
				instance.vincible();
			}
		}
	}

	public virtual void Update()
	{
		if (!Globals.paused) { if (instance.isSurfing) { if (instance.active) { surf(instance); } } }
	}

	public virtual void Main()
	{
	}
}

/// <summary>
/// Arguments passed to Call are ignored and it returns null.
/// </summary>
public class CallableAction : ICallable
{
	private readonly Action action;

	public CallableAction(Action action)
	{
		this.action = action;
	}

	public object Call(object[] args)
	{
		action();
		return null;
	}
}
