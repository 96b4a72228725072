/*
 * Wiese drone that flies the "snake2" pattern, waits 5 before its first attack and sweeps at y=30;
 * getNew returns another instance of this type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese1:SquadroneSuicideBomberWiese {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        // Assigned before base.init so the pattern is in place during base setup.
        squadronePattern = "snake2";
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
        return new SquadroneSuicideBomberWiese1();
    }

    #endregion


}
