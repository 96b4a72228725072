/*
 * Same as Fly except that getNew creates Fly2 instances.
 */
using UnityEngine;
using System;
using UnityScript.Lang;

[System.Serializable]
public class Fly2 : Fly
{
    public Fly2()
    {
    }

    public override Drone getNew()
    {
        return new Fly2();
    }
}
