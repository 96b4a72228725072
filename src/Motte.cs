/*
 * Defines a flying food that waits in place and removes itself with dieHard once its x coordinate
 * leaves the range -200 to 200. A hit plays a swoop clip on the Smash object, kills it and hands
 * the tongue a tongueHit action built from its eat texture. Its eat animation uses sheet 3, row 1.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Motte : FlyingFood
{
	public Motte() : base()
	{
	}
	public override void init(UnityEngine.GameObject g)
	{
		base.init(g);
		// Swaps in this class's own idle node at the front of the base action list.
		actions[0] = new ActionNode("idle", idleAction, queueAction);
		eatSheet = 3f;
		eatAnimationRow = 1f;
		eatSprite = "zungenspitze_motte";
		eatTex = UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Textures/", eatSprite)) as UnityEngine.Texture;
	}
	public override System.Collections.Generic.Dictionary<System.String, System.Single> setAnimatorProperties()
	{
		System.Collections.Generic.Dictionary<System.String, System.Single> dictionary = new System.Collections.Generic.Dictionary<System.String, System.Single>
		{
			{"colCount", 4f},
			{"fps", 40f}
		};
		return dictionary;
	}
	public override Drone getNew()
	{
		return new Motte();
	}
	public override System.Collections.IEnumerator move(ActionNode action)
	{
		while (true)
		{
			yield return null;
			if (!(UnityEngine.Mathf.Abs(coordinates.x) <= 200))
			{
				dieHard();
			}
		}
	}
	public override void doHitMe()
	{
		// The integer Random.Range(1, 3) returns 1 or 2, picking swoop1 or swoop2.
		Globals.playClipByName(Smash.getInstance().gameObject, Boo.Lang.Runtime.RuntimeServices.op_Addition("swoop", UnityEngine.Random.Range(1, 3)));
		die();
		// The tongue's texture is scaled to 0.3 of the first child's local scale.
		Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(eatTex, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.3f, this)));
	}
	internal System.Collections.IEnumerator idleAction(ActionNode action)
	{
		while (true)
		{
			yield return null;
		}
	}
	internal void queueAction(ActionNode action)
	{
		actions.Insert(0, action);
	}
}
