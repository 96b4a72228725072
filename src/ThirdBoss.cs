/*
 * Gives this object's DroneBehaviour a new LevelThreeBoss at Start, then starts that behaviour.
 */
using System;
using UnityEngine;

[System.Serializable]
public class ThirdBoss : MonoBehaviour
{
    public virtual void Start()
    {
        ((DroneBehaviour) this.gameObject.transform.GetComponent(typeof(DroneBehaviour))).init(new LevelThreeBoss());
        ((DroneBehaviour) this.gameObject.transform.GetComponent(typeof(DroneBehaviour))).Start();
    }
}
