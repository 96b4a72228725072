using System;
using UnityEngine;

/// <summary>
/// The frog's rage: every score fills the bar (amount up to maxAmount); full, the rage buttons
/// show, and touching both at the same time enrages the frog for rageTime seconds: it burns, with
/// the rage aura and tongue, and takes no damage. Then the bar is used up until a checkpoint.
/// </summary>
[Serializable]
public class RageThing
{
	[NonSerialized]
	public static RageThing instance;

	public float amount;
	public float maxAmount = 20;
	public bool rageUsed;
	public float rageTime = 10;
	public float rageLeft;

	public static RageThing getInstance()
	{
		if (instance == null)
		{
			instance = new RageThing();
		}
		return instance;
	}

	/// <summary>
	/// Starts or ends rage. Ending it (also on death and loading) uses the bar up, hides the
	/// buttons and fires "rageUsed"; when the frog is not enraged, ending it does nothing.
	/// </summary>
	public virtual void toggleState(bool b)
	{
		if (b == Frogo.getMe().enraged)
		{
			return;
		}
		Frogo.getMe().enraged = b;
		Frogo.setMeOnFire(b);
		Tongue.setMeOnFire(b);
		rageLeft = rageTime;
		if (!b)
		{
			rageUsed = true;
			Globals.showRageButtons(false);
			Observer.getInstance().fireEvent("rageUsed");
		}
	}

	/// <summary>
	/// A new game or a try again: no rage, an empty bar and no rage buttons.
	/// </summary>
	public virtual void reset()
	{
		toggleState(false);
		amount = 0;
		rageUsed = false;
		Globals.showRageButtons(false);
	}

	/// <summary>
	/// The bar fills by n until it is full; then "enrageWalt" shows the rage buttons, once a bar.
	/// </summary>
	public virtual void more(int n)
	{
		if (amount >= maxAmount)
		{
			return;
		}
		amount = amount + n;
		if (amount >= maxAmount)
		{
			Observer.getInstance().fireEvent("enrageWalt");
		}
	}

	/// <summary>
	/// A checkpoint readies the next bar once rage has been used.
	/// </summary>
	public virtual void setParams(LevelMarker lm)
	{
		if (rageUsed)
		{
			amount = 0;
			rageUsed = false;
		}
	}

	/// <summary>
	/// Every frame of play: rage counts down to its end; otherwise touching both rage buttons
	/// (shown only while the bar is full) starts it.
	/// </summary>
	public virtual void update()
	{
		if (Globals.paused)
		{
			return;
		}
		if (Frogo.getMe().enraged)
		{
			rageLeft = rageLeft - Time.deltaTime;
			if (rageLeft <= 0)
			{
				toggleState(false);
			}
		}
		else if (touched(Globals.rageBarButtonLeft) && touched(Globals.rageBarButtonRight))
		{
			toggleState(true);
		}
	}

	/// <summary>
	/// Whether a finger is on this rage button while it is shown.
	/// </summary>
	public virtual bool touched(GameObject button)
	{
		if (!button || !button.activeSelf)
		{
			return false;
		}
		foreach (Touch t in Input.touches)
		{
			if (button.guiTexture.HitTest(t.position))
			{
				return true;
			}
		}
		return false;
	}
}
