/*
 * Adapts a delegate over an object array to Boo's ICallable, and wraps parameterless actions as
 * callables that return null.
 */
using Boo.Lang;

internal sealed class Callable : ICallable
{
    private readonly System.Func<object[], object> body;

    public Callable(System.Func<object[], object> body)
    {
        this.body = body;
    }

    public object Call(object[] args)
    {
        return body(args);
    }

    public static Callable Of(System.Action action)
    {
        return new Callable(args => { action(); return null; });
    }
}
