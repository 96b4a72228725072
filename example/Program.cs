using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

// The start: does the Unity player's part. It builds the scenes as placeholders (Scenes), starts
// with the logo scene, runs frames and reads commands from standard input, one a line:
//   frames N | tap X Y | hold X Y [X Y ...] N | drag X1 Y1 X2 Y2 N | key NAME [N] | tilt X
//   screen | state | prefs | quit        (# starts a comment; X and Y from the top left)
// PlayerPrefs go to the file named by the PREFS environment variable (default playerprefs.json);
// SEED, if set, seeds Random.
public static class Program
{
    public static void Main(string[] args)
    {
        string seed = Environment.GetEnvironmentVariable("SEED");
        if (seed != null) UnityEngine.Random.seed = int.Parse(seed);
        Boot(Environment.GetEnvironmentVariable("PREFS") ?? "playerprefs.json");
        Run(Console.In, Console.Out);
    }

    // The player starts: the logo scene, as the build does.
    public static void Boot(string prefsPath)
    {
        PlayerPrefs.path = prefsPath;
        Player.sceneBuilder = Scenes.Build;
        Application.LoadLevel("logo");
    }

    public static void Run(TextReader input, TextWriter output)
    {
        string line;
        while ((line = input.ReadLine()) != null)
        {
            int hash = line.IndexOf('#');
            if (hash >= 0) line = line.Substring(0, hash);
            line = line.Trim();
            if (line == "") continue;
            if (line == "quit") break;
            output.WriteLine("> " + line);
            output.Write(Do(line));
        }
    }

    static int Int(string s) { return (int)float.Parse(s, CultureInfo.InvariantCulture); }

    // Runs one command and returns what it prints.
    public static string Do(string command)
    {
        string[] a = command.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
        switch (a[0])
        {
            case "frames": Player.Frames(Int(a[1])); return "";
            case "tap": Press(Int(a[1]), Int(a[2])); Player.Step(); Release(); Player.Frames(2); return "";
            case "hold":
                // One finger on each point, held together; the first is the pointer.
                Press(Int(a[1]), Int(a[2]));
                for (int i = 3; i + 1 < a.Length; i += 2) Input.SetTouch(i / 2, true, new Vector2(Int(a[i]), UnityEngine.Screen.height - Int(a[i + 1])));
                Player.Frames(Math.Max(1, Int(a[a.Length - 1])));
                for (int i = 3; i + 1 < a.Length; i += 2) Input.SetTouch(i / 2, false, Vector2.zero);
                Release(); Player.Frames(2); return "";
            case "drag":
            {
                float x1 = Int(a[1]), y1 = Int(a[2]), x2 = Int(a[3]), y2 = Int(a[4]);
                int n = Math.Max(1, Int(a[5]));
                for (int i = 0; i <= n; i++) { Press(x1 + (x2 - x1) * i / n, y1 + (y2 - y1) * i / n); Player.Step(); }
                Release(); Player.Frames(2); return "";
            }
            case "key":
            {
                string name = a[1];
                Input.SetKey(name, true);
                Player.Frames(a.Length > 2 ? Math.Max(1, Int(a[2])) : 1);
                Input.SetKey(name, false);
                Player.Frames(2); return "";
            }
            case "tilt": Input.acceleration = new Vector3(float.Parse(a[1], CultureInfo.InvariantCulture), 0, 0); return "";
            case "screen": return Screen();
            case "state": return State();
            case "prefs": return string.Concat(PlayerPrefs.all.OrderBy(e => e.Key).Select(e => "  " + e.Key + " = " + e.Value + "\n"));
            default: return "unknown command: " + a[0] + "\n";
        }
    }

    static void Press(float x, float y) { Input.SetPointer(true, new Vector2(x, UnityEngine.Screen.height - y)); }
    static void Release() { Input.SetPointer(false, Input.mousePosition); }

    // What a person would see and hear: the GUI drawn in the last frame, the visible renderers (not
    // fully transparent) and the sounds playing.
    public static string Screen()
    {
        System.Text.StringBuilder s = new System.Text.StringBuilder();
        foreach (Drawn d in GUI.screen) s.Append("  gui ").Append(d).Append('\n');
        Camera cam = Camera.main;
        if (cam != null)
            foreach (GameObject g in Player.all.ToArray())
            {
                if (!g || !g.activeInHierarchy || g.renderer == null || !g.renderer.enabled || g.renderer.material.color.a <= 0) continue;
                Vector3 p = cam.WorldToScreenPoint(g.transform.position);
                if (p.z <= 0 || p.x < 0 || p.x > UnityEngine.Screen.width || p.y < 0 || p.y > UnityEngine.Screen.height) continue;
                s.Append("  renderer ").Append(g.name).Append(" at (").Append((int)p.x).Append(", ").Append((int)(UnityEngine.Screen.height - p.y)).Append(")\n");
            }
        foreach (GameObject g in Player.all.ToArray())
            foreach (AudioSource a in g ? g.GetComponents(typeof(AudioSource)) : new Component[0])
                if (a.isPlaying) s.Append("  sound ").Append(a.clip.name).Append(" on ").Append(g.name).Append('\n');
        return s.ToString();
    }

    public static string State()
    {
        List<string> shown = new List<string>();
        foreach (var f in typeof(Menu).GetFields().Where(f => f.IsStatic && f.FieldType == typeof(bool) && f.Name.StartsWith("show")))
            if ((bool)f.GetValue(null)) shown.Add(f.Name.Substring(4));
        Frogo frogo = Frogo.me;
        return "  paused " + Globals.paused + ", game over " + Menu.showGameOver + ", shown [" + string.Join(", ", shown) + "]\n"
            + "  world " + Globals.currentWorld + ", level " + PlayerPrefs.GetString("level") + ", score " + Globals.highscore
            + ", multiplier " + (Multiplyers.instance != null ? Multiplyers.getInstance().getValue() : 1)
            + ", hit points " + (frogo != null ? frogo.health().ToString() : "-")
            + ", live enemies " + Globals.enemies.Count(g => g) + "\n";
    }
}
