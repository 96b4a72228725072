using System;
using System.Reflection;
using UnityEngine;

// The scenes of the build, as placeholders: the objects that the code finds by name, path and tag,
// with the components and children that it reads, and the game's behaviours where the scene had
// them. Art is blank; a value that the scene held is set only where a job needs it.
public static partial class Scenes
{
    public static void Build(string name)
    {
        switch (name)
        {
            case "logo": Logo(); break;
            case "main": MainScene(); break;
            default:
                if (name.StartsWith("world") && name.Length == 7) World(int.Parse(name.Substring(5)));
                break;
        }
    }

    // A placeholder object under a parent (at its origin), with components.
    public static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        GameObject g = new GameObject(name);
        if (parent != null) { g.transform.parent = parent.transform; g.transform.localPosition = Vector3.zero; }
        foreach (Type t in components) Art(g.AddComponent(t));
        return g;
    }

    public static GameObject Obj(string name, GameObject parent, Vector3 localPosition, params Type[] components)
    {
        GameObject g = Obj(name, parent, components);
        g.transform.localPosition = localPosition;
        return g;
    }

    // Missing art: a blank texture or clip named after each empty field that holds art.
    public static Component Art(Component c)
    {
        foreach (FieldInfo f in c.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
        {
            if (f.GetValue(c) != null) continue;
            if (typeof(Texture).IsAssignableFrom(f.FieldType) && f.FieldType.IsAssignableFrom(typeof(Texture2D)))
            {
                Texture2D t = new Texture2D(64, 64);
                t.name = f.Name == "texture" ? c.name : f.Name;
                f.SetValue(c, t);
            }
            else if (f.FieldType == typeof(GUISkin)) f.SetValue(c, new GUISkin());
        }
        return c;
    }

    public static AudioSource Audio(GameObject g, string clip, float length)
    {
        AudioSource a = g.AddComponent<AudioSource>();
        a.clip = new AudioClip(clip, length);
        return a;
    }

    public static Animation Clip(GameObject g, string clip, float length, WrapMode wrap = WrapMode.Default)
    {
        Animation a = g.GetComponent<Animation>() ?? g.AddComponent<Animation>();
        AnimationClip c = new AnimationClip(clip, length);
        c.wrapMode = wrap;
        a.AddClip(c, clip);
        a.playAutomatically = false;
        return a;
    }

    public static void Event(GameObject g, string clip, float time, string function)
    {
        g.GetComponent<Animation>()[clip].clip.AddEvent(new AnimationEvent { time = time, functionName = function });
    }

    static void Logo()
    {
        GameObject cam = Obj("Main Camera", null, typeof(Camera));
        cam.tag = "MainCamera";
        Obj("Logo", null, typeof(LogoVideo), typeof(SplashScreen));
    }
}
