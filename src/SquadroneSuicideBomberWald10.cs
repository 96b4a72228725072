/*
 * Wald drone that flies the "snake6" pattern with the parent's y=30 targets; getNew returns
 * another instance of this exact type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWald10:SquadroneSuicideBomberWald {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        squadronePattern = "snake6";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        // A first attack delay of 1 instead of the parent's 5, so this squadron starts attacking
        // sooner.
        firstAttackDelay=1;
        movingSpeed=15;
        targets = new List<Vector2> ();
        targets.Add(new Vector2 (-100, 30));
        targets.Add(new Vector2 (100, 30));
        origSpeed = movingSpeed;
        setAnimationSpeed (1);
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWald10();
    }

    #endregion


}
