/*
 * A collidable panel that runs its stored callable once the tongue tip has stayed on it long
 * enough, growing while it is held. It is an initiator, so each collision sweep calls collides
 * against other collidables and invokes the action it returns. The default callable, pickBomb,
 * plays a sound and fires the child "shock" detonator. It then spawns a pooled copy of the
 * "AdamsBomb" child, tags it "bomb" and calls Bomb.pick on it. Last, it hides the panel and
 * removes it from BombPanelSet.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class BombPanelC : Collidable
{
    public Boo.Lang.ICallable fun;
    public Boo.Lang.ICallable backupFun;

    /// <summary>
    /// collides turns this into a frame count using the smoothed frame rate.
    /// </summary>
    public float secondsToHold = 0.4f;
    /// <summary>
    /// Counts consecutive overlapping frames; cleared on a miss or when collisions are turned off.
    /// </summary>
    public int framesHold;
    public bool isCollidable = true;
    public bool scaledUp;
    public int index;
    public UnityEngine.Vector3 origScale = new UnityEngine.Vector3(0.2f, 0.2f, -0.2f);
    public UnityEngine.GameObject bombObject;

    public BombPanelC(UnityEngine.GameObject obj, int index) : base()
    {
        gameObject = obj;
        collisionRadius = 4.0f;
        isInitiator = true;

        this.index = index;

        // Makes the first material opaque; delete(false) later hides the panel by setting this
        // alpha to 0.
        UnityEngine.Color color = gameObject.renderer.materials[0].color;
        color.a = 1.0f;
        gameObject.renderer.materials[0].color = color;
        // Stored as a Boo callable so reset() and other code can swap the action; pickBomb runs by
        // default, and reset() restores it.
        fun = new PickBombCallable(this);
        backupFun = fun;
    }

    public virtual void delete(bool destroyGO)
    {
        BombPanelSet.getInstance().elements.Remove(this.index);

        if (destroyGO)
        {
            ObjectPoolManager.DestroyPooled(gameObject);
        }
        else
        {
            UnityEngine.Color color = gameObject.renderer.materials[0].color;
            color.a = 0;
            gameObject.renderer.materials[0].color = color;
        }
    }

    public virtual void setCollidable(bool b)
    {
        isCollidable = b;

        if (!b)
        {
            framesHold = 0;
        }
    }

    public override System.Action collides(Collidable other)
    {
        if (isCollidable && other is Tongue)
        {
            Tongue t = other as Tongue;
            if (!t.bombAttached)
            {
                // Builds a probe collidable at the tongue tip's negated x and z plus Frogo's
                // coordinates, with this panel's radius, and tests this panel against it.
                Collidable tc = new Collidable();
                tc.collisionRadius = collisionRadius;
                tc.coordinates = new UnityEngine.Vector2(0 - t.tip.x, 0 - t.tip.z);
                tc.coordinates = tc.coordinates + Frogo.getMe().coordinates;

                if (exactMatch(tc))
                {
                    // Example: at 60 fps, 0.4 s gives 24 frames, so the panel scales up from frame
                    // 4 (past 24/7 ≈ 3.43) and triggers at frame 24.
                    float fps = 1.0f / Globals.getSmoothDeltaTime();
                    float secsToHold = fps * secondsToHold;
                    this.framesHold++;

                    if (framesHold >= secsToHold)
                    {
                        // The callable is captured now, so the returned action runs the one set
                        // when the hold finished.
                        Boo.Lang.ICallable heldFun = fun;
                        scaleDown();
                        // Stops further triggers, and resets the count, until collisions are
                        // enabled again.
                        setCollidable(false);

                        return delegate
                        {
                            heldFun.Call(new object[] { gameObject });
                        };
                    }
                    else if (framesHold >= secsToHold / 7)
                    {
                        scaleUp();
                    }
                }
                else
                {
                    scaleDown();
                    framesHold = 0;
                }
            }
        }

        // A no-op action, so callers can always invoke the result.
        return delegate
        {
        };
    }

    public virtual void scaleUp()
    {
        scaledUp = true;
        gameObject.transform.localScale = origScale * 2.5f;
    }

    public virtual void scaleDown()
    {
        // Only a scaled-up panel is restored, and panels 0 and 2 return to 0.9 of the base scale.
        if (!(!scaledUp))
        {
            gameObject.transform.localScale = origScale;

            if (this.index == 0 || this.index == 2)
            {
                gameObject.transform.localScale = origScale * 0.9f;
            }
        }

        scaledUp = false;
    }

    public virtual void reset()
    {
        fun = backupFun;
        transformToNaturalCoords();
    }

    internal void pickBomb(object obj)
    {
        if (Globals.debug())
        {
            UnityEngine.Debug.Log("BombPanel!");
        }

        Globals.playClipByName(UnityEngine.GameObject.Find("Enemies"), "pickup_bomb");
        ((Detonator) gameObject.transform.Find("shock").gameObject.GetComponent(typeof(Detonator))).Explode();
        UnityEngine.GameObject bomb = gameObject.transform.Find("AdamsBomb").gameObject;
        // The pooled copy is moved to the template's parent and position, then reset to identity
        // rotation and unit scale.
        bombObject = ObjectPoolManager.CreatePooled(bomb, new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.identity);
        bombObject.transform.parent = bomb.transform.parent;
        bombObject.transform.position = bomb.transform.position;
        bombObject.transform.localRotation = UnityEngine.Quaternion.Euler(0, 0, 0);
        bombObject.transform.localScale = new UnityEngine.Vector3(1, 1, 1);
        bombObject.tag = "bomb";
        bombObject.SetActive(true);
        ((Detonator) bombObject.transform.GetComponent(typeof(Detonator))).destroyTime = 4.0f;
        ((Bomb) bombObject.transform.GetComponent(typeof(Bomb))).pick();
        // Hides the panel instead of destroying it, and drops it from BombPanelSet.
        delete(false);
    }

    [Serializable]
    internal class PickBombCallable : Boo.Lang.ICallable
    {
        internal BombPanelC owner;

        public PickBombCallable(BombPanelC owner)
        {
            this.owner = owner;
        }

        public object Call(object[] args)
        {
            // Only the first argument is passed on, so every call needs at least one element.
            owner.pickBomb(args[0]);
            return null;
        }
    }
}
