/*
 * Adapts plain delegates to Boo's ICallable. Each static factory wraps a coroutine, a node handler
 * or a parameterless action in a closure over the argument array, and the node-taking forms read
 * their ActionNode from the first argument.
 */
using System;
using System.Collections;
using Boo.Lang;

public partial class CallableAdapter : ICallable
{
    private readonly Func<object[], object> body;

    private CallableAdapter( Func<object[], object> body )
    {
        this.body = body;
    }

    /// <summary>
    /// Runs the wrapped closure with the argument array exactly as received.
    /// </summary>
    private object CallBody( object[] args )
    {
        return body( args );
    }

    public static ICallable FromCoroutine( Func<ActionNode, IEnumerator> coroutine )
    {
        return new CallableAdapter( delegate( object[] args ) { return coroutine( FirstNode( args ) ); } );
    }

    public static ICallable FromHandler( Action<ActionNode> handler )
    {
        return new CallableAdapter( delegate( object[] args ) { handler( FirstNode( args ) ); return null; } );
    }

    public static ICallable FromAction( Action action )
    {
        return new CallableAdapter( delegate( object[] args ) { action(); return null; } );
    }

    /// <summary>
    /// A null or empty array gives a null node. Otherwise the first element is cast, which throws
    /// if it is not an ActionNode.
    /// </summary>
    private static ActionNode FirstNode( object[] args )
    {
        if ( args == null || args.Length == 0 )
        {
            return null;
        }
        return ( ActionNode ) args[0];
    }
}
