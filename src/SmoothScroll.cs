/*
 * Turns single-finger drags into vertical scroll offsets, clamped to a range. After release,
 * scrolling continues at a velocity that fades linearly to zero over the inertia duration. The
 * caller passes its current position each frame and keeps the returned value.
 */
using System;

using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SmoothScroll
{
    public float scrollVelocity;
    public int selected;
    public float timeTouchPhaseEnded;
    public float inertiaDuration;
    public float previousDelta;
    public float scrollFactor;
    public float frameVelocity;
    public float t;
    public Touch touch;
    
    public SmoothScroll(float inertiaDuration, float scrollFactor)
    {
        selected = -1;
        this.inertiaDuration = 1f;
        this.scrollFactor = 1f;
        scrollVelocity = 0;
        selected = -1;
        timeTouchPhaseEnded = 0;
        this.inertiaDuration = inertiaDuration;
        previousDelta = 0;
        this.scrollFactor = scrollFactor;
    }
    
    public virtual Vector2 scroll(int touchCount, Touch[] touches, Vector2 scrollPosition, float min, float max)
    {
        Vector2 result;
        // Any touch count other than one, including zero, runs the inertia branch, so multi-finger
        // gestures never scroll directly.
        if (touchCount != 1)
        {
            selected = -1;
            if (scrollVelocity != 0)
            {
                // t is the fraction of the inertia duration since release; e.g. with a duration of
                // 1 and 0.5 s elapsed, t is 0.5 and half the release velocity applies.
                t = (Time.time - timeTouchPhaseEnded) / inertiaDuration;
                frameVelocity = Mathf.Lerp(scrollVelocity, 0, t);
                scrollPosition.y = setScrollPosition(scrollPosition, frameVelocity * Time.smoothDeltaTime, min, max);
                // Lerp clamps t at 1, so the velocity is already zero there; resetting it stops
                // further inertia work.
                if (t >= 1)
                {
                    scrollVelocity = 0;
                }
            }
            result = scrollPosition;
        }
        else
        {
            touch = touches[0];
            if (touch.phase == TouchPhase.Began)
            {
                selected = -1;
                previousDelta = 0;
                scrollVelocity = 0;
            }
            else if (touch.phase == TouchPhase.Canceled)
            {
                selected = -1;
                previousDelta = 0;
            }
            else if (touch.phase == TouchPhase.Moved)
            {
                selected = -1;
                previousDelta = scrollFactor * touch.deltaPosition.y;
                scrollPosition.y = setScrollPosition(scrollPosition, previousDelta, min, max);
            }
            else if (touch.phase == TouchPhase.Ended)
            {
                if (selected > -1)
                {
                    if (Globals.debug())
                    {
                        Debug.Log("Player selected row " + selected);
                    }
                }
                else
                {
                    // Dividing by scrollFactor undoes the scaling of the last delta; e.g. with
                    // factor 2, previousDelta 10 and deltaTime 0.02, this gives 10 / 2 / 0.02 =
                    // 250.
                    scrollVelocity = previousDelta / scrollFactor / touch.deltaTime;
                    timeTouchPhaseEnded = Time.time;
                }
            }
            result = scrollPosition;
        }
        return result;
    }
    
    public virtual float setScrollPosition(Vector2 orig, float p, float min, float max)
    {
        // Clamps orig.y + p into [min, max]; e.g. 95 + 10 with a max of 100 returns 100.
        return Mathf.Min(Mathf.Max(min, orig.y + p), max);
    }
}
