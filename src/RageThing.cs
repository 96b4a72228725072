using System;

/// <summary>
/// The frog's rage: eating fills amount up to maxAmount.
/// </summary>
[Serializable]
public class RageThing
{
	[NonSerialized]
	public static RageThing instance;

	public float amount;
	public float maxAmount;
	public bool rageUsed;

	public static RageThing getInstance()
	{
		if (instance == null)
		{
			instance = new RageThing();
		}
		return instance;
	}

	public virtual void toggleState(bool b)
	{
	}

	public virtual void reset()
	{
		amount = 0;
		rageUsed = false;
	}

	public virtual void more(int n)
	{
		amount = amount + n;
	}

	public virtual void setParams(LevelMarker lm)
	{
	}

	// Rest of this class: see issue 9
}
