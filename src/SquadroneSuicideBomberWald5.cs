/*
 * Wald drone that flies the "delta3" pattern with a first attack delay of 5; getNew returns
 * another instance of this exact type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWald5:SquadroneSuicideBomberWald {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        squadronePattern = "delta3";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        firstAttackDelay=5;
        movingSpeed=15;
        targets = new List<Vector2> ();
        // Targets sit at y=-20; a new list replaces the one base.init built.
        targets.Add(new Vector2 (-100, -20));
        targets.Add(new Vector2 (100, -20));
        origSpeed = movingSpeed;
        setAnimationSpeed (1);
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWald5();
    }

    #endregion


}
