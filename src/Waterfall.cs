/*
 * Scrolls the texture of each child plane vertically. A child named "wasserfall 3" gets num 3, and
 * its speed grows with num squared. One step counter is shared by all children, advances once per
 * frame and wraps.
 */
using UnityEngine;

[System.Serializable]
public class Waterfall : MonoBehaviour
{
    public float waterfallspeed;

    public GameObject foo;

    public int step;

    public float textureHeight;

    public string miname;

    public virtual void Start()
    {
        step = 0;
        waterfallspeed = 0.0025f;
        textureHeight = 1;
    }

    public virtual void Update()
    {
        // With the defaults the counter wraps at 9 × (1 / 0.0025) = 3600 frames.
        step = (int)(step % (9 * (textureHeight / waterfallspeed)));
        for (int i = 0; i < transform.childCount; i++)
        {
            GameObject plane = transform.GetChild(i).gameObject;
            miname = plane.name;
            miname = miname.Replace("wasserfall ", string.Empty);
            // int.Parse throws if a child name is anything other than "wasserfall " followed by an
            // integer.
            int num = int.Parse(miname);
            move(plane, num, step);
        }
        ++step;
    }

    public virtual void move(GameObject plane, int num, int step)
    {
        // With num 2 the speed is 0.0025 × 4 = 0.01, so the offset grows by 0.01 each step.
        float speed = waterfallspeed * Mathf.Pow(num, 2);
        float offset = step * speed;
        plane.renderer.material.SetTextureOffset("_MainTex", new Vector2(0, offset));
    }

    public virtual void Main()
    {
    }
}
