/*
 * Lazily created singleton Collidable for the tongue's aim point, whose coordinates are set
 * directly, so any additions to them are ignored.
 */
using UnityEngine;

[System.Serializable]
public class TongueTarget : Collidable
{
    [System.NonSerialized]
    public static object instance;

    public static TongueTarget getInstance()
    {
        if (instance == null)
        {
            instance = new TongueTarget();
        }
        return (TongueTarget)instance;
    }

    public override void addToAbstractCoordinates(Vector2 v, bool includeChildren)
    {
    }
}
