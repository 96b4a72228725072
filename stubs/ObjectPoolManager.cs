// Stand-in for the object pool plug-in: a working pool. A destroyed pooled object is hidden and kept
// for its prefab; a reused one starts again like a new one (Awake, OnEnable, then Start before its
// next Update). New copies are named like Instantiate's.
using System.Collections.Generic;
using UnityEngine;

public static class ObjectPoolManager
{
    static readonly Dictionary<GameObject, List<GameObject>> free = new Dictionary<GameObject, List<GameObject>>();
    static readonly Dictionary<GameObject, GameObject> prefabOf = new Dictionary<GameObject, GameObject>();

    public static GameObject CreatePooled(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        List<GameObject> list;
        if (free.TryGetValue(prefab, out list))
        {
            list.RemoveAll(g => !g);
            if (list.Count > 0)
            {
                GameObject reused = list[list.Count - 1];
                list.RemoveAt(list.Count - 1);
                Player.Restart(reused);
                reused.transform.position = position;
                reused.transform.rotation = rotation;
                reused.SetActive(prefab.activeSelf);
                return reused;
            }
        }
        GameObject copy = (GameObject)Object.Instantiate(prefab, position, rotation);
        prefabOf[copy] = prefab;
        return copy;
    }

    // An object that did not come from the pool is destroyed.
    public static void DestroyPooled(GameObject obj)
    {
        GameObject prefab;
        if (!obj || !prefabOf.TryGetValue(obj, out prefab))
        {
            Object.Destroy(obj);
            return;
        }
        obj.SetActive(false);
        List<GameObject> list;
        if (!free.TryGetValue(prefab, out list)) free[prefab] = list = new List<GameObject>();
        if (!list.Contains(obj)) list.Add(obj);
    }
}
