/*
 * Creates an enemy spawner for this object and registers it with the instance map as a periodic
 * object. Its callable clones every collidable listed under this object's name in the spawner
 * properties.
 */
using System;

using UnityEngine;

[System.Serializable]
public class Spawner : MonoBehaviour
{
    public EnemySpawner instance;
    
    public virtual void Start()
    {
        SpawnerProperties properties = SpawnerProperties.getInstance();
        instance = new EnemySpawner(this.gameObject, new FunctionCallable(delegate(object[] args)
        {
            // Unity's overloaded null check means a destroyed spawner spawns nothing.
            if (this != null && properties.map.ContainsKey(this.gameObject.name))
            {
                foreach (Collidable collidable in properties.map[this.gameObject.name].list)
                {
                    Drone drone = collidable as Drone;
                    // args[0] is the spawner's own game object, passed in by the collision action
                    // of EnemySpawner.
                    GameObject obj = (GameObject)args[0];
                    // positioning at prototype's SpawnLoc or a predefined abstract position
                    if (Globals.getChildByName(obj, "SpawnLoc") != null)
                    {
                        drone.clone(this.gameObject.name, Globals.getChildByName(obj, "SpawnLoc").transform.position);
                    }
                    else
                    {
                        drone.clone(new Vector3(-1, -1, -1));
                    }
                }
            }
            return null;
        }
));
        StringInstanceMap.addPeriodicObject(this.gameObject, instance);
    }
    
    public virtual void Update()
    {
    }
}
