/*
 * A shared static list of drones; Add allows duplicates, and Remove drops only the first match.
 */
using System.Collections.Generic;

using System;
using Boo.Lang.Runtime;
[Serializable]
public class DroneList
{
    [NonSerialized]
    public static List<Drone> elements = new List<Drone>();

    public static void Add(Drone d)
    {
        elements.Add(d);
    }

    public static void Remove(Drone d)
    {
        elements.Remove(d);
    }
}
