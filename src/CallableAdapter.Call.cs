using System;
using UnityEngine;
public partial class CallableAdapter : Boo.Lang.ICallable
{
	private Action action;
	private Func<object> function;
	public CallableAdapter(Action action)
	{
		this.action = action;
	}
	public CallableAdapter(Func<object> function)
	{
		this.function = function;
	}
	/// <summary>
	/// Calls whichever delegate the constructor set. Each constructor sets only one, so at
	/// most one is ever non-null and an unset adapter returns null.
	/// </summary>
	public virtual object Call(object[] args)
	{
		if (body != null)
			return CallBody(args);
		if (target != null)
			return CallTarget(args);
		if (function != null)
			return function();
		if (action != null)
			action();
		return null;
	}
}
