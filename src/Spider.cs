using UnityEngine;
using System;

/// <summary>
/// The spider that the spider spawners release (Spider_NN, SpinneKanalisation_NN), made from the
/// "AdamsSpider" template. It behaves as a plain Drone.
/// </summary>
[System.Serializable]
public class Spider : Drone
{
    public Spider()
    {
    }

    public override Drone getNew()
    {
        return new Spider();
    }
}
