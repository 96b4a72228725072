/*
 * Keeps a counter, gots, stored in PlayerPrefs under "multi_" plus code; the constructor lets
 * listenerSetup wire this instance to events and keeps what getValue returns, coerced to a
 * callable.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;

[Serializable]
public class Multiplyer
{
	public string code;
	public Boo.Lang.ICallable getValue;
	public int gots;
	public TimerThing timer;

	public Multiplyer(string code, Boo.Lang.ICallable listenerSetup, Boo.Lang.ICallable getValue)
	{
		this.code = code;
		listenerSetup.Call(new object[] { this });
		// getValue is called once here; the field stores its result, not the argument itself.
		var o = getValue.Call(new object[] { this });
		this.getValue = o as Boo.Lang.ICallable ?? (Boo.Lang.ICallable) RuntimeServices.Coerce(o, typeof (Boo.Lang.ICallable));
		timer = TimerList.getInstance().newTimer(new ActionCallable(() => { }), 0);
	}

	public virtual void save()
	{
		PlayerPrefs.SetInt(getPlayerPrefKey(), gots);
	}

	public virtual Dictionary<string, int> getSaveDict()
	{
		var res = new Dictionary<string, int>();
		res.Add(getPlayerPrefKey(), gots);
		return res;
	}

	public virtual string getPlayerPrefKey()
	{
		return "multi_" + code;
	}

	public virtual void reset()
	{
		gots = 0;
		PlayerPrefs.SetInt(getPlayerPrefKey(), gots);
	}
}
