/*
 * Wald variant for the "syncAttack" pattern. Its own attack roll always refuses. Instead,
 * moveStraight walks the drone sideways to x=-40 over several frames and then starts the attack of
 * every drone in the squadron at once.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class SquadroneSuicideBomberWald7:SquadroneSuicideBomberWald {
    #region implemented abstract members of Drone

    public override void init (GameObject g)
    {
        squadronePattern = "syncAttack";
        base.init (g);
        attackSpeed=24;
        attackDelay=3;
        // A first attack delay of 1, lower than the parent's 5.
        firstAttackDelay=1;
        movingSpeed=15;
        targets = new List<Vector2> ();
        // There is only one target, so the rotation in moveStraight keeps returning this same
        // point.
        targets.Add(new Vector2 (-40, 0));
        origSpeed = movingSpeed;
    }

    public override IEnumerator moveStraight (ActionNode action)
    {
        // The first target is taken and then appended to the end, which cycles the list; with one
        // entry it stays the same.
        Vector2 target=targets [0];
        targets.RemoveAt (0);
        targets.Add (target);
        // Moves one step of movingSpeed times delta time per frame while at least a full step
        // remains: at x=-30 with speed 15 and dt 0.02 the step is 0.3, and the snap below then
        // closes the leftover gap.
        while (Mathf.Abs(coordinates.x-target.x)>=Globals.getSmoothDeltaTime()*movingSpeed) {
            float x = Mathf.Sign(target.x-coordinates.x)*Globals.getSmoothDeltaTime()*movingSpeed;
            addToAbstractCoords(new Vector2(x,0));
            yield return null;
        }
        addToAbstractCoords(new Vector2(target.x-coordinates.x,0));
        yield return null;
        // Every drone the coordinator lists for this spawner starts attacking in the same frame.
        foreach(SquadroneSuicideBomber s in SquadroneCoordinator.getInstance (spawnerName).squadron) {
            s.startAttack();
        }
        yield return null;

    }
    #endregion

    public override Drone getNew ()
    {
        return new SquadroneSuicideBomberWald7();
    }

    public override bool wantsToAttack ()
    {
        // Its own random roll never fires; moveStraight triggers the attack instead.
        return false;
    }

}
