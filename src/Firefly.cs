/*
 * A flying food variant whose move coroutine yields once and ends. When hit, it plays a random
 * swoop sound on the Smash object and dies. It then sends the tongue a tongueHit action built from
 * the firefly texture and size.
 */
using System;

[Serializable]
public class Firefly : FlyingFood{
	public Firefly(){}

	public override void init(UnityEngine.GameObject g){
		base.init(g);
		// Replaces the first action set by base.init with this class's own endless idle loop.
		actions[0] = new ActionNode("idle", new CompilerGenerated.ActionCoroutine(idleLoop), new CompilerGenerated.ActionHandler(pushAction));
		eatSheet = 3.0f;
		eatAnimationRow = 2.0f;
		eatSprite = "zungenspitze_gluehwuermchen";
		// Builds the path from eatSprite, so eatSprite must be set on the line above first.
		eatTex = UnityEngine.Resources.Load(Boo.Lang.Runtime.RuntimeServices.op_Addition("Textures/", eatSprite)) as UnityEngine.Texture;
	}

	public override System.Collections.Generic.Dictionary<string, float> setAnimatorProperties(){
		System.Collections.Generic.Dictionary<string, float> dictionary = new System.Collections.Generic.Dictionary<string, float>();
		// 8 columns played at 40 fps.
		dictionary.Add("colCount", 8.0f);
		dictionary.Add("fps", 40.0f);
		return dictionary;
	}

	public override Drone getNew(){
		return new Firefly();
	}

	public override System.Collections.IEnumerator move(ActionNode action){
		yield return null;
	}

	public override void doHitMe(){
		// Random.Range with ints excludes the upper bound, so the clip is swoop1 or swoop2.
		Globals.playClipByName(Smash.getInstance().gameObject, Boo.Lang.Runtime.RuntimeServices.op_Addition("swoop", UnityEngine.Random.Range(1, 3)));
		die();
		// Passes hitEnemy the eat texture and 0.3 times the first child's renderer scale, so the
		// tongue is sized relative to the firefly.
		Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(eatTex, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.3f, this)));
	}

	internal System.Collections.IEnumerator idleLoop(ActionNode action){
        for(;;)
            yield return null;
	}

	internal void pushAction(ActionNode action){
		actions.Insert(0, action);
	}
}
