using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Starts the example as a user would, on a prefs file of the test's own, and finds what is drawn.
public static class Host
{
    // A first run, or a later one that continues the saved prefs.
    public static string Boot(string prefs = null, int frames = 200)
    {
        prefs = Fresh.Start(prefs);
        Program.Boot(prefs);
        Player.Frames(frames);
        return prefs;
    }

    // A later run: progress saved at a marker.
    public static string BootSaved(string world = "00", string level = "00")
    {
        string prefs = Fresh.Start();
        File.WriteAllText(prefs, "{\"world\":\"s:" + world + "\",\"level\":\"s:" + level + "\",\"tiltSens\":\"f:0.7\"}");
        return Boot(prefs);
    }

    public static Drawn Find(string texture)
    {
        Drawn d = GUI.screen.FirstOrDefault(x => x.texture == texture);
        Assert.True(d != null, texture + " is not on the screen: " + Program.Screen());
        return d;
    }

    public static void Tap(string texture)
    {
        Rect r = Find(texture).rect;
        Program.Do("tap " + (int)(r.x + r.width / 2) + " " + (int)(r.y + r.height / 2));
    }

    public static void Do(string command) { Program.Do(command); }

    // Frames run until done, at most this many; true if done.
    public static bool Until(Func<bool> done, int frames = 900)
    {
        while (!done() && frames-- > 0) Player.Step();
        return done();
    }
}

public static class HostSteps
{
    // A press on what is drawn with this texture, held for a frame; the release comes with Release.
    public static void Press(string texture)
    {
        Rect r = Host.Find(texture).rect;
        Input.SetPointer(true, new Vector2(r.x + r.width / 2, Screen.height - (r.y + r.height / 2)));
        Player.Step();
    }

    public static void Release()
    {
        Input.SetPointer(false, Input.mousePosition);
        Player.Step();
    }
}
