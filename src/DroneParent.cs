/*
 * Waits about two smoothed frame times, then sends Awake and Start to each direct child so that
 * they initialise after the parent; children without those methods are skipped silently.
 */
using System;
using UnityEngine;
using UnityScript.Lang;
using System.Collections;

[Serializable]
public class DroneParent : MonoBehaviour
{
	public virtual void Start ()
	{
	}

	public virtual IEnumerator CustomStart ()
	{
		yield return new WaitForSeconds ((Globals.getSmoothDeltaTime () * 2f));
		foreach (Transform child in gameObject.transform) {
			child.SendMessage ("Awake", SendMessageOptions.DontRequireReceiver);
			child.SendMessage ("Start", SendMessageOptions.DontRequireReceiver);
		}
	}

	public virtual void Update ()
	{
	}
}
