/*
 * Drives one FourthBossCollidable from a MonoBehaviour. Start builds it from the inspector-set fun
 * and suffix, registers it in StringInstanceMap and subscribes to the bomb events. Update ends hit
 * cooldowns and steps the collidable's action generator once per frame. OnDestroy undoes the
 * registration and both subscriptions. A bomb pickup forces invincibility, and detonation lifts it
 * only if the part was not invincible at pickup.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class FourthBossCollider : MonoBehaviour
{
    public FourthBossCollidable instance;
    
    public Boo.Lang.ICallable fun;
    
    public string suffix;
    
    public System.Collections.IEnumerator gen;
    
    public bool hasBeenInvincibleBefore;
    
    public FourthBossCollider()
    {
    }
    
    public virtual void Start()
    {
        instance = new FourthBossCollidable( this.gameObject, fun, suffix );
        StringInstanceMap.addObject( this.gameObject, instance );
        if ( Globals.debug() )
        {
            UnityEngine.Debug.Log( "tenti start" );
        }
        Observer.getInstance().registerListener( "bombPicked", this, CallableAdapter.FromAction( onBombPicked ) );
        Observer.getInstance().registerListener( "detonateBomb", this, CallableAdapter.FromAction( onBombDetonated ) );
    }
    
    internal void onBombPicked()
    {
        try
        {
            // The earlier state is saved before forcing invincibility. For example, a part already
            // invincible at pickup stays invincible after detonation.
            hasBeenInvincibleBefore = instance.invincible;
            instance.setInvincibility( true );
        }
        catch ( System.Exception exception )
        {
        }
    }
    
    internal void onBombDetonated()
    {
        try
        {
            if ( ! hasBeenInvincibleBefore )
            {
                instance.setInvincibility( false );
            }
        }
        catch ( System.Exception exception )
        {
        }
    }
    
    public virtual void Update()
    {
        // Ends the hit cooldown once the last hit is over 0.2 s old, unless setInvincibility made
        // the tentacle invincible (realInvincible), as a bomb pickup does.
        if ( ! ( instance.invTime + 0.2f >= UnityEngine.Time.time ) && ! instance.realInvincible )
        {
            instance.invincible = false;
        }
        // The generator is created lazily on the first Update, and again if gen has been cleared.
        if ( gen == null )
        {
            gen = instance.processActions();
            if ( Globals.debug() )
            {
                UnityEngine.Debug.Log( "tenti had no gen" );
            }
        }
        // Advances the action generator by exactly one step per frame.
        gen.MoveNext();
    }
    
    public virtual void OnDestroy()
    {
        StringInstanceMap.registerObjectForRemoval( this.gameObject );
        if ( Globals.debug() )
        {
            UnityEngine.Debug.Log( "destroying tenti" );
        }
        if ( Globals.debug() )
        {
            UnityEngine.Debug.Log( this.gameObject );
        }
        gen = null;
        Observer.getInstance().deregisterListener( "bombPicked", this );
        Observer.getInstance().deregisterListener( "detonateBomb", this );
    }
}
