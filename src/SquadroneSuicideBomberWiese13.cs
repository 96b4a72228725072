/*
 * Wiese drone that flies the "deltaLine5" pattern with a short first attack delay; getNew returns
 * another instance of this exact type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese13:SquadroneSuicideBomberWiese {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        squadronePattern = "deltaLine5";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        firstAttackDelay=1;
        movingSpeed=15;
        targets = new List<Vector2> ();
        // Targets sit at y=-20 instead of the parent's y=30; the list is rebuilt, so the parent's
        // targets are dropped.
        targets.Add(new Vector2 (-100, -20));
        targets.Add(new Vector2 (100, -20));
        origSpeed = movingSpeed;
        setAnimationSpeed (1);
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWiese13();
    }

    #endregion


}
