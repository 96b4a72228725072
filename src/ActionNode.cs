/*
 * Wraps a coroutine built from a callable in a node that can chain to one child node, and steps
 * through that chain with next. Each constructor calls fun with the node itself and keeps the
 * result as an IEnumerator. current tracks the node that is running, and the getters and send all
 * read from it. next advances current's enumerator and moves to the child when it ends.
 */
using UnityEngine;
using System.Collections;
using System;
using Boo.Lang;
using System.Collections.Generic;

[System.Serializable]
public class ActionNode
{
	public ICallable fun;
	public ICallable handleMessage;
	public ActionNode child;
	public string label;
	public bool finished;
	public IEnumerator gen;
	public ActionNode current;
	private bool initialized;
	public ActionNode(string label, ICallable fun, ICallable handler)
	{
		if (initialized)
		{
		}
		else
			initialized = true;
		handleMessage = handler;
		this.label = label;
		this.fun = fun;
		// current moves along the chain as each coroutine finishes, and the getters read from
		// whichever node is current.
		current = this;
		object result = this.fun.Call(new object[]{this});
		// A result that is not an IEnumerator is coerced through the Boo runtime before the cast.
		if (!(result is IEnumerator))
			result = Boo.Lang.Runtime.RuntimeServices.Coerce(result, typeof(IEnumerator));
		gen = (IEnumerator) result;
	}
	public ActionNode(string label, ICallable fun)
	{
		if (initialized)
		{
		}
		else
			initialized = true;
		// Without a handler, messages go to an empty callable.
		handleMessage = new ActionCallable(() => { }
		);
		this.label = label;
		this.fun = fun;
		current = this;
		object result = this.fun.Call(new object[]{this});
		if (!(result is IEnumerator))
			result = Boo.Lang.Runtime.RuntimeServices.Coerce(result, typeof(IEnumerator));
		gen = (IEnumerator) result;
	}
	public ActionNode(string label, Func<ActionNode, IEnumerator> fun, Action<ActionNode> handler) : this(label, CallableAdapter.FromCoroutine(fun), CallableAdapter.FromHandler(handler))
	{
	}
	public ActionNode(string label, Func<ActionNode, IEnumerator> fun) : this(label, CallableAdapter.FromCoroutine(fun))
	{
	}
	public virtual void addChild(ActionNode node)
	{
		// Only one child is kept; a second call replaces the first.
		child = node;
	}
	public virtual void send(ActionNode node)
	{
		// Messages go to the handler of the current node, which may be a child rather than this
		// node.
		current.propagateMessage(node);
	}
	public virtual void propagateMessage(ActionNode node)
	{
		current.handleMessage.Call(new object[]{node});
	}
	public virtual IEnumerator getFun()
	{
		return current.gen;
	}
	public virtual ActionNode getChild()
	{
		return current.child;
	}
	public virtual string getLabel()
	{
		return current.label;
	}
	public virtual bool next()
	{
		return next(string.Empty);
	}
	public virtual void log(string s, string t)
	{
		// Logs only for labels containing Frogo or Tongue, or empty labels, and only when
		// Globals.debug() is true.
		if (s.Contains("Frogo") || s.Contains("Tongue") || s == string.Empty)
			if (Globals.debug())
				Debug.Log(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(s, ": "), t));
	}
	public virtual bool next(string name)
	{
		// Example: for node A with child B, when A's enumerator ends, current becomes B and B.next
		// runs in the same call. So the step returns B's first result instead of an empty step.
		// name is only passed along.
		bool res = getFun().MoveNext();
		if (!res)
		{
			// A finished node with no child resets current to this and returns false, which marks the
			// whole chain as done.
			current = getChild();
			if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(current, null))
			{
				current = this;
				return false;
			}
			else
				return current.next(name);
		}
		else
			return res;
	}
}
