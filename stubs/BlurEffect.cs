// Stand-in for the blur image effect of Unity's standard assets, on the main camera: enabled, it
// blurs the picture; the picture itself is the renderer's part.
using UnityEngine;

public class BlurEffect : MonoBehaviour
{
}
