using System;
using System.Collections;
using Boo.Lang;

// Boo's callable types, named as the decompiler left them. Each wraps a delegate of its shape:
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

	/// <summary>
	/// void (); the arguments of Call are ignored and it returns null.
	/// </summary>
	public class ahl : ICallable
	{
		private readonly Action body;

		public ahl(Action body)
		{
			this.body = body;
		}

		public void Invoke()
		{
			body();
		}

		public object Call(object[] args)
		{
			Invoke();
			return null;
		}
	}

	public class AnonymousCallable : ahl
	{
		public AnonymousCallable(Action body) : base(body)
		{
		}
	}

	/// <summary>
	/// IEnumerator (ActionNode action): an action's coroutine.
	/// </summary>
	public class aho : ICallable
	{
		private readonly Func<ActionNode, IEnumerator> body;

		public aho(Func<ActionNode, IEnumerator> body)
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

	public class ActionCoroutine : aho
	{
		public ActionCoroutine(Func<ActionNode, IEnumerator> body) : base(body)
		{
		}
	}

	public class AnonymousCoroutine : aho
	{
		public AnonymousCoroutine(Func<ActionNode, IEnumerator> body) : base(body)
		{
		}
	}

	/// <summary>
	/// void (ActionNode action): an action's message handler. Call returns null.
	/// </summary>
	public class ahw : ICallable
	{
		private readonly Action<ActionNode> body;

		public ahw(Action<ActionNode> body)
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

	public class ActionHandler : ahw
	{
		public ActionHandler(Action<ActionNode> body) : base(body)
		{
		}
	}

	public class ActionCallback : ahw
	{
		public ActionCallback(Action<ActionNode> body) : base(body)
		{
		}
	}

	/// <summary>
	/// int (); the arguments of Call are ignored.
	/// </summary>
	public class ahm : ICallable
	{
		private readonly Func<int> body;

		public ahm(Func<int> body)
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
	public class aht : ICallable
	{
		private readonly Func<bool> body;

		public aht(Func<bool> body)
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
	/// ahl (Multiplyer target): makes a listener for the given multiplier.
	/// </summary>
	public class ain : ICallable
	{
		private readonly Func<Multiplyer, ahl> body;

		public ain(Func<Multiplyer, ahl> body)
		{
			this.body = body;
		}

		public ahl Invoke(Multiplyer target)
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
	public class aio : ICallable
	{
		private readonly Action<Multiplyer> body;

		public aio(Action<Multiplyer> body)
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
	/// ahm (Multiplyer multiplyer): makes the value getter for the given multiplier.
	/// </summary>
	public class aip : ICallable
	{
		private readonly Func<Multiplyer, ahm> body;

		public aip(Func<Multiplyer, ahm> body)
		{
			this.body = body;
		}

		public ahm Invoke(Multiplyer multiplyer)
		{
			return body(multiplyer);
		}

		public object Call(object[] args)
		{
			return Invoke(CallArgs.First<Multiplyer>(args));
		}
	}
}
