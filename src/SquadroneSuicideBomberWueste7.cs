using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Drone behaviour: attack in formation.
/// Move into place, then trigger the whole squadron to attack.
/// </summary>

[System.Serializable]
public class SquadroneSuicideBomberWueste7 : SquadroneSuicideBomberWueste
{
		// initialize as suicide bomber
		public override void init(GameObject g)
		{
				// Set before base.init, so base.init already sees this pattern when it runs.
				squadronePattern="syncAttack";
				
				base.init(g);
				
				// Assigned after base.init, so these values replace whatever base.init set.
				attackSpeed=24;
				attackDelay=3;
				firstAttackDelay=1;
				movingSpeed=15;
				
				
				targets=new List<Vector2>();
				targets.Add(new Vector2(-40,0));
				
				// Copies movingSpeed, so it must come after movingSpeed is assigned.
				origSpeed=movingSpeed;
		}
		
		
		/// <summary>
		/// Needs at least one entry in targets. Only x changes; y stays as it is.
		/// </summary>
		public override IEnumerator moveStraight(ActionNode action)
		{
				// move to position
				Vector2 target=targets[0];
				// Rotates the list, so each call takes the next target. With one entry it is
				// always the same spot.
				targets.RemoveAt(0);
				targets.Add(target);
				
				// Stops once less than one step remains. At speed 15 and 0.02 s per frame a step
				// is 0.3, so a gap of 0.2 ends the loop.
				while (Mathf.Abs (coordinates.x-target.x) >= Globals.getSmoothDeltaTime()*movingSpeed)
				{
						float xDiff=Mathf.Sign (target.x-coordinates.x)*Globals.getSmoothDeltaTime()*movingSpeed;
						addToAbstractCoords(new Vector2 (xDiff,0));
						yield return null;
				}
				// Snaps exactly onto target.x instead of overshooting by a partial step.
				addToAbstractCoords(new Vector2 (target.x-coordinates.x,0));
				
				yield return null;
				
				// trigger all to attack
				foreach (SquadroneSuicideBomber s in SquadroneCoordinator.getInstance(spawnerName).squadron)
				{
						// Every member of the squadron, this drone included, starts its attack
						// here at the same time.
						s.startAttack();
				}
				
				// pause for a moment
				yield return null;
		}
		
		public override Drone getNew()
		{
				return new SquadroneSuicideBomberWueste7();
		}
		
		/// <summary>
		/// Never attacks on its own. The attack starts only from the loop in moveStraight.
		/// </summary>
		public override bool wantsToAttack ()
		{
				return false;
		}
}
