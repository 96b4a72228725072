/*
 * Start gives BombPanelSet this game object if it has none; each frame, while a panel is attached
 * and Frogo is not in the "jumpIntoTheWater" state, the panel's x follows its slot offset plus
 * Frogo's x.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class BombPanel : UnityEngine.MonoBehaviour
{
    public BombPanelC instance;
    public BombPanelSet setInstance;

    public virtual void Start()
    {
        setInstance = BombPanelSet.getInstance();

        if (setInstance.gameObject == null)
        {
            setInstance.gameObject = gameObject;
        }
    }

    public virtual void Update()
    {
        if (!RuntimeServices.EqualityOperator(instance, null) && Frogo.getMe().getState() != "jumpIntoTheWater")
        {
            instance.coordinates.x = BombPanelSet.getInstance().positions[instance.index].x + Frogo.getMe().coordinates.x;
        }
    }
}
