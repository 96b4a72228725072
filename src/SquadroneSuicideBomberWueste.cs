/*
 * Common base for the Wueste suicide bombers. init sets speeds, delays, two mirrored targets at y
 * = 30 and the eating animation's row and texture. setAnimationSpeed sets the playback speed of
 * every clip. wantsToAttack rolls a chance that shrinks as the squadron grows.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Squadrone of suicide bombers on wueste
/// </summary>

[System.Serializable]
public class SquadroneSuicideBomberWueste : SquadroneSuicideBomber
{
		// initialize as suicide bomber
		public override void init(GameObject g)
		{			
				base.init(g);
				
				attackSpeed=24;
				attackDelay=3;
				firstAttackDelay=5;
				movingSpeed=15;
				
				
				targets=new List<Vector2>();
				targets.Add(new Vector2(-100,30));
				targets.Add(new Vector2(100,30));
				
				origSpeed=movingSpeed;
				setAnimationSpeed(1);
				
				eatAnimationRow=2;
				// The `as` cast leaves eatTex null if the resource is missing or is not a Texture.
				eatTex=Resources.Load("Textures/zungenspitze_drohne_03") as Texture;
		}
		
		public override void setAnimationSpeed(double speed)
		{
				// If no child has an Animation component, nothing is changed.
				if (gameObject.GetComponentInChildren( typeof(Animation) ))
				{
						foreach (AnimationState state in gameObject.GetComponentInChildren( typeof(Animation) ) as Animation) 
						{
								state.speed=(float)speed;
						}
				}
		}
		
		
		
		public override Drone getNew()
		{
				return new SquadroneSuicideBomberWueste();
		}
		
		// a SW attacks with a probability depending on squadrone size
		public override bool wantsToAttack ()
		{
				// The integer Random.Range excludes its upper bound. With 4 drones it draws from 0
				// to 39, so it returns true 1 time in 40. An empty squadron gives Range(0,0),
				// which returns 0, so the result is true.
				return Random.Range (0,10*SquadroneCoordinator.getInstance(spawnerName).squadron.Count)==0;
		}
		
}
