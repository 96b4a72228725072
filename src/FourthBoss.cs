/*
 * On Start, gives the DroneBehaviour on the same GameObject a new LevelFourBoss through init, then
 * starts it, in that order.
 */
using System;

[Serializable]
public class FourthBoss : UnityEngine.MonoBehaviour
{
    public FourthBoss()
    {
    }
    
    public virtual void Start()
    {
        ( ( DroneBehaviour ) this.gameObject.transform.GetComponent( typeof( DroneBehaviour ) ) ).init( new LevelFourBoss() );
        ( ( DroneBehaviour ) this.gameObject.transform.GetComponent( typeof( DroneBehaviour ) ) ).Start();
    }
}
