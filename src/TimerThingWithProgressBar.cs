/*
 * Adds a shrinking progress bar to a timer. update sets barDisplay to the remaining fraction
 * before the base countdown runs, and Timer.OnGUI draws the bar at pos with a size scaled by the
 * screen scale.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class TimerThingWithProgressBar : TimerThing
{
	public float barDisplay;
	public Vector2 pos;
	public Vector2 size;
	public Texture2D progressBarEmpty;
	public Texture2D progressBarFull;
	private bool _initialized;
	public TimerThingWithProgressBar(Boo.Lang.ICallable cb, float interval, Vector2 pos, Vector2 size, Texture2D emptyTex, Texture2D fullTex) : base(cb, interval)
	{
		if (!_initialized)
		{
			barDisplay = 1.0f;
			_initialized = true;
		}
		this.pos = pos;
		this.size = size;
		progressBarEmpty = emptyTex;
		progressBarFull = fullTex;
		this.size.x *= Globals.screenScale.x;
		this.size.y *= Globals.screenScale.y;
	}
	public TimerThingWithProgressBar(Boo.Lang.ICallable cb, float interval, Vector2 pos, Vector2 size) : base(cb, interval)
	{
		if (!_initialized)
		{
			barDisplay = 1.0f;
			_initialized = true;
		}
		this.pos = pos;
		this.size = size;
		this.size.x *= Globals.screenScale.x;
		this.size.y *= Globals.screenScale.y;
	}
	public override bool update()
	{
		if (!paused)
			barDisplay = 1.0f - (Time.time - time) / interval;
		return base.update();
	}
}
