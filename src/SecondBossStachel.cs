using UnityEngine;

/// <summary>
/// The spike of the world-2 boss ("kollision"). LevelTwoBoss sets instance.schlaging while the
/// spike is pushed forward and instance.collisionRadius for each stab; only then does it hurt the
/// frog that it touches.
/// </summary>
[System.Serializable]
public class SecondBossStachel : MonoBehaviour
{
    public CollidableObj instance;

    public virtual void Start()
    {
        // The argument is the boss's Drone, found by CollidableObj beside the spike.
        instance = new CollidableObj(gameObject, new FunctionCallable(delegate(object[] args)
        {
            if (instance.schlaging)
                Frogo.getMe().hurt((float) ((Drone) args[0]).getDamage());
            return null;
        }));
        StringInstanceMap.addObject(gameObject, instance);
    }
}
