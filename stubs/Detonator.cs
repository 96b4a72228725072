// Stand-in for the Detonator explosion effect plug-in: it holds its values and counts its
// explosions; the effect itself is the renderer's part.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public float destroyTime = 7f;
    public int explosions;

    public void Explode()
    {
        explosions++;
    }
}
