/*
 * Defines a flying food that idles in place and dies once it drifts more than 200 units from zero
 * along x. When hit, it plays a swoop sound, dies and sends the tongue a hit action carrying its
 * eat texture. Its eat animation uses sheet 3, row 0, with the texture loaded from Textures/ plus
 * the sprite name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class Marienkaefer : FlyingFood
{
	public Marienkaefer() : base()
	{
	}
	public override void init(UnityEngine.GameObject g)
	{
		base.init(g);
		// Replaces the base idle node so idling uses this class's endless per-frame wait.
		actions[0] = new ActionNode("idle", idleAction, queueAction);
		eatSheet = 3f;
		eatAnimationRow = 0;
		eatSprite = "zungenspitze_marienkaefer";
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
		return new Marienkaefer();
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
		// Random.Range with integers 1 and 3 excludes the upper bound, so the clip is swoop1 or
		// swoop2.
		Globals.playClipByName(Smash.getInstance().gameObject, Boo.Lang.Runtime.RuntimeServices.op_Addition("swoop", UnityEngine.Random.Range(1, 3)));
		die();
		// The tongue draws the texture at 0.3 times the first child's local scale.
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
