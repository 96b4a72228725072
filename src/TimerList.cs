/*
 * Shared singleton list of timers. The newTimer overloads construct a TimerThing, append it and
 * return it so callers can pause or inspect it, and the Timer behaviour updates the list every
 * frame and drops fired timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class TimerList
{
	public List<TimerThing> timers;
	[NonSerialized]
	public static TimerList instance;
	public TimerList()
	{
		timers = new List<TimerThing>();
	}
	public static TimerList getInstance()
	{
		if (RuntimeServices.EqualityOperator(instance, null))
			instance = new TimerList();
		return instance;
	}
	public virtual TimerThing newTimer(Boo.Lang.ICallable cb, float interval)
	{
		TimerThing tt = new TimerThing(cb, interval);
		timers.Add(tt);
		return tt;
	}
	public virtual TimerThing newTimer(Boo.Lang.ICallable cb, Boo.Lang.ICallable updateFun, float interval)
	{
		TimerThing tt = new TimerThing(cb, updateFun, interval);
		timers.Add(tt);
		return tt;
	}
	public virtual TimerThing newTimer(Boo.Lang.ICallable cb, Boo.Lang.ICallable updateFun, Boo.Lang.ICallable startFun, float interval)
	{
		TimerThing tt = new TimerThing(cb, updateFun, startFun, interval);
		timers.Add(tt);
		return tt;
	}
	public virtual void pauseAll()
	{
		foreach (TimerThing tt in timers)
		{
			tt.pause();
		}
	}
	/// <summary>
	/// Clears only active. TimerThing.update checks paused, not active, so these timers keep
	/// counting and still fire, while Timer.OnGUI stops drawing their bars.
	/// </summary>
	public virtual void disableAll()
	{
		foreach (TimerThing tt in timers)
		{
			tt.active = false;
		}
	}
	public virtual void resumeAll()
	{
		foreach (TimerThing tt in timers)
		{
			tt.resume();
		}
	}
}
