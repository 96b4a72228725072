/*
 * Tracks one goal with a counter, an unlocked flag and an unlock time, and stores them in
 * PlayerPrefs under a key built from its code. The constructor passes the new object to a setup
 * callable, and setState announces only a change from false to true.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Achievement{
	public string code;
	public int gots=0;
	public bool state=false;
	public Boo.Lang.ICallable cb;
	public float time = 0;
	public bool resetable = false;

	public Achievement(string code, Boo.Lang.ICallable listenerSetup) {
		this.code = code;
		// The callable gets this instance before the fields below are set back to zero.
		listenerSetup.Call(new object[]{this});

		state = false;
		gots = 0;
		time = 0;


		resetable=false;


	}

	public virtual void setState(bool b){
		var lastState = state;

		state = b;

		// Only a rising edge counts, so setting true again while already true only reassigns the
		// flag.
		if (b && !lastState) {

			if (Globals.debug ()) 
				Debug.Log ("GOT ACHIEVEMENT " + code);
			Observer.getInstance ().fireEvent ("achievement");


			time = Time.time;
			AchievmentGUI.addToDisplayQueue(this);
		}
	}
		
	public virtual string getPlayerPrefKey(){
		return "achievement_" + code;
	}


	public virtual void save(){
		PlayerPrefs.SetInt (getPlayerPrefKey (), gots);
		// The flag is stored as 1 or 0 under the same key with "state" appended, for example
		// achievement_x and achievement_xstate.
		PlayerPrefs.SetInt (getPlayerPrefKey () + "state", state ? 1 : 0);
		PlayerPrefs.Save ();
	}
	public virtual Dictionary<string,int> getSaveDict(){
		var dict=new Dictionary<string,int>();
		dict.Add(getPlayerPrefKey (), gots);
		dict.Add(getPlayerPrefKey () + "state", state ? 1 : 0);
		return dict;
	}
	public virtual void reset(){
		gots = 0;
		state = false;
		// Saving right away writes the cleared values to PlayerPrefs.
		save ();
	}
}
