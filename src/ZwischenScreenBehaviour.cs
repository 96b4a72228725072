using System;
using UnityEngine;

[Serializable]
public class ZwischenScreenBehaviour : MonoBehaviour
{
	[NonSerialized]
	public static bool showHighscore;

	[NonSerialized]
	public static float showGameOverStart;

	// Rest of this class: see issue 7
}
