using System;
using System.Collections;
using UnityEngine;

public partial class Globals
{
	public static void toggleBlur(bool b)
	{
	}

	public static IEnumerator reallyLoad(LevelMarker inst, bool deferLoading)
	{
		yield return null;
	}

	// Rest of this class: see issue 4
}
