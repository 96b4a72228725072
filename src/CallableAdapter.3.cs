using System;
using UnityEngine;
[Serializable]
public class CallableAdapter : Boo.Lang.ICallable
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
	/// When both delegates are set the function wins, but each constructor sets only one, so at
	/// most one is ever non-null and an unset adapter returns null.
	/// </summary>
	public virtual object Call(object[] args)
	{
		if (function != null)
			return function();
		if (action != null)
			action();
		return null;
	}
}
