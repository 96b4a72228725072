using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

// A fresh start of the game, as a new process would have: the player forgets its objects and the
// game's statics start again from their initializers. PlayerPrefs go to a file of the test's own.
public static class Fresh
{
    public static string Start(string prefsFile = null)
    {
        Player.Reset();
        Debug.quiet = true;
        foreach (Type t in typeof(Globals).Assembly.GetTypes())
        {
            if (t.IsGenericTypeDefinition) continue;
            foreach (FieldInfo f in t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsLiteral && !f.IsInitOnly) f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null);
            if (t.TypeInitializer != null) t.TypeInitializer.Invoke(null, null);
        }
        PlayerPrefs.path = prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".json");
        return PlayerPrefs.path;
    }
}
