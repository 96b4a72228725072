/*
 * A static registry linking game objects and Collidables in both directions, with a separate
 * periodic registry. Adds and removals are queued and applied at the start of
 * transformObjectsToNaturalCoords. Unless paused, it moves visible objects to their natural
 * coordinates, then tests each visible initiator against every other entry and invokes each
 * returned action. The periodic pass moves periodic objects and tests them against main-map
 * initiators.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class StringInstanceMap
{
    /// <summary>
    /// A later registration for the same object replaces the pending one.
    /// </summary>
    [NonSerialized]
    public static Dictionary<UnityEngine.GameObject, Collidable> objectsToAdd = new Dictionary<UnityEngine.GameObject, Collidable>();

    [NonSerialized]
    public static Dictionary<UnityEngine.GameObject, Collidable> map = new Dictionary<UnityEngine.GameObject, Collidable>();

    [NonSerialized]
    public static Dictionary<Collidable, UnityEngine.GameObject> invertedMap = new Dictionary<Collidable, UnityEngine.GameObject>();

    [NonSerialized]
    public static List<UnityEngine.GameObject> objectsToRemove = new List<UnityEngine.GameObject>();

    [NonSerialized]
    public static List<Collidable> instancesToRemove = new List<Collidable>();

    [NonSerialized]
    public static Dictionary<UnityEngine.GameObject, Collidable> periodicMap = new Dictionary<UnityEngine.GameObject, Collidable>();

    [NonSerialized]
    public static Dictionary<Collidable, UnityEngine.GameObject> periodicInvertedMap = new Dictionary<Collidable, UnityEngine.GameObject>();

    public static Collidable getInstanceByGameObject(UnityEngine.GameObject g)
    {
        // Returns null for objects that are not mapped.
        return !map.ContainsKey(g) ? null : map[g];
    }

    public static UnityEngine.GameObject getGameObjectByInstance(Collidable o)
    {
        return !invertedMap.ContainsKey(o) ? null : invertedMap[o];
    }

    public static void transformObjectsToNaturalCoords()
    {
		// Removals run before adds, so an object removed and re-added in the same frame stays
		// registered.
		removeRegisteredObjects();
        addRegisteredObjects();

        if (!Globals.paused)
        {
            foreach (UnityEngine.GameObject item in map.Keys)
            {
				if (item != null && !RuntimeServices.EqualityOperator (map [item], null) && map [item].isVisible ())
				{
					UnityEngine.Vector3 c = map [item].transformToNaturalCoords ();

					if (item.transform.position != c) {
						item.transform.position = c;
					}
				}
            }

            foreach (Collidable item in map.Values)
            {
                if (item.isInitiator && item.isVisible())
                {
                    // Each visible initiator is tested against all n−1 other entries; 10 entries
                    // and 2 initiators make 18 calls.
                    foreach (Collidable e in map.Values) 
                    {
                        if (!RuntimeServices.EqualityOperator(item, e)) {
                            // The action runs during enumeration, so it must use the register
                            // methods; changing the dictionaries here would break the foreach.
                            item.collides(e).Invoke();
                        }
                    }
                }
            }
        }
    }

    public static void transformPeriodicObjectsToNaturalCoords()
    {
		foreach (UnityEngine.GameObject item in periodicMap.Keys)
		{
			if (periodicMap [item].isVisible ())
			{
				UnityEngine.Vector3 c = periodicMap [item].transformToNaturalCoords ();

				if (item.transform.position != c) {
					item.transform.position = c;
				}
			}
		}

		foreach (Collidable item in map.Values)
		{
			if (item.isInitiator && item.isVisible())
			{
				foreach (Collidable e in periodicMap.Values) 
				{
					if (!RuntimeServices.EqualityOperator(item, e)) {
						item.collides(e).Invoke();
					}
				}
			}
		}
    }

    public static void removeRegisteredObjects()
    {
        // A destroyed object compares equal to null and is skipped here; its queued instance still
        // removes the entry below.
        foreach (UnityEngine.GameObject o in objectsToRemove)
        {
            if (o != null && map.ContainsKey(o)) {
                invertedMap.Remove(map[o]);
                map.Remove(o);
            }
        }

        objectsToRemove.Clear();

        foreach (Collidable c in instancesToRemove)
        {
            if (c != null && invertedMap.ContainsKey(c))
            {
                map.Remove(invertedMap[c]);
                invertedMap.Remove(c);
            }
        }

        instancesToRemove.Clear();
    }

    public static void registerObjectForRemoval(UnityEngine.GameObject obj)
    {
        objectsToRemove.Add(obj);

        // Also queues the instance, so the entry can be removed even if the game object is
        // destroyed first.
        if (obj != null && RuntimeServices.ToBool(map.ContainsKey(obj)))
        {
            instancesToRemove.Add(map[obj]);
        }
    }

    public static void addPeriodicObject(UnityEngine.GameObject go, Collidable c)
    {
        // Drops the replaced instance's reverse entry so it no longer points back to this object.
        if (RuntimeServices.ToBool(periodicMap.ContainsKey(go)))
        {
            periodicInvertedMap.Remove(periodicMap[go]);
        }

        periodicMap[go] = c;
        periodicInvertedMap[c] = go;
    }

    public static void addObject(UnityEngine.GameObject go, Collidable c)
    {
        if (RuntimeServices.ToBool(map.ContainsKey(go)))
        {
            invertedMap.Remove(map[go]);
        }

        map[go] = c;
        invertedMap[c] = go;
    }

    public static void registerObjectForAdd(UnityEngine.GameObject go, Collidable c)
    {
        objectsToAdd[go] = c;
    }

    public static void addRegisteredObjects()
    {
        foreach (UnityEngine.GameObject go in objectsToAdd.Keys)
        {
            addObject(go, objectsToAdd[go]);
        }

        objectsToAdd.Clear();
    }
}
