/*
 * Broadcasts Observer events from the camera animation: reset says it ended, and started turns on
 * level-marker collisions.
 */
using System;
[Serializable]
public class CameraBehaviour : UnityEngine.MonoBehaviour
{
    public virtual void reset()
    {
        Observer.getInstance().fireEvent("camAnimationEnded");
    }

    public virtual void started()
    {
        Observer.getInstance().fireEvent("activateLevelMarkerCollisions");
    }
}
