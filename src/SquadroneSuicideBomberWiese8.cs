using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Squadrone of suicide bombers on wiese. Identical to SquadroneSuicideBomberWueste8 (except the base class). 
/// </summary>

[System.Serializable]
public class SquadroneSuicideBomberWiese8 : SquadroneSuicideBomberWiese
{
		// initialize as suicide bomber
		public override void init(GameObject g)
		{
				// Set before base.init, so base.init already sees this pattern.
				squadronePattern="delta6";
				
				base.init(g);
				
				// Assigned after base.init, so these values replace whatever base.init set.
				attackSpeed=24;
				attackDelay=3;
				firstAttackDelay=1;
				movingSpeed=15;
				
				
				// Patrol points at both ends, 200 units apart at height -20.
				targets=new List<Vector2>();
				targets.Add(new Vector2(-100,-20));
				targets.Add(new Vector2(100,-20));
				
				// Must follow the movingSpeed assignment that it copies.
				origSpeed=movingSpeed;
				setAnimationSpeed(1);
		}
		
		
		
		
		
		public override Drone getNew()
		{
				return new SquadroneSuicideBomberWiese8();
		}
}
