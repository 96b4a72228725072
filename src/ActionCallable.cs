/*
 * Adapts a plain Action to Boo's ICallable; Call ignores its arguments and returns null.
 */
using System;

public class ActionCallable : Boo.Lang.ICallable {

	private Action action;

	public ActionCallable(Action action){
		this.action = action;
	}

	public void Invoke(){
		action();
	}

	public object Call(object[] args){
		Invoke();
		return null;
	}
}
