/*
 * Runs every timer in the shared TimerList each frame. It also draws the active timers that have
 * progress bars, using this component's textures when a timer supplies none.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class Timer : MonoBehaviour
{
	public TimerList timerList;
	public Texture2D progressBarBG;
	public Texture2D progressBar;
	public Texture2D progressBarFrame;
	public virtual void Start()
	{
		timerList = TimerList.getInstance();
	}
	public virtual void Update()
	{
		List<int> indicesForRemoval = new List<int>();
		for (int i = 0; i < timerList.timers.Count; i++)
		{
			TimerThing tt = timerList.timers[i];
			if (tt.update())
				indicesForRemoval.Add(i);
		}
		// Removing from the highest index down keeps the pending indices valid; deleting index 1
		// first would shift index 3 to 2.
		indicesForRemoval.Sort();
		indicesForRemoval.Reverse();
		foreach (int index in indicesForRemoval)
		{
			timerList.timers.RemoveAt(index);
		}
	}
	public virtual void OnGUI()
	{
		for (int i = 0; i < timerList.timers.Count; i++)
		{
			TimerThing tt = timerList.timers[i];
			if (tt is TimerThingWithProgressBar)
			{
				TimerThingWithProgressBar tpb = (tt as TimerThingWithProgressBar);
				if (tpb.active)
				{
					GUI.BeginGroup(new Rect(tpb.pos.x, tpb.pos.y, tpb.size.x, tpb.size.y));
					{
						GUI.Box(new Rect(0, 0, tpb.size.x, tpb.size.y), tpb.progressBarEmpty != null ? tpb.progressBarEmpty : progressBarBG, new GUIStyle());
						// Clips the full texture to barDisplay of the width, so 0.25 shows the
						// left quarter.
						GUI.BeginGroup(new Rect(0, 0, tpb.size.x * tpb.barDisplay, tpb.size.y));
						GUI.Box(new Rect(0, 0, tpb.size.x, tpb.size.y), tpb.progressBarFull != null ? tpb.progressBarFull : progressBar, new GUIStyle());
						GUI.EndGroup();
					}
					GUI.EndGroup();
					// The frame is drawn in screen coordinates, slightly larger than the bar.
					GUI.DrawTexture(new Rect(tpb.pos.x - 1.5f, tpb.pos.y - 3, tpb.size.x + 3, tpb.size.y + 3), progressBarFrame);
				}
			}
		}
	}
	public virtual void Main()
	{
	}
}
