/*
 * Wraps a delegate as an ICallable so C# lambdas can be passed wherever callables are expected.
 */
using System;
using Boo.Lang;

public class FunctionCallable : ICallable
{
    private readonly Func<object[], object> function;

    public FunctionCallable(Func<object[], object> function)
    {
        this.function = function;
    }

    public object Call(object[] args)
    {
        return function(args);
    }
}
