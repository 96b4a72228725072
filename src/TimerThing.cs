/*
 * One-shot countdown that runs cb once more than interval seconds have passed since its start
 * time. Until then, each unpaused update runs startFun the first time and updateFun every time.
 * pause and resume shift the start time so paused spans do not count.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class TimerThing
{
	public float time;
	public Boo.Lang.ICallable cb;
	public float interval;
	public float origInterval;
	public bool active;
	public bool paused;
	public float pauseTime;
	public Boo.Lang.ICallable updateFun;
	public Boo.Lang.ICallable startFun;
	private bool _initialized;
	public TimerThing(Boo.Lang.ICallable cb, float interval)
	{
		if (!_initialized)
		{
			active = true;
			_initialized = true;
		}
		this.cb = cb;
		time = Time.time;
		this.interval = interval;
		origInterval = interval;
		// No-op defaults let update call these without null checks.
		updateFun = new CallableAdapter(delegate()
		{
		});
		startFun = new CallableAdapter(delegate()
		{
		});
	}
	public TimerThing(Boo.Lang.ICallable cb, Boo.Lang.ICallable updateFun, float interval)
	{
		if (!_initialized)
		{
			active = true;
			_initialized = true;
		}
		this.cb = cb;
		time = Time.time;
		this.interval = interval;
		origInterval = interval;
		this.updateFun = updateFun;
		startFun = new CallableAdapter(delegate()
		{
		});
	}
	public TimerThing(Boo.Lang.ICallable cb, Boo.Lang.ICallable updateFun, Boo.Lang.ICallable startFun, float interval)
	{
		if (!_initialized)
		{
			active = true;
			_initialized = true;
		}
		this.cb = cb;
		time = Time.time;
		this.interval = interval;
		origInterval = interval;
		this.updateFun = updateFun;
		this.startFun = startFun;
	}
	public virtual bool update()
	{
		if (!paused)
			if (!(Time.time <= time + interval))
			{
				cb.Call(new object[0]);
				return true;
			}
			else
			{
				startFun.Call(new object[0]);
				// Swapped for a no-op after its first run, so startFun runs only once.
				startFun = new CallableAdapter(delegate()
				{
				});
				updateFun.Call(new object[0]);
			}
		return false;
	}
	public virtual void pause()
	{
		pauseTime = Time.time;
		paused = true;
		active = false;
	}
	/// <summary>
	/// Shifts the start forward by the paused span, e.g. started at 10, paused at 14, resumed at 20
	/// gives a start of 16, so 4 seconds still count as elapsed. A timer that was not paused keeps
	/// its start.
	/// </summary>
	public virtual void resume()
	{
		if (paused)
			time = Time.time - (pauseTime - time);
		paused = false;
		active = true;
	}
}
