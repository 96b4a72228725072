using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game, as a new process would have: the player forgets its objects and the
// statics of the game and of the plug-ins' stand-ins start again from their initializers.
// PlayerPrefs go to a file of the test's own.
public static class Fresh
{
    static Dictionary<FieldInfo, object> initial;

    public static string Start(string prefsFile = null)
    {
        Player.Reset();
        Debug.quiet = true;
        UnityEngine.Random.seed = 1;
        if (initial == null)
        {
            // The game's statics as their initializers left them, read before any game code runs.
            initial = new Dictionary<FieldInfo, object>();
            foreach (Type t in typeof(Globals).Assembly.GetTypes().Concat(new[] { typeof(Facebook), typeof(FacebookAndroid), typeof(FacebookManager), typeof(TwitterAndroid), typeof(TwitterAndroidManager) }))
                if (!t.IsGenericTypeDefinition)
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        if (!f.IsLiteral && !f.IsInitOnly) initial[f] = f.GetValue(null);
        }
        // Collections start again empty; everything else takes its first value.
        foreach (KeyValuePair<FieldInfo, object> e in initial)
            e.Key.SetValue(null, e.Value is System.Collections.ICollection ? Activator.CreateInstance(e.Value.GetType()) : e.Value);
        Facebook.instance.scores.Clear();
        PlayerPrefs.path = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        return PlayerPrefs.path;
    }
}
