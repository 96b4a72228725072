/*
 * Wraps a delegate as an ICallable; CallTarget passes the argument array to it through reflective
 * DynamicInvoke and returns its result.
 */
using System;

using Boo.Lang;

[Serializable]
public partial class CallableAdapter : ICallable {

	private Delegate target;

	public CallableAdapter (Delegate target) {
		this.target = target;
	}

	private object CallTarget (object[] args) {
		return this.target.DynamicInvoke(args);
	}
}
