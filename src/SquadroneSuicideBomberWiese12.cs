/*
 * Wiese drone that flies the "snake8" pattern and sweeps between x=-100 and x=100 at y=30; getNew
 * returns another instance of this exact type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese12:SquadroneSuicideBomberWiese {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        squadronePattern = "snake8";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        // A delay of 1 rather than the parent's 5, so the first attack comes sooner.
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
        return new SquadroneSuicideBomberWiese12();
    }

    #endregion


}
