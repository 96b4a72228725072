/*
 * Wiese drone that flies the "snake3" pattern and keeps the parent's values, first attack delay 5
 * included; getNew returns another instance of this type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese2:SquadroneSuicideBomberWiese {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        // Set before base.init so base setup already sees this pattern; the lines after it reapply
        // the parent's numbers.
        squadronePattern = "snake3";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        firstAttackDelay=5;
        movingSpeed=15;
        targets = new List<Vector2> ();
        targets.Add(new Vector2 (-100, 30));
        targets.Add(new Vector2 (100, 30));
        origSpeed = movingSpeed;
        setAnimationSpeed (1);
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWiese2();
    }

    #endregion


}
