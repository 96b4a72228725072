/*
 * Defines a flying food that idles until hit and is removed with dieHard once its absolute x
 * exceeds 200. On a hit it plays a random swoop clip, dies, and queues a tongueHit action on the
 * tongue that carries its eat texture. Its eat animation uses sheet 2, row 7.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Muecke : FlyingFood
{
	public Muecke() : base()
	{
	}
	public override void init(UnityEngine.GameObject g)
	{
		base.init(g);
		// Overrides the base idle node with this class's never-ending per-frame wait.
		actions[0] = new ActionNode("idle", idleAction, queueAction);
		eatSheet = 2f;
		eatAnimationRow = 7f;
		eatSprite = "zungenspitze_muecke";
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
		return new Muecke();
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
		// Integer Random.Range(1, 3) never returns 3, so only swoop1 or swoop2 is played.
		Globals.playClipByName(Smash.getInstance().gameObject, Boo.Lang.Runtime.RuntimeServices.op_Addition("swoop", UnityEngine.Random.Range(1, 3)));
		die();
		// The eat texture is sent at 0.3 times the first child's local scale.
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
