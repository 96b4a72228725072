/*
 * A SuicideBomber that never chooses to attack on its own and ignores hits. init puts an "attack"
 * node at the front of its actions. attack queues an attackAnimation child and snaps the
 * projectile to a point beside LevelFourBoss.instance. The animation then flies it along a curve
 * toward where Frogo was at launch, fading its children and dying once low enough. dieMovement
 * sinks and fades it until it is far below the screen.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class FourthBossProjectile : SuicideBomber
{
    public FourthBossProjectile()
    {
    }
 
    public override void init( UnityEngine.GameObject g )
    {
        base.init( g );
        attackSpeed = 3;
        firstAttackDelay = 0;
        attackDelay = 0;
        
        // Both branches leave the attack node first, ahead of any nodes base.init added.
        if ( actions.Count <= 0 )
        {
            actions.Add( new ActionNode( "attack", CallableAdapter.FromCoroutine( attack ) ) );
        }
        else
        {
            actions.Insert( 0, new ActionNode( "attack", CallableAdapter.FromCoroutine( attack ) ) );
        }
    }
    
    public virtual System.Collections.IEnumerator attack( ActionNode action )
    {
        action.addChild( new ActionNode( "attackAnimation", CallableAdapter.FromCoroutine( attackAnimationAction ) ) );
        yield return null;
        if ( LevelFourBoss.instance.shootId == "oben" )
        {
            // Adding target minus the current coordinates moves the projectile onto target. For
            // example, with the boss at (100, 40) and shootId "oben", it lands at (90, 67);
            // otherwise it lands at (90, 62).
            addToAbstractCoordinates( - coordinates + new UnityEngine.Vector2( LevelFourBoss.instance.coordinates.x - 10, LevelFourBoss.instance.coordinates.y + 27 ), false );
        }
        else
        {
            addToAbstractCoordinates( - coordinates + new UnityEngine.Vector2( LevelFourBoss.instance.coordinates.x - 10, LevelFourBoss.instance.coordinates.y + 22 ), false );
        }
        yield return null;
    }
    
    public override Drone getNew()
    {
        return new FourthBossProjectile();
    }
    
    internal System.Collections.IEnumerator attackAnimationAction( ActionNode action )
    {
        // Both vectors are ignored by the override, so zeros are passed.
        System.Collections.IEnumerator gen = attackAnimation( new UnityEngine.Vector2( 0, 0 ), new UnityEngine.Vector2( 0, 0 ) );
        while ( gen.MoveNext() )
        { yield return null; }
    }
    
    public override System.Collections.IEnumerator attackAnimation( UnityEngine.Vector2 attackVector, UnityEngine.Vector2 t )
    {
        // Start and target are captured once, so the flight aims at Frogo's position at launch.
        UnityEngine.Vector2 start = coordinates;
        UnityEngine.Vector2 target = Frogo.getMe().coordinates;
        // Two half-parabolas share a vertex at x = e, the midpoint, with height c. Start's side
        // of e passes through start and the other through target. For example, start (200, 50) and
        // target (0, 10) give a = 1.25, c = 41.25 and e = 100. Then l = 0.000875 on the start side
        // and -0.003125 on the target side.
        Func<float, float> curve = delegate( float x )
        {
            float a = ( start.x - target.x - 75 ) / 100;
            float b = a - target.y;
            float c = start.y + b;
            float e = ( start.x + target.x ) / 2;
            float l;
            if ( ( x - e ) * ( start.x - e ) > 0 )
            {
                l = ( start.y - c ) / ( ( start.x - e ) * ( start.x - e ) );
            }
            else
            {
                l = ( target.y - c ) / ( ( target.x - e ) * ( target.x - e ) );
            }
            return l * ( x - e ) * ( x - e ) + c;
        };
        while ( true )
        {
            float y = curve( coordinates.x );
            // If start.x equals target.x, l divides by zero and y comes out NaN. These negated
            // comparisons count NaN as below both limits.
            if ( ! ( y >= - 5 ) )
            {
                foreach ( UnityEngine.Transform child in gameObject.transform )
                {
                    UnityEngine.Color color = child.renderer.materials[0].GetColor( "_Color" );
                    // Alpha drops by 0.25 on each frame below -5, so a child at alpha 1 is clear
                    // after four frames.
                    color.a = color.a - 0.25f;
                    child.renderer.materials[0].SetColor( "_Color", color );
                }
            }
            if ( ! ( y >= - 40 ) )
            {
                dieHard();
            }
            // x falls by (start.x - target.x) times deltatime each frame, and y is set to the
            // curve value. For example, start.x 200 and target.x 0 with deltatime 0.02 move x by 4
            // per frame.
            addToAbstractCoordinates( - coordinates + new UnityEngine.Vector2( coordinates.x - ( start.x - target.x ) * Drone.deltatime, y ) );
            yield return null;
        }
    }
    
    public override System.Collections.IEnumerator dieMovement( UnityEngine.Vector2 attackVector )
    {
        // With attackSpeed 3 from init, it falls 240 units per unit of deltatime, pushes z back by
        // 40 and fades its children until y is no longer above -100.
        while ( coordinates.y > - 100 )
        {
            addToAbstractCoordinates( new UnityEngine.Vector2( 0, - 1 ) * 80 * attackSpeed * Drone.deltatime, false );
            UnityEngine.Vector3 position = gameObject.transform.position;
            position.z = gameObject.transform.position.z + 40 * Drone.deltatime;
            gameObject.transform.position = position;
            foreach ( UnityEngine.Transform child in gameObject.transform )
            {
                UnityEngine.Color color = child.renderer.materials[0].GetColor( "_Color" );
                color.a = color.a - 0.25f;
                child.renderer.materials[0].SetColor( "_Color", color );
            }
            yield return null;
        }
        dieHard();
        yield return null;
    }
    
    public override void hitMe()
    {
    }
    
    public override void badHitMe()
    {
    }
    
    public override System.Collections.IEnumerator returnFromAttack()
    {
        // The arguments are ignored by attackAnimation, so returning repeats the same flight from
        // the current position.
        System.Collections.IEnumerator gen = attackAnimation( - ( returnPosition - coordinates ), - 10 * returnPosition );
        while ( gen.MoveNext() )
        { yield return null; }
    }
    
    public override bool wantsToAttack()
    {
        return false;
    }
    
    public override System.Collections.Generic.Dictionary< string, float > setAnimatorProperties()
    {
        System.Collections.Generic.Dictionary< string, float > props = new System.Collections.Generic.Dictionary< string, float >();
        // A single-row, 8-column sheet played at 10 fps in mode 2.
        props.Add( "colCount", 8 );
        props.Add( "rowCount", 1 );
        props.Add( "fps", 10 );
        props.Add( "mode", 2 );
        return props;
    }
}
