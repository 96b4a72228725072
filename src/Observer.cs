/// <summary>
/// Routes named events to callbacks through one shared Observer from getInstance, which holds a
/// FunList per event name. A FunList maps a handle object to one callback, so registering again
/// with the same handle replaces the earlier callback. fireEvent runs a copy of an event's
/// callbacks, and deregisterListener calls made during that pass are queued as StringObjectTuple
/// entries and applied once it ends.
/// </summary>
[System.Serializable]
public class FunList
{
	public System.Collections.Generic.Dictionary<object, Boo.Lang.ICallable> dic;
	public FunList() => dic = new System.Collections.Generic.Dictionary<object, Boo.Lang.ICallable>();
	public virtual void Add(object s, Boo.Lang.ICallable c) => dic[s] = c;
}
[System.Serializable]
public class StringObjectTuple
{
	public string name;
	public object handle;
	public StringObjectTuple(string name, object @object)
	{
		this.name = name;
		handle = @object;
	}
}
[System.Serializable]
public class Observer
{
	[System.NonSerialized]
	public static Observer me;
	public System.Collections.Generic.Dictionary<string, FunList> eventMap;
	public System.Collections.Generic.List<StringObjectTuple> deregisterQueue;
	public System.Collections.Generic.List<Boo.Lang.ICallable> executionList;
	/// <summary>
	/// True while fireEvent runs callbacks; deregisterListener defers removals while it is set.
	/// </summary>
	public bool blocked;
	public Observer()
	{
		eventMap = new System.Collections.Generic.Dictionary<string, FunList>();
		deregisterQueue = new System.Collections.Generic.List<StringObjectTuple>();
	}
	public static Observer getInstance()
	{
		if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(me, null))
			me = new Observer();
		return me;
	}
	public virtual void fireEvent(string name)
	{
		Boo.Lang.ICallable callback;
		System.Collections.IEnumerator callbacks;
		if (eventMap.ContainsKey(name))
		{
			blocked = true;
			// Copying the values lets callbacks register or remove listeners without changing the
			// collection being enumerated, which would throw InvalidOperationException.
			executionList = new System.Collections.Generic.List<Boo.Lang.ICallable>(eventMap[name].dic.Values);
			callbacks = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(executionList);
			while (callbacks.MoveNext())
			{
				object current = callbacks.Current;
				if (!(current is Boo.Lang.ICallable))
					current = Boo.Lang.Runtime.RuntimeServices.Coerce(current, typeof(Boo.Lang.ICallable));
				callback = (Boo.Lang.ICallable)current;
				callback.Call(new object[] {  });
				UnityScript.Lang.UnityRuntimeServices.Update(callbacks, callback);
			}
			blocked = false;
		}
		StringObjectTuple entry;
		// Runs after every fireEvent call, even for names with no listeners.
		System.Collections.IEnumerator queue = UnityScript.Lang.UnityRuntimeServices.GetEnumerator(deregisterQueue);
		while (queue.MoveNext())
		{
			object queued = queue.Current;
			if (!(queued is StringObjectTuple))
				queued = Boo.Lang.Runtime.RuntimeServices.Coerce(queued, typeof(StringObjectTuple));
			entry = (StringObjectTuple)queued;
			if (eventMap.ContainsKey(entry.name))
				eventMap[entry.name].dic.Remove(entry.handle);
			UnityScript.Lang.UnityRuntimeServices.Update(queue, entry);
		}
		deregisterQueue.Clear();
	}
	public virtual void removeAllListenersWithName(string name)
	{
		// Drops an event's whole FunList at once without checking blocked; a pass already running
		// keeps using its copy.
		if (eventMap.ContainsKey(name))
			eventMap.Remove(name);
	}
	public virtual void deregisterListener(string name, object handle)
	{
		if (eventMap.ContainsKey(name))
			if (blocked)
				deregisterQueue.Add(new StringObjectTuple(name, handle));
			else
				eventMap[name].dic.Remove(handle);
	}
	public virtual void registerListener(string name, object handle, Boo.Lang.ICallable callback)
	{
		// Creates the FunList the first time a name is registered.
		if (!eventMap.ContainsKey(name))
			eventMap[name] = new FunList();
		eventMap[name].Add(handle, callback);
	}
	/// <summary>
	/// Wraps a plain delegate so it is stored under the same handle rules.
	/// </summary>
	public virtual void registerListener(string name, object handle, System.Action callback)
	{
		registerListener(name, handle, new ActionCallable(callback));
	}
}
