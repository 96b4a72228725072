/*
 * Builds this object's StopHere with a callback that stops the MovingContainer singleton and fires
 * the "stop" event, then registers it as a periodic object.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using System.Runtime.CompilerServices;
[Serializable]
public class Stopper : MonoBehaviour
{
	public StopHere instance;
	public virtual void Start()
	{
		Boo.Lang.ICallable cb = new CallableAdapter(delegate()
		{
			MovingContainer.getInstance().stop();
			Observer.getInstance().fireEvent("stop");
		});
		instance = new StopHere(gameObject, cb);
		StringInstanceMap.addPeriodicObject(gameObject, instance);
	}
	public virtual void Main()
	{
	}
}
