using System;
using System.Collections;
using Boo.Lang;

// Boo's callable types. Each wraps a delegate of its shape:
// Invoke runs it, and Call, as an ICallable, passes the arguments on to Invoke.
namespace CompilerGenerated
{
	internal static class CallArgs
	{
		// A null or empty argument array, or a first argument of another type, gives null.
		internal static T First<T>(object[] args) where T : class
		{
			return args == null || args.Length == 0 ? null : args[0] as T;
		}
	}

	public class AnonymousCallable : ActionCallable
	{
		public AnonymousCallable(Action body) : base(body)
		{
		}
	}

	/// <summary>
	/// IEnumerator (ActionNode action): an action's coroutine.
	/// </summary>
	public class ActionCoroutine : ICallable
	{
		private readonly Func<ActionNode, IEnumerator> body;

		public ActionCoroutine(Func<ActionNode, IEnumerator> body)
		{
			this.body = body;
		}

		public IEnumerator Invoke(ActionNode action)
		{
			return body(action);
		}

		public object Call(object[] args)
		{
			return Invoke(CallArgs.First<ActionNode>(args));
		}
	}

	public class AnonymousCoroutine : ActionCoroutine
	{
		public AnonymousCoroutine(Func<ActionNode, IEnumerator> body) : base(body)
		{
		}
	}

	/// <summary>
	/// void (ActionNode action): an action's message handler. Call returns null.
	/// </summary>
	public class ActionHandler : ICallable
	{
		private readonly Action<ActionNode> body;

		public ActionHandler(Action<ActionNode> body)
		{
			this.body = body;
		}

		public void Invoke(ActionNode action)
		{
			body(action);
		}

		public object Call(object[] args)
		{
			Invoke(CallArgs.First<ActionNode>(args));
			return null;
		}
	}

	public class ActionCallback : ActionHandler
	{
		public ActionCallback(Action<ActionNode> body) : base(body)
		{
		}
	}

	/// <summary>
	/// int (); the arguments of Call are ignored.
	/// </summary>
	public class IntCallable : ICallable
	{
		private readonly Func<int> body;

		public IntCallable(Func<int> body)
		{
			this.body = body;
		}

		public int Invoke()
		{
			return body();
		}

		public object Call(object[] args)
		{
			return Invoke();
		}
	}

	/// <summary>
	/// bool (); the arguments of Call are ignored.
	/// </summary>
	public class BoolCallable : ICallable
	{
		private readonly Func<bool> body;

		public BoolCallable(Func<bool> body)
		{
			this.body = body;
		}

		public bool Invoke()
		{
			return body();
		}

		public object Call(object[] args)
		{
			return Invoke();
		}
	}

	/// <summary>
	/// ActionCallable (Multiplyer target): makes a listener for the given multiplier.
	/// </summary>
	public class ListenerFactory : ICallable
	{
		private readonly Func<Multiplyer, ActionCallable> body;

		public ListenerFactory(Func<Multiplyer, ActionCallable> body)
		{
			this.body = body;
		}

		public ActionCallable Invoke(Multiplyer target)
		{
			return body(target);
		}

		public object Call(object[] args)
		{
			return Invoke(CallArgs.First<Multiplyer>(args));
		}
	}

	/// <summary>
	/// void (Multiplyer multiplyer). Call returns null.
	/// </summary>
	public class MultiplyerSetup : ICallable
	{
		private readonly Action<Multiplyer> body;

		public MultiplyerSetup(Action<Multiplyer> body)
		{
			this.body = body;
		}

		public void Invoke(Multiplyer multiplyer)
		{
			body(multiplyer);
		}

		public object Call(object[] args)
		{
			Invoke(CallArgs.First<Multiplyer>(args));
			return null;
		}
	}

	/// <summary>
	/// IntCallable (Multiplyer multiplyer): makes the value getter for the given multiplier.
	/// </summary>
	public class ValueGetterFactory : ICallable
	{
		private readonly Func<Multiplyer, IntCallable> body;

		public ValueGetterFactory(Func<Multiplyer, IntCallable> body)
		{
			this.body = body;
		}

		public IntCallable Invoke(Multiplyer multiplyer)
		{
			return body(multiplyer);
		}

		public object Call(object[] args)
		{
			return Invoke(CallArgs.First<Multiplyer>(args));
		}
	}
}
