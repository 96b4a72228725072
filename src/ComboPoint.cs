/*
 * Plays a fading, animated combo-point sprite with a numeric Counter child, living for one frenzy
 * interval of the current world. Start registers sprite-sheet properties for this object and
 * creates its animator, and show places and restarts it. Update animates, fades both quads while
 * active, and returns the object to the pool once the interval ends.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ComboPoint : MonoBehaviour
{
    public float startTime = 0;
    public float alpha = 0;
    public bool killMe = false;
    public float flyTime = 0;

    public Texture tex;

    public SpriteAnimator animator;

    public bool activated = false;

    public Texture2D t;

    public virtual void Start()
    {
        alpha = 1f;
        flyTime = Multiplyers.getInstance().frenzyIntervals[PlayerPrefs.GetString("world")];

        startTime = Time.time;

        Dictionary<string, float> animatorProperties = setAnimatorProperties();

        AnimatorProperties.getInstance().fillMissingValues(animatorProperties);

        // The property map is stored under this game object before the SpriteAnimator for it is
        // created.
        AnimatorProperties.getInstance().map[gameObject] = animatorProperties;

        animator = new SpriteAnimator(this.gameObject);
    }

    public virtual Dictionary<string, float> setAnimatorProperties()
    {
        Dictionary<string, float> map = new Dictionary<string, float>();

        // Eight frames in a single row, played at 20 frames per second.
        map.Add("colCount", 8);
        map.Add("rowCount", 1);
        map.Add("fps",      20);
        map.Add("mode",     0);

        return map;
    }

    public virtual void show(Vector3 p)
    {
        startTime = Time.time;
        alpha = 1f;
        killMe = true;
        activated = true;

        renderer.enabled = true;

        transform.position      = p;
        transform.localRotation = Quaternion.Euler(0,0,0);

        animator.reset();
        animator.resume();
    }

    public virtual void destroy()
    {
        Observer.getInstance().deregisterListener("MultiplyerPlusPlus", this);
        // The counter texture made by ComboLines is destroyed here, then the object goes back to
        // the pool rather than being destroyed.
        Object.Destroy(t);
        ObjectPoolManager.DestroyPooled(this.gameObject);
    }

    public virtual void Update()
    {
        animator.animate();
        if(Time.time > startTime + flyTime)
        {
            if(killMe)
            {
                destroy();
            }
        }
        else
        {
            if(activated)
            {
                renderer.enabled = true;
                gameObject.renderer.material.color = new Color(1,1,1,alpha);
                gameObject.transform.Find("Counter").renderer.material.color = new Color(1,1,1,alpha);

                // Alpha drops by a fifth of the frame time, about 0.2 per second, so after two
                // seconds it is near 0.6.
                alpha -= Globals.getSmoothDeltaTime()/5;
            }
        }
    }
}
