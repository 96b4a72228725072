using UnityEngine;

/// <summary>
/// The splatter on "Frogo/Splatter" that shows when the frog bursts (Frogo.splatterAndEnd). It is
/// shown while activated is set; Frogo clears the flag on init and after the game is over.
/// </summary>
[System.Serializable]
public class Splatter : MonoBehaviour
{
	[System.NonSerialized]
	static public bool activated;
	
	public virtual void splatter( bool b)
	{
		activated = b;
	}
	
	public virtual void Update()
	{
		renderer.enabled = activated;
	}
}
