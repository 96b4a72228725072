/*
 * Drives per-frame placement and collision. LateUpdate updates the screen center, then runs the
 * main map's sync and collision sweep every frame. The periodic map runs every tenth frame. Once
 * per second, after 0.23 s, updateCoords also places every mapped object except "Tongue", whether
 * visible or not.
 */
using System;
using UnityScript.Lang;
using Boo.Lang.Runtime;
[Serializable]
public class Classes : UnityEngine.MonoBehaviour
{
    [NonSerialized]
    public static Classes self;

    public int counter;

    public virtual void Awake()
    {
        self = this;
        counter = 0;
    }

    public virtual void Start()
    {
        InvokeRepeating("updateCoords", 0.23f, 1);
    }

    public virtual void updateCoords()
    {
        foreach (UnityEngine.GameObject item in StringInstanceMap.map.Keys){
			if (item != null && !RuntimeServices.EqualityOperator (StringInstanceMap.map [item], null) && item.name != "Tongue")
			{
				UnityEngine.Vector3 c = StringInstanceMap.map [item].transformToNaturalCoords ();

				if (item.transform.position != c) {
					item.transform.position = c;
				}
			}
			
		}
    }

    public virtual void LateUpdate()
    {
        Globals.updateScreenCenter();
        StringInstanceMap.transformObjectsToNaturalCoords();

        // The counter starts at 0, so the periodic pass runs on the first frame and then every
        // tenth frame.
        if ((counter % 10) == 0)
        {
	        StringInstanceMap.transformPeriodicObjectsToNaturalCoords();
	        counter = 0;
        }

        counter++;
    }
}
