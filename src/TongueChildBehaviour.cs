/*
 * Passes mouse presses on a child collider to the shared Tongue's drag and drop, with no pause
 * check.
 */
using UnityEngine;

[System.Serializable]
public class TongueChildBehaviour : MonoBehaviour
{
    public virtual void Update()
    {
    }

    public virtual void OnMouseDown()
    {
        Tongue.getInstance().drag();
    }

    public virtual void OnMouseUp()
    {
        Tongue.getInstance().drop();
    }

    public virtual void Main()
    {
    }
}
