/*
 * Defines a drone worth 5 points whose child animations are frozen as soon as it is initialised
 * and which declines every attack request. Its sprite sheet is 8 columns by 2 rows at 20 fps in
 * mode 0. The attack speed and delays are still set in init, but wantsToAttack returns false and
 * startAttack does nothing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class MissBee : Drone
{
	public MissBee() : base()
	{
	}
	public override void init(UnityEngine.GameObject g)
	{
		base.init(g);
		// Runs after base.init, so the game object is already assigned when the child Animation is
		// looked up.
		setAnimationSpeed(0f);
		attackSpeed = 12f;
		firstAttackDelay = 0.1f;
		attackDelay = 0.5f;
		points = 5;
	}
	public override System.Boolean wantsToAttack()
	{
		return false;
	}
	public override void startAttack()
	{
	}
	public override System.Collections.Generic.Dictionary<System.String, System.Single> setAnimatorProperties()
	{
		System.Collections.Generic.Dictionary<System.String, System.Single> dictionary = new System.Collections.Generic.Dictionary<System.String, System.Single>
		{
			{"colCount", 8f},
			{"rowCount", 2f},
			{"fps", 20f},
			{"mode", 0}
		};
		return dictionary;
	}
	public override void setAnimationSpeed(System.Double speed)
	{
		// Does nothing when no child carries an Animation component.
		if ((gameObject.GetComponentInChildren(typeof(UnityEngine.Animation)) as UnityEngine.Animation))
		{
			UnityEngine.AnimationState state;
			System.Collections.IEnumerator states = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(gameObject.GetComponentInChildren(typeof(UnityEngine.Animation)) as UnityEngine.Animation);
			while (states.MoveNext())
			{
				System.Object current = states.Current;
				if (!(current is UnityEngine.AnimationState))
				{
					// Each enumerated item is coerced to AnimationState if it is not one already,
					// given speed 0, then written back through UnityRuntimeServices.Update.
					current = (UnityEngine.AnimationState)Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(UnityEngine.AnimationState));
				}
				state = (UnityEngine.AnimationState)current;
				state.speed = 0f;
				UnityScript.Lang.UnityRuntimeServices.Update(states, state);
			}
		}
	}
	public override Drone getNew()
	{
		return new MissBee();
	}
}
