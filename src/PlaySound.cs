/// <summary>
/// Plays the attached audio at start when sound effects are enabled, registers it with Globals
/// either way, and deregisters it on destroy.
/// </summary>
[System.Serializable]
public class PlaySound : UnityEngine.MonoBehaviour
{
	public PlaySound()
	{
	}
	public virtual void Start()
	{
		if (gameObject.audio)
		{
			if (Globals.sfxEnabled)
				gameObject.audio.Play();
			Globals.registerSound(gameObject.audio);
		}
	}
	public virtual void OnDestroy() => Globals.deregisterSound(gameObject.audio);
	public virtual void Main()
	{
	}
}
