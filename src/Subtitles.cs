/*
 * Lazily created singleton that routes show and hide requests to the SubtitleBehaviour it was
 * first created with. showSubtitle changes the text only when subtitles are enabled in Globals and
 * the key exists; otherwise the current line stays.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class Subtitles
{
	[NonSerialized]
	public static Subtitles instance;
	public SubtitleBehaviour myBehaviour;
	public Subtitles()
	{
	}
	public Subtitles(SubtitleBehaviour s)
	{
		myBehaviour = s;
	}
	public static Subtitles getInstance()
	{
		if (RuntimeServices.EqualityOperator(instance, null))
			instance = new Subtitles();
		return instance;
	}
	public static Subtitles getInstance(SubtitleBehaviour s)
	{
		if (RuntimeServices.EqualityOperator(instance, null))
			instance = new Subtitles(s);
		return instance;
	}
	public virtual void showSubtitle(string name)
	{
		if (Globals.subEnabled && myBehaviour.subs.ContainsKey(name))
			myBehaviour.actualSub = myBehaviour.subs[name];
	}
	/// <summary>
	/// Clears whatever is shown; the name is not checked.
	/// </summary>
	public virtual void hideSubtitle(string name)
	{
		myBehaviour.actualSub = null;
	}
}
