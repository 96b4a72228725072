using System;
using UnityEngine;

[Serializable]
public class SplashScreen : MonoBehaviour
{
	/// <summary>
	/// LogoVideo calls this once the logo, and on a first run the intro, has played: the main scene
	/// is loaded.
	/// </summary>
	public virtual void StartSplash(){
		Application.LoadLevel("main");
	}
}
