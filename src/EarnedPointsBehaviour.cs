/*
 * Pops up an earned-points label that grows, shrinks, then rises and fades before returning to the
 * pool. show positions it and builds a texture from a two-row glyph sheet. That texture is a
 * leading glyph followed by one cell per digit, or a two-cell block when points are zero or less.
 * Update runs the timed phases from startTime, and at the end it destroys the texture only when it
 * was freshly allocated.
 */
using UnityEngine;

[System.Serializable]
public class EarnedPointsBehaviour : MonoBehaviour
{
    public float startTime = 0;

    public float alpha = 0;

    public bool killMe = false;

    public ColorArray[] texsPixels;
    public Texture2D charSheet;

    public float scaleTime = 0;
    public float flyTime = 0;

    public Texture2D[] texBuf;

    public Texture2D t;

    public float w;
    public float h;

    public bool killBit = false;

    public virtual void Start()
    {
        startTime = Time.time;

        alpha = 1f;

        texsPixels = Globals.getPointsTexsPixels(charSheet);

        transform.renderer.enabled = false;
        transform.localScale = new Vector3(0.2f,0.2f,0.2f);

        scaleTime = 0.5f;
        flyTime   = 1.5f;

        // The sheet has ten columns and two rows. w and h are the size of one cell, and every copy
        // reads from the row at y 0.
        w = charSheet.width/10f;
        h = charSheet.height/2f;

        texBuf = Globals.getPointsTexBuf(charSheet);
    }

    public virtual void createPointsTex(string points)
    {
        if(int.Parse(points) > 0)
        {
            // A buffered texture indexed by digit count is reused only when t is already set and
            // the count is within the buffer. Otherwise a new texture is made and killBit marks it
            // for destruction. For "250" the cells are the sheet's first glyph, then 2, 5 and 0,
            // across four widths.
            if(points.Length < texBuf.Length && t)
            {
                t = texBuf[points.Length];
            }
            else
            {
                t = new Texture2D((int)(w * (points.Length+1)), (int)h);
                killBit = true;
            }
            t.SetPixels(0,0, (int)w, (int)h, charSheet.GetPixels(0,0,(int)w,(int)h));
            for(int i = 1; i <= points.Length; i++)
            {
                t.SetPixels((int)(i * w), 0, (int)w, (int)h, texsPixels[int.Parse(points[i-1].ToString())].elements);
            }
        }
        else
        {
            if(t)
            {
                t = texBuf[0];
            }
            else
            {
                t = new Texture2D((int)(w * (points.Length+1)), (int)h);
                killBit = true;
            }
            // Copies the two-cell block starting at column eight into the left of the texture.
            t.SetPixels(0,0, (int)(2*w), (int)h, charSheet.GetPixels((int)(8*w),0, (int)(2*w),(int)h));
        }
        t.Apply();
        transform.renderer.material.SetTexture("_MainTex", t);
    }

    public virtual void show(string points, Vector3 pos)
    {
        startTime = Time.time;
        alpha = 1f;

        transform.position = pos;

        createPointsTex(points);

        killMe = true;
    }

    public virtual void Update()
    {
        // With scaleTime 0.5 and flyTime 1.5, the label grows until 0.25 s, shrinks until 0.5 s,
        // then rises 10 units per second and fades until 2.0 s, and is then released.
        if(Time.time <= startTime + scaleTime/2)
        {
            gameObject.renderer.enabled = true;
            gameObject.renderer.material.color = new Color(1,1,1,alpha);
            gameObject.transform.localScale += new Vector3(Globals.getSmoothDeltaTime(), Globals.getSmoothDeltaTime(), Globals.getSmoothDeltaTime());
        }
        else if(Time.time <= startTime + scaleTime)
        {
            gameObject.renderer.enabled = true;
            gameObject.transform.localScale -= new Vector3(Globals.getSmoothDeltaTime(), Globals.getSmoothDeltaTime(), Globals.getSmoothDeltaTime());
        }
        else if(Time.time <= startTime + flyTime + scaleTime && Time.time > startTime + scaleTime)
        {
            gameObject.renderer.material.color = new Color(1,1,1,alpha);
            // Alpha falls by one per second and is clamped at zero, so it vanishes after about one
            // second of the 1.5-second rise.
            alpha = Mathf.Max(0, alpha - Globals.getSmoothDeltaTime());
            float y = transform.position.y + Globals.getSmoothDeltaTime() * 10;
            Vector3 position = transform.position;
            position.y = y;
            transform.position = position;
        }
        else
        {
            if(killMe)
            {
                if(killBit) Object.Destroy(t);
                ObjectPoolManager.DestroyPooled(this.gameObject);
            }
        }
    }
}
