/*
 * Wiese drone that flies the "snake1" pattern with the parent's y=30 targets; getNew returns
 * another instance of this exact type.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese0:SquadroneSuicideBomberWiese {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        // Set ahead of base.init so base setup sees it; the assignments below then overwrite what
        // base.init set.
        squadronePattern = "snake1";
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
        return new SquadroneSuicideBomberWiese0();
    }

    #endregion


}
