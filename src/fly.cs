/*
 * A FlyingFood variant with its own eat-animation sheet and row and its own animator settings.
 * When hit, it plays swoop1 or swoop2, dies, and has the tongue show a fixed fly texture at half
 * the child renderer's scale.
 */
using UnityEngine;
using System;
using Boo.Lang;
using Boo.Lang.Runtime;
using System.Collections.Generic;
using UnityScript.Lang;

[System.Serializable]
public class Fly : FlyingFood
{
    public Fly()
    {
    }

    public override void init(GameObject g)
    {
        base.init(g);
        this.eatSheet = 2f;
        this.eatAnimationRow = 4f;
    }

    public override Dictionary<string, float> setAnimatorProperties()
    {
        return new Dictionary<string, float>() {
            {
                "colCount",
                4f
            },
            {
                "fps",
                40f
            }
        };
    }

    public override Drone getNew()
    {
        return new Fly();
    }

    public override void doHitMe()
    {
        Texture tex = Resources.Load("Textures/zungenspitze_fly") as Texture;
        // The integer Range excludes its upper bound, so rand is 1 or 2.
        int rand = UnityEngine.Random.Range(1, 3);
        Globals.playClipByName(Smash.getInstance().gameObject, RuntimeServices.op_Addition("swoop", rand));
        this.die();
        // Unlike the base, this uses a texture loaded here rather than eatTex, and a 0.5 scale
        // factor instead of 0.7.
        Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(tex, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.5f, this)));
    }
}
