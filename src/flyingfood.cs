/*
 * A Drone that drifts toward the frog along x, never attacks and is eaten by the tongue when hit.
 * init sets its stats and eat texture, then queues the move coroutine on the first action channel.
 * Each frame, move shifts it and removes it once it passes 200 units from the x origin.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Collections;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[System.Serializable]
public class FlyingFood : Drone
{
    public FlyingFood()
    {
    }

    public override void init(GameObject g)
    {
        base.init(g);
        this.attackSpeed = 12f;
        this.firstAttackDelay = 0.1f;
        this.attackDelay = 0.5f;
        this.points = 0;
        this.damage = -1;
        this.eatSprite = "zungenspitze_fly";
        this.eatTex = Resources.Load(RuntimeServices.op_Addition("Textures/", this.eatSprite)) as Texture;
        this.actions[0].send(new ActionNode("move", this.move));
    }

    public virtual IEnumerator move(ActionNode action)
    {
        // frogvec is computed only once, so the direction is fixed at start. With the frog at x=50
        // and the food at x=-30, the food moves right at 10 units per second.
        for (Vector2 frogvec = Frogo.getMe().coordinates - this.coordinates;;)
        {
            this.addToAbstractCoords(new Vector2(Mathf.Sign(frogvec.x) * Globals.getSmoothDeltaTime() * 10, 0));
            yield return null;
            // The bound is checked after the yield, so this frame's step has already been applied.
            if (!(Mathf.Abs(this.coordinates.x) <= 200)) this.dieHard();
        }
    }

    public override bool wantsToAttack()
    {
        return false;
    }

    public override int getDamage()
    {
        return ((int) this.damage);
    }

    public override void doHitMe()
    {
        int rand = UnityEngine.Random.Range(1, 3);
        Globals.playClipByName(Smash.getInstance().gameObject, RuntimeServices.op_Addition("swoop", rand));
        this.die();
        // die runs before hitEnemy. The scale is 0.7 times the local scale of the first child's
        // renderer.
        Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(this.eatTex, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.7f, this)));
    }
}
