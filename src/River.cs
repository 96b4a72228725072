using System;
using UnityEngine;
using Boo.Lang.Runtime;

[Serializable]
/** 
* This holds the defaults of the River that you can't directly refer TO.
*/
public class RiverClass {
	/// The instance of this object.
	[System.NonSerialized]
	public static RiverClass instance;
	
	/// An instance of the river that constantly moves and never actually stops.
	public GameObject gameObject;
	
	/// \copydoc Singleton::getInstance()
	public static RiverClass getInstance() {
		// Created lazily on the first call and shared afterwards.
		if(RuntimeServices.EqualityOperator(instance, null)) instance = new RiverClass();

		return instance;
	}
}

/**
Holds functions which allow the player to control Walt - the hero.
*/
[Serializable]
public class River : MonoBehaviour
{

	/** The initial position of the river. */
	public float startX;

	/** The width of the chunk of river displayed. Remember: The parts of the river do actually move while the player* follows Walt instead. */
	public float width;

	/// Result of the raycast for the mouse position.
	[System.NonSerialized]
	public static RaycastHit hit;
	
	/// Ray from the main camera through the mouse position.
	[System.NonSerialized]
	public static Ray ray;
	
	/// Arrow key currently held: 1 for left, -1 for right, 0 for none.
	[System.NonSerialized]
	public static int pressed;
	
	/// Walt instance. Used most of the time.
	public Frogo waltInstance;

	public virtual void Start()
	{
		pressed = 0;
		
		waltInstance = Frogo.getMe();
		startX = renderer.transform.localPosition.x;
		// With localScale.x 2, scaleX 1 and colCount 5 this gives 2 * 5 * 5 = 50 units before the
		// river wraps.
		width = renderer.transform.localScale.x * (1f / (AnimatorProperties.getInstance().map[gameObject]["scaleX"] / AnimatorProperties.getInstance().map[gameObject]["colCount"])) * 5f;

		RiverClass.getInstance().gameObject = gameObject;
	}

	public virtual void Update()
	{
		moveRiver();
		
		// HOLD LEFT
		if (Input.GetKeyDown("left") && pressed == 0)
		{
			if (waltInstance.surfDirection == 1)
				waltInstance.surfReturning = false;
			// A nonzero value skips the mouse raycast; +1 yields direction -1 and -1 yields 1. A
			// cast result of 0 still falls back to the mouse.
			OnMouseDown((int)(waltInstance.waltDefaultPosition.x+1));
			pressed = 1;
		}
		
		// RELEASE LEFT
		if (Input.GetKeyUp("left") && pressed == 1) 
		{
			OnMouseUp();
			pressed = 0;
		}

		// HOLD RIGHT
		if (Input.GetKeyDown("right") && pressed == 0) 
		{
			if (waltInstance.surfDirection == -1)
				waltInstance.surfReturning = false;
			OnMouseDown((int)(waltInstance.waltDefaultPosition.x-1));
			pressed = -1;
		}
		
		// RELEASE RIGHT
		if (Input.GetKeyUp("right") && pressed == -1) 
		{
			OnMouseUp();
			pressed = 0;
		}
	}

	public virtual void moveRiver()
	{
		Vector3 pos = renderer.transform.position;
		// Drifts right one unit per second of smoothed frame time.
		pos.x += 1 * Globals.getSmoothDeltaTime();
		renderer.transform.position = pos;
		
		float dif = renderer.transform.localPosition.x - startX;
		
		// Moves the river to the one one edge and positions it there on the other edge.
		if(dif >= width) {
			// Subtracting width instead of resetting to startX keeps the overshoot, e.g. startX 0,
			// width 50, x 50.3 gives 0.3.
			float shift = renderer.transform.localPosition.x - width;
			
			Vector3 lp = renderer.transform.localPosition;
			lp.x = shift;
			renderer.transform.localPosition = lp;
		}
	}

	public virtual void OnMouseUp()
	{
		// surfReturning lets each press flip the wave only once.
		if(waltInstance.isSurfing && !waltInstance.surfReturning) {
			waltInstance.surfDirection = -waltInstance.surfDirection;
			
			Globals.bugwelle().renderer.enabled = false;

			waltInstance.surfReturning = true;
	    }
	}

	public virtual void OnMouseDown() 
	{
		OnMouseDown(0);
	}

	/** Called when the bugwelle should be flipped or created. */
	public virtual void OnMouseDown(int clicked)
	{
		ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
		Globals.getBoeing().collider.Raycast(ray, out hit, 200);
		
		waltInstance.tipped = true;

		// 0 means "use the mouse": the hit point is taken into Walt's local space and truncated.
		if(clicked == 0) {
			clicked = (int)Globals.getWalt().transform.InverseTransformPoint(hit.point).x;
		}
		
		// Clicks at or left of the default position give 1, others -1.
		waltInstance.surfDirection = clicked <= waltInstance.waltDefaultPosition.x ? 1 : -1;
		
		// "surfstart" fires only on the change from not surfing to surfing.
		if(!waltInstance.isSurfing)
			Observer.getInstance().fireEvent("surfstart");
		
		waltInstance.isSurfing = true;

		//Turn bugwelle
		float x = waltInstance.surfDirection * Mathf.Abs(Globals.bugwelle().renderer.transform.localScale.x);
		
		Vector3 scale = Globals.bugwelle().renderer.transform.localScale;
		scale.x = x;
		Globals.bugwelle().renderer.transform.localScale = scale;

		Globals.bugwelle().renderer.enabled = true;
	}
}
