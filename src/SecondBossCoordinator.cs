using System;
using UnityEngine;

/// <summary>
/// Starts the world-2 boss: gives the DroneBehaviour beside it a LevelTwoBoss, as ThirdBoss does
/// for LevelThreeBoss.
/// </summary>
[System.Serializable]
public class SecondBossCoordinator : MonoBehaviour
{
    public virtual void Start()
    {
        ((DroneBehaviour) this.gameObject.transform.GetComponent(typeof(DroneBehaviour))).init(new LevelTwoBoss());
        ((DroneBehaviour) this.gameObject.transform.GetComponent(typeof(DroneBehaviour))).Start();
    }
}
