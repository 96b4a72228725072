// Stand-in for the Detonator explosion effect plug-in: it holds its values, counts its explosions,
// and destroys its object destroyTime seconds after one (never with a destroyTime of 0); the effect
// itself is the renderer's part.
using UnityEngine;

public class Detonator : MonoBehaviour
{
    public float destroyTime = 7f;
    public int explosions;
    float explodedAt;

    public void Explode()
    {
        explosions++;
        explodedAt = Time.time;
    }

    void Update()
    {
        if (explosions > 0 && destroyTime > 0 && Time.time >= explodedAt + destroyTime) Destroy(gameObject);
    }
}
