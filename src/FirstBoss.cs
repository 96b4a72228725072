/*
 * Builds a LevelOneBoss when the scene starts, ties it to this game object, and passes it to the
 * DroneBehaviour on this object or its children.
 */
using UnityEngine;
using System;
using Boo.Lang;
using UnityScript.Lang;

[System.Serializable]
public class FirstBoss : MonoBehaviour
{
    public LevelOneBoss instance;
    
    public FirstBoss()
    {
    }

    public virtual void Start()
    {
        this.instance = new LevelOneBoss();
        this.instance.me = this.gameObject;
        ((DroneBehaviour) this.gameObject.transform.GetComponentInChildren(typeof(DroneBehaviour))).init(this.instance);
    }

    public virtual void Main()
    {
    }
}
