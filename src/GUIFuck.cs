/*
 * On Awake, publishes its game object as the shared GUI object in Globals.
 */
using System;
using UnityEngine;

[System.Serializable]
public class GUIFuck : MonoBehaviour
{
	public virtual void Awake()
	{
		Globals.guiObject = gameObject;
	}

	public virtual void Start()
	{
	}

	public virtual void Main()
	{
	}
}
