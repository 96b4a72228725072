/*
 * Binds the scene's Smash object to the shared Smash instance, hides it and registers it in the
 * instance map at the origin until show places it.
 */
using UnityEngine;

[System.Serializable]
public class SmashBehaviour : MonoBehaviour
{
    public Smash smashInstance;
    
    public virtual void Start()
    {
        GameObject smash = this.gameObject;
        smashInstance = Smash.getInstance();
        smashInstance.theTransform = smash.gameObject.transform;
        smashInstance.gameObject = smash;
        smash.renderer.enabled = false;
        StringInstanceMap.addObject(smash, smashInstance);
        smashInstance.coordinates = new Vector2(0, 0);
    }
    
    public virtual void Main()
    {
    }
}
