/*
 * Shows a scrollable credits image while Menu.showCredits is set. Start scales the image rectangle
 * and icon height by the screen scale and builds a SmoothScroll. Update feeds touches into it to
 * move scrollPosition between 0 and maxLen, and OnGUI draws the texture inside a scroll view at
 * that position.
 */
using UnityEngine;

[System.Serializable]
public class Credits : MonoBehaviour
{
    public SmoothScroll scroller;

    public Vector2 scrollPosition;
    public static float iconHeight;

    public Texture2D creditsTex;

    public static float startTime = 0;
    public static float startTime2 = 0;

    public float scrollFactor = 0;

    public bool playingSound = false;

    public float scaleTime = 0;
    public float scaleFactor = 0;

    public static Rect size;

    public float maxLen = 0;

    public virtual void Start()
    {
        scrollPosition = Vector2.zero;
        iconHeight = 160;
        iconHeight *= Globals.screenScale.y;

        scrollFactor = 8f;

        playingSound = false;
        scaleTime = 0.75f;
        scaleFactor = 50;

        // Layout is in design units: a 550 by 1266 image at (50, 40), multiplied per axis by the
        // screen scale.
        size = new Rect(50, 40, 550, 1266);
        size.x *= Globals.screenScale.x;
        size.y *= Globals.screenScale.y;
        size.width  *= Globals.screenScale.x;
        size.height *= Globals.screenScale.y;

        maxLen = 2000;

        scroller = new SmoothScroll(2f, scrollFactor);
    }

    public virtual void Update()
    {
        if(Menu.showCredits) scrollPosition = scroller.scroll(Input.touchCount, Input.touches, scrollPosition, 0, maxLen);
    }

    public virtual void OnGUI()
    {
        if(Menu.showCredits)
        {
            GUI.depth = 69;

            // The content rectangle is maxLen tall, so the scrollable range is 2000 pixels
            // whatever the image's scaled height.
            scrollPosition = GUI.BeginScrollView (new Rect (180 * Globals.screenScale.x, 0, Screen.width-25, Screen.height), scrollPosition, new Rect (0,0, Screen.width-75 , maxLen));
            GUI.DrawTexture(size, creditsTex);
            GUI.EndScrollView ();
        }
    }
}
