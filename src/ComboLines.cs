/*
 * Draws one animated combo line and the combo-point counter at its end. Start binds the shared
 * ComboLine instance to this object's renderer and subscribes to multiplier changes. A decrease
 * clears the line anchor, destroys every tagged combo point and zeroes the counters, while an
 * increase lets Update draw. show lays out the line and registers an animator callback that spawns
 * a pooled combo point showing enemyCounter. Update draws only inside a flyTime window started by
 * show, scrolling the line with the moving container, then hides the renderer once.
 */
using UnityEngine;

[System.Serializable]
public class ComboLines : MonoBehaviour
{
    public float startTime = 0;
    public float alpha = 0;
    public bool killMe = false;

    public float flyTime = 0;

    public ComboLine instance;

    public Texture tex;

    public SpriteAnimator animator;

    public bool activated = false;

    public ComboPoint comboPoint;
    public GameObject comboPointObject;

    public ColorArray[] texsPixels;
    public Texture2D charSheet;

    public int enemyCounter = 0;

    public virtual void Start()
    {
        instance = ComboLine.getInstance(transform);
        instance.lmat.mainTexture = tex;
        renderer.material = instance.lmat;
        instance.behaviour = this;

        alpha = 1f;
        flyTime = Multiplyers.getInstance().frenzyIntervals[PlayerPrefs.GetString("world")];

        // Setting startTime to minus flyTime puts the window's end at zero, so Update treats the
        // line as already expired until show is called.
        startTime = -flyTime;

        animator = transform.GetComponent<AnimateMe>().animator;
        // If the animator has no obj yet, AnimateMe.Awake is run directly and the animator
        // re-read, so reset acts on a built animator.
        if(animator.obj == null)
        {
            transform.GetComponent<AnimateMe>().Awake();
            animator = transform.GetComponent<AnimateMe>().animator;
        }
        animator.reset();

        enemyCounter = 0;

        Observer.getInstance().registerListener("MultiplyerMinusMinus", this, Callable.Of(() =>
        {
            ComboLine.getInstance().prevPoint = Vector3.zero;
            disableAllComboPoints();
            enemyCounter = 0;
            Globals.blingCounter = 0;
        }));

        Observer.getInstance().registerListener("MultiplyerPlusPlus", this, Callable.Of(() =>
        {
            activated = true;
            Globals.blingCounter = 0;
        }));

        texsPixels = Globals.getComboPointsTexsPixels(charSheet);
    }

    public virtual void createPointsTex(string points)
    {
        if(comboPoint == null) return;

        // The sheet is split into ten equal glyph columns in a single row, and texsPixels[d] holds
        // the pixel block drawn for digit d.
        float w = charSheet.width/10f;
        float h = charSheet.height/1f;

        // Counts of zero or below are shown as 1, and a non-numeric string makes int.Parse throw.
        // For "12" the texture is 2w wide, with digit 1 at x 0 and digit 2 at x w.
        if(int.Parse(points) <= 0) points = "1";

        comboPoint.t = new Texture2D( (int)(w * points.Length), (int)h );
        for(int i = 0; i < points.Length; i++)
        {
            comboPoint.t.SetPixels((int)(i * w), 0, (int)w, (int)h, texsPixels[int.Parse(points[i].ToString())].elements);
        }
        if(comboPoint.t != null)
        {
            comboPoint.t.Apply();

            if(comboPointObject != null) comboPointObject.transform.Find("Counter").renderer.material.SetTexture("_MainTex", comboPoint.t);
        }
    }

    public virtual void disableAllComboPoints()
    {
        GameObject[] list = GameObject.FindGameObjectsWithTag("ComboPoint");
        foreach(GameObject o in list)
        {
            o.GetComponent<ComboPoint>().destroy();
        }
    }

    public virtual void show(Vector3 startPoint, Vector3 endPoint)
    {
        startTime = Time.time;
        killMe = true;

        renderer.enabled = true;
        animator.reset();
        animator.resume();

        instance.startPoint = startPoint;
        instance.endPoint   = endPoint;

        // Old segments are cleared before the new one is added, so only one line is drawn per
        // show.
        instance.ml.Clear(false);

        float screenFactor = 7f;
        // The line starts screenFactor units back from the end point, along the direction from a
        // to b.
        Vector3 lineStart = calcStartpoint(instance.startPoint, instance.endPoint, screenFactor);
        instance.AddLine(lineStart, instance.endPoint, false);

        // Every existing combo point is removed here, so only the one spawned by the callback
        // below remains.
        disableAllComboPoints();

        // When the animator calls back, drawing stops and a combo point is spawned at the line's
        // end.
        animator.registerCallback(Callable.Of(() =>
        {
            activated = false;
            animator.reset();
            showComboPoint(instance.endPoint);
        }));
    }

    public virtual void showComboPoint(Vector3 point)
    {
        comboPointObject = ObjectPoolManager.CreatePooled(GameObject.Find("ComboPoint"), Vector3.zero, Quaternion.identity);
        // The tag is what lets disableAllComboPoints find and destroy this object later.
        comboPointObject.tag = "ComboPoint";
        comboPointObject.transform.parent = GameObject.Find("ComboLineContainer").transform;
        comboPoint = comboPointObject.transform.GetComponent<ComboPoint>();
        // The counter texture is built before comboPoint.show reveals the point.
        createPointsTex(enemyCounter.ToString());
        comboPoint.show(point);
    }

    public virtual Vector3 calcStartpoint(Vector3 a, Vector3 b, float screenFactor)
    {
        // Works on the line y = m·x + y0 through a and b and returns the point on it at distance
        // screenFactor from b, on a's side. For a (0,0), b (3,4) and factor 7: m is 4/3, x is
        // −7/(5/3)+3 = −1.2 and y is −1.6, which is seven units from b.
        float m  = (b.y - a.y)/(b.x-a.x);
        float y0 = a.y - m*a.x;
        System.Func<float, float> f = px => m*px+y0;
        float x = (b.x-a.x >= 0 ? -screenFactor : screenFactor)/Mathf.Sqrt(1+m*m)+b.x;
        float y = f(x);
        return new Vector3(x, y, a.z);
    }

    public virtual void Update()
    {
        if(Time.time > startTime + flyTime)
        {
            // killMe makes the hide run once per show instead of every frame.
            if(killMe)
            {
                instance.prevPoint = Vector3.zero;
                renderer.enabled = false;
                killMe = false;
            }
        }
        else
        {
            if(activated)
            {
                instance.setUVs(animator);
                instance.Draw();
            }
            // A zero prevPoint means there is no anchor. While the container moves, the anchor and
            // the end shift by its speed, so the line keeps pace with the scrolling scene.
            if(instance.prevPoint != Vector3.zero && MovingContainer.getInstance().moving)
            {
                instance.prevPoint.x = instance.prevPoint.x + MovingContainer.getInstance().speed * Globals.getSmoothDeltaTime();
                instance.endPoint.x  = instance.endPoint.x  + MovingContainer.getInstance().speed * Globals.getSmoothDeltaTime();
            }
        }
    }
}
