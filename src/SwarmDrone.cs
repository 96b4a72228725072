/*
 * A component that adds its GameObject to Globals.enemies when Unity calls Start; Update and Main
 * do nothing.
 */
using UnityEngine;

[System.Serializable]
public class SwarmDrone : MonoBehaviour
{
	public SwarmDrone ()
	{
	}

	public virtual void Start ()
	{
		Globals.enemies.Add (this.gameObject);
	}

	public virtual void Update ()
	{
	}

	public virtual void Main ()
	{
	}
}
