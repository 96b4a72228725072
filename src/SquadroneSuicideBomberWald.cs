/*
 * Configures a drone variant of SquadroneSuicideBomber. init sets its speeds, delays, a left/right
 * target pair at y=30 and its eat-animation data, and getNew hands out fresh instances. The attack
 * roll shrinks as the squadron grows, and shots depend on the drone's screen position.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWald:SquadroneSuicideBomber {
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
        // origSpeed takes movingSpeed only after movingSpeed is set, so it holds 15 here.
        origSpeed = movingSpeed;
        setAnimationSpeed (1);
        eatAnimationRow = 3;
        eatTex = Resources.Load ("Textures/zungenspitze_drohne_04") as Texture;
    }
    public override void setAnimationSpeed (double speed)
    {
        // GetComponentInChildren gives null when no Animation exists, so the loop runs only when
        // one is found; every state of that component gets the same speed.
        if (gameObject.GetComponentInChildren(typeof(Animation))) {
            
            foreach (AnimationState state in (Animation) gameObject.GetComponentInChildren(typeof(Animation))) {
                state.speed=(float)speed;
            }
        }
    }

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWald();
    }

    public override bool wantsToAttack ()
    {
        // The int overload of Random.Range excludes its upper bound, so the chance is one in ten
        // times the squadron size: four drones give 0..39, a 1 in 40 roll per call.
        return Random.Range (0, 10*SquadroneCoordinator.getInstance (spawnerName).squadron.Count)==0;
    }
    public override void shoot ()
    {
        // Fires only while |x| is under 100 and y is above 10, and only when Random.Range(0,5)
        // returns 0, a 1 in 5 roll.
        if (!(Mathf.Abs (coordinates.x) >= 100 || coordinates.y <= 10 || Random.Range(0,5)>0)) {
            Globals.playClipByName (GameObject.Find("Enemies"),"slimeball_shoot_fast");
            spawnProjectile ();
        }
    }

    #endregion


}
