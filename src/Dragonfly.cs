/*
 * Defines a flying food enemy. After init, its first action is an "idle" node whose second
 * callable puts the node back at the front of actions, and a looping clip starts that die stops
 * again. Both idle and move check each frame whether the dragonfly has left the range of x from
 * -200 to 200 and call dieHard if so. When hit, it plays a swoop sound, dies, and sends the tongue
 * a "tongueHit" node carrying its eat texture and a scaled size.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[Serializable]
public class Dragonfly : FlyingFood
{
    public Dragonfly()
    {
    }

    public override void init(GameObject g)
    {
        base.init(g);
        collisionRadius = 15;
        // The inner radius is the base value scaled up by half: a base of 10 gives 15.
        innerCollisionRadius = getInnerCollisionRadius() * 1.5f;
        actions[0] = new ActionNode("idle",
            new Callable(delegate(object[] args) { return idle((ActionNode) args[0]); }),
            new Callable(delegate(object[] args) { requeue((ActionNode) args[0]); return null; }));

        eatSheet = 2;
        eatAnimationRow = 5;
        eatSprite = "zungenspitze_libelle";
        // Resources.Load gives null for a missing asset, and the cast gives null for a
        // non-Texture.
        eatTex = Resources.Load("Textures/" + eatSprite) as Texture;

        Globals.playClipByName(GameObject.Find("Enemies"), "libelle_1");
    }

    public override IEnumerator move(ActionNode action)
    {
        while (true)
        {
            yield return null;

            // An x of -201 triggers dieHard, while an x of exactly 200 does not.
            if (Mathf.Abs(coordinates.x) > 200)
                dieHard();
        }
    }

    public override Dictionary<string, float> setAnimatorProperties()
    {
        var dictionary = new Dictionary<string, float>();
        dictionary.Add("colCount", 8);
        dictionary.Add("fps", 38);
        return dictionary;
    }

    public override void die()
    {
        Globals.stopClipByName(GameObject.Find("Enemies"), "libelle_1");
        base.die();
    }

    public override Drone getNew()
    {
        return new Dragonfly();
    }

    public override void doHitMe()
    {
        // The integer Range excludes its upper bound, so this picks "swoop1" or "swoop2".
        Globals.playClipByName(Smash.getInstance().gameObject, "swoop" + UnityEngine.Random.Range(1, 3));
        die();
        // The size sent is 0.35 times the local scale of the first child's renderer transform.
        Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(eatTex,
            gameObject.transform.GetChild(0).renderer.transform.localScale*0.35f, this)));
    }

    internal IEnumerator idle(ActionNode action)
    {
        while (true)
        {
            if (Mathf.Abs(coordinates.x) > 200)
                dieHard();

            yield return null;
        }
    }

    internal void requeue(ActionNode action)
    {
        // Inserting at index 0 places the node ahead of every other queued action.
        actions.Insert(0, action);
    }

    private sealed class Callable : Boo.Lang.ICallable
    {
        private readonly Func<object[], object> body;

        public Callable(Func<object[], object> body)
        {
            this.body = body;
        }

        public object Call(object[] args)
        {
            return body(args);
        }
    }
}
