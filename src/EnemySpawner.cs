/*
 * Spawns enemies when a moving container first comes within reach along the x axis. The collision
 * returns an action that calls the stored callable with this object and then sets the callable to
 * a no-op. reset restores the callable and refreshes the coordinates.
 */
using System;
using Boo.Lang;

using UnityEngine;

[System.Serializable]
public class EnemySpawner : Collidable
{
    public ICallable fun;
    public ICallable backupFun;
    
    public EnemySpawner(GameObject obj, ICallable fun)
    {
        gameObject = obj;
        collisionRadius = 3f;
        this.fun = fun;
        backupFun = fun;
    }
    
    public override Action collides(Collidable other)
    {
        // only once if collides
        if (other is MovingContainer)
        {
            float distance = Mathf.Abs(other.coordinates.x - coordinates.x);
            if (distance <= collisionRadius + other.collisionRadius)
            {
                // The callable is captured before fun is replaced, so the returned action still
                // spawns once even though later collisions only get the no-op.
                ICallable spawn = fun;
                fun = new FunctionCallable(args => null);
                return () => spawn.Call(new object[] { this.gameObject });
            }
        }
        return () => { };
    }
    
    public override Vector3 transformToNaturalCoords()
    {
        coordinates = getAbstractCoords(gameObject.renderer.transform.position);
        return gameObject.transform.position;
    }
    
    public virtual void reset()
    {
        fun = backupFun;
        transformToNaturalCoords();
    }
}
