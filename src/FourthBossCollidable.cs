/*
 * A Drone standing for one hittable part, tied to a GameObject whose fifth ancestor is kept as
 * parent. A hit while active and not invincible makes it invincible, records the hit time and
 * calls fun with the part itself as the only argument. FourthBossCollider later reads that time to
 * end the cooldown. setInvincibility sets both invincibility flags and switches the shield sprite
 * row: 2 when open, 0 when shielded. die and dieHard are empty, and the action list holds one idle
 * node that never finishes.
 */
using Boo.Lang;
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class FourthBossCollidable : Drone
{
    public ICallable fun;
    
    public ICallable backupFun;
    
    public ThirdBoss boss;
    
    public bool active;
    
    public string suffix;
    
    public GameObject parent;
    
    public float invTime;
    
    public GameObject shield;
    
    public SpriteAnimator shieldAnimator;
    
    public bool realInvincible;
    
    /// <summary>
    /// realInvincible starts true, so the collider's Update will not end a hit cooldown until
    /// setInvincibility has been called with false.
    /// </summary>
    public FourthBossCollidable( UnityEngine.GameObject obj, Boo.Lang.ICallable f, string s )
    {
        active = true;
        realInvincible = true;
        gameObject = obj;
        collisionRadius = 14;
        innerCollisionRadius = 14;
        fun = f;
        backupFun = fun;
        suffix = s;
        damage = 1;
        init( obj );
    }
    
    public override void init( UnityEngine.GameObject g )
    {
        if ( Globals.debug() )
        {
            UnityEngine.Debug.Log( "initialiazing tenti" );
        }
        if ( Globals.debug() )
        {
            UnityEngine.Debug.Log( g );
        }
        gameObject = g;
        realInvincible = true;
        // Walks five levels up the hierarchy, so init needs at least five ancestors above g.
        parent = gameObject.transform.parent.parent.parent.parent.parent.gameObject;
        actions = new System.Collections.Generic.List< ActionNode >();
        // idle yields forever, and requeue puts whatever node it receives back at the front of
        // actions.
        actions.Add( new ActionNode( "idle", CallableAdapter.FromCoroutine( idle ), CallableAdapter.FromHandler( requeue ) ) );
        initShieldStuff( g );
    }
    
    internal System.Collections.IEnumerator idle( ActionNode action )
    {
        while ( true )
        { yield return null; }
    }
    
    internal void requeue( ActionNode action )
    {
        actions.Insert( 0, action );
    }
    
    public virtual void initShieldStuff( UnityEngine.GameObject g )
    {
        // Unity's bool conversion is false for a null or destroyed shield. In that case the direct
        // child "schild" is looked up and its properties are registered before its animator is
        // read.
        if ( ! (bool)shield || shieldAnimator == null )
        {
            shield = g.transform.Find( "schild" ).gameObject;
            setShieldProperties();
            shieldAnimator = ( ( AnimateMe ) shield.GetComponent( typeof( AnimateMe ) ) ).animator;
        }
        // If the animator has no props yet, AnimateMe.Awake is run by hand and the animator is
        // fetched again.
        if ( shieldAnimator.props == null )
        {
            ( ( AnimateMe ) shield.GetComponent( typeof( AnimateMe ) ) ).Awake();
            shieldAnimator = ( ( AnimateMe ) shield.GetComponent( typeof( AnimateMe ) ) ).animator;
        }
    }
    
    public virtual void toggleShield( bool b )
    {
        if ( (bool)shield )
            shield.renderer.enabled = b;
    }
    
    public virtual System.Collections.Generic.Dictionary< string, float > setShieldAnimatorProperties()
    {
        // A 7-column, 3-row sheet at 20 fps, starting on row 0.
        System.Collections.Generic.Dictionary< string, float > props = new System.Collections.Generic.Dictionary< string, float >();
        props.Add( "colCount", 7 );
        props.Add( "rowCount", 3 );
        props.Add( "rowNum", 0 );
        props.Add( "fps", 20 );
        return props;
    }
    
    public virtual void setShieldProperties()
    {
        System.Collections.Generic.Dictionary< string, float > props = setShieldAnimatorProperties();
        // The dictionary is completed with fillMissingValues, then stored in the shared map under
        // the shield object.
        AnimatorProperties.getInstance().fillMissingValues( props );
        AnimatorProperties.getInstance().map[shield] = props;
    }
    
    public override void die()
    {
    }
    
    public override void dieHard()
    {
    }
    
    /// <summary>
    /// Also replaces backupFun, so reset returns to this callable rather than the one given to the
    /// constructor.
    /// </summary>
    public virtual void setFun( Boo.Lang.ICallable f )
    {
        fun = f;
        backupFun = f;
    }
    
    public virtual void setInvincibility( bool state )
    {
        // An inactive part never becomes invincible. For example, setInvincibility(true) while
        // inactive sets both flags to false.
        invincible = state ? active : false;
        realInvincible = state ? active : false;
        if ( (bool)shield )
        {
            if ( shieldAnimator == null || shieldAnimator.props == null)
                initShieldStuff( gameObject );
            // If props are still null after re-initialising, the shield row stays as it was.
            if ( shieldAnimator.props != null)
            if ( ! invincible && active )
            {
                shieldAnimator.props["rowNum"] = 2;
                shieldAnimator.setStaticProps();
            }
            else
            {
                // An inactive, non-invincible part falls through both branches and keeps its
                // current row.
                if ( invincible )
                {
                    shieldAnimator.props["rowNum"] = 0;
                    shieldAnimator.setStaticProps();
                }
            }
        }
    }
    
    public virtual void setActive( bool state )
    {
        active = state;
        toggleShield( active );
    }
    
    public override void doHitMe()
    {
        // invincible is set before fun runs, so hits arriving during the call are ignored. invTime
        // feeds the 0.2 s cooldown in FourthBossCollider.Update.
        if ( fun != null && active && ! invincible )
        {
            invincible = true;
            invTime = UnityEngine.Time.time;
            fun.Call( new object[]{ this } );
        }
    }
    
    public override void hitMe()
    {
        doHitMe();
    }
    
    /// <summary>
    /// A bad hit is handled the same way as a normal hit.
    /// </summary>
    public override void badHitMe()
    {
        hitMe();
    }
    
    public override int getDamage()
    {
        return ( int ) damage;
    }
    
    public override UnityEngine.Vector3 transformToNaturalCoords()
    {
        // Refreshes the abstract coordinates from the world position as a side effect, then
        // returns that position unchanged.
        coordinates = getAbstractCoords( gameObject.transform.position );
        return gameObject.transform.position;
    }
    
    public virtual void reset()
    {
        fun = backupFun;
    }
    
    public override string getState()
    {
        return "attackAnimation";
    }
}
