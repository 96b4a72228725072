using System;
using UnityEngine;

/// <summary>
/// The image effect on "Main Camera" that the intro fades through its brightness (-256 is black,
/// 0 unchanged). It holds the values; the renderer draws the image.
/// </summary>
[Serializable]
public class SaturationPostEffect : MonoBehaviour
{
	public float brightness;
}
