/*
 * Sets up a Wueste suicide bomber for the "snake7" pattern with a shortened first-attack delay.
 * getNew returns a new instance of this class.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Squadrone of suicide bombers on wueste
/// </summary>

[System.Serializable]
public class SquadroneSuicideBomberWueste11 : SquadroneSuicideBomberWueste
{
		// initialize as suicide bomber
		public override void init(GameObject g)
		{
				squadronePattern="snake7";
				
				base.init(g);				
				
				attackSpeed=24;
				attackDelay=3;
				// This overrides the base's firstAttackDelay of 5. The other values repeat the
				// base's, and origSpeed then copies movingSpeed, which is 15.
				firstAttackDelay=1;
				movingSpeed=15;
				
				
				targets=new List<Vector2>();
				targets.Add(new Vector2(-100,30));
				targets.Add(new Vector2(100,30));
				
				origSpeed=movingSpeed;
				setAnimationSpeed(1);
		}
		
		
		
		public override Drone getNew()
		{
				return new SquadroneSuicideBomberWueste11();
		}
}
