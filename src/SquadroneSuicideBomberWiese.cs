/*
 * Configures a drone variant of SquadroneSuicideBomber with the same speeds, delays and y=30
 * left/right targets as the Wald variant, but with eat animation row 0 and its own eat texture. It
 * keeps the inherited shoot and rolls attacks against the squadron size.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWiese:SquadroneSuicideBomber {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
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
        eatAnimationRow = 0;
        // Resources.Load gives null for a missing asset, and the as-cast also gives null for
        // anything that is not a Texture.
        eatTex = Resources.Load ("Textures/zungenspitze_drohne") as Texture;
    }
    public override void setAnimationSpeed (double speed)
    {
        if (gameObject.GetComponentInChildren(typeof(Animation))) {
            
            foreach (AnimationState state in (Animation) gameObject.GetComponentInChildren(typeof(Animation))) {
                state.speed=(float)speed;
            }
        }
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWiese();
    }

    public override bool wantsToAttack ()
    {
        // One chance in ten times the squadron size per call: three drones give a 1 in 30 roll.
        return Random.Range (0, 10*SquadroneCoordinator.getInstance (spawnerName).squadron.Count)==0;
    }
    #endregion


}
