/*
 * Defines two bee enemies built on AlienBeeBoss. On spawn the first queues a move action, listens
 * for the tongue reaching its target and sets its spawn probability to zero. On death it restores
 * the previous probability, stops listening, adds its points to the highscore and shows them. The
 * second differs only in the instance getNew returns.
 */
using Boo.Lang.Runtime;
using UnityEngine;

[System.Serializable]
public class AlienBee1 : AlienBeeBoss
{
    public override void init(GameObject g)
    {
        base.init(g);

        hitpoints = 3;
        damage = 1;
        invincible = false;
    }

    public override void gotSpawned()
    {
        // The action's body calls move by name through the Boo runtime, and its second callable
        // replaces actions[0] with any node passed back labelled attackSuper.
        actions[0].send(new ActionNode("move", new Callable(args => RuntimeServices.Invoke(this, "move", args)), new Callable(args =>
                         {
                            ActionNode action = (ActionNode)args[0];
                            if(action.label == "attackSuper") actions[0] = action;
                            return null;
                         })));

        Observer.getInstance().registerListener("TongueReachedTarget", this, Callable.Of(tongueDropped));
        setSpawnProb(0f);
    }

    public override Drone getNew() { return new AlienBee1(); }
    public override void setMeInvincible(bool b)
    {
        // Turning the shield on first forces shield row 0 when the shield animator has properties.
        if(shieldAnimator.props != null)
        {
            if(b)
            {
                shieldAnimator.props["rowNum"] = 0;
                shieldAnimator.setStaticProps();
            }
        }
        invincible = b;
        toggleShield(b);
    }

    public override void die()
    {
        setSpawnProb(lastSpawnProb);
        showComboTail();
        Observer.getInstance().deregisterListener("TongueReachedTarget", this);

        Globals.addToHighscore(points);
        showPoints();

        dieHard();
    }
}

[System.Serializable]
public class AlienBee2 : AlienBee1
{
    public override void init(GameObject g) { base.init(g); }
    public override Drone getNew() { return new AlienBee2(); }
}
