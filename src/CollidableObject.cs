/*
 * Registers the game object with StringInstanceMap as a CollidableObj that calls onHit with the
 * drone that struck it, and copies that object's schlaging flag every frame.
 */
using UnityEngine;

[System.Serializable]
public class CollidableObject : MonoBehaviour
{
    public bool schlaging;
    public CollidableObj instance;

    public CollidableObject()
    {
    }

    public virtual void Start()
    {
        // The wrapped callable expects the hitting drone as its first argument and returns null
        // because ICallable needs a return value.
        Boo.Lang.ICallable callback = new Callable(delegate(object[] args)
        {
            onHit((Drone) args[0]);
            return null;
        });

        instance = new CollidableObj(gameObject, callback);
        StringInstanceMap.addObject(gameObject, instance);
    }

    public virtual void Update() 
    { 
        // The value onHit writes lasts only until the next frame's copy.
        schlaging = instance.schlaging; 
    }

    public virtual void Main()
    {
    }

    internal void onHit(Drone obj)
    {
        // A LevelOneBoss hurts Frogo only while isSchlaging is true; any other drone always does.
        if (obj is LevelOneBoss)
        {
            schlaging = (obj as LevelOneBoss).isSchlaging;

            if ((obj as LevelOneBoss).isSchlaging)
                Frogo.getMe().hurt(obj.getDamage());
        }
        else
            Frogo.getMe().hurt(obj.getDamage());
    }

    private sealed class Callable : Boo.Lang.ICallable
    {
        private readonly System.Func<object[], object> body;

        public Callable(System.Func<object[], object> body)
        {
            this.body = body;
        }

        public object Call(object[] args)
        {
            return body(args);
        }
    }
}
