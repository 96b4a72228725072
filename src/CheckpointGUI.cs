/*
 * Shows a checkpoint banner. Start scales a 250x47 size by Globals.screenScale and hides the
 * texture. The static show() makes it opaque, records the start time and plays a sound. OnGUI
 * centers it near the bottom and fades it for 3 seconds. The state is static so show() can be
 * called without a reference, but it needs Start to have set gt and go first.
 */
using System;
[Serializable]
public class CheckpointGUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector2 size;
    public UnityEngine.Rect pos;

    /// <summary>
    /// Set by show() and cleared by OnGUI once 3 seconds have passed.
    /// </summary>
    [NonSerialized]
    public static bool showCheckpoint;

    [NonSerialized]
    public static float startTime;

    [NonSerialized]
    public static UnityEngine.GUITexture gt;

    [NonSerialized]
    public static UnityEngine.GameObject go;

    public virtual void Start()
    {
        size = new UnityEngine.Vector2(250, 47);
        gt = this.gameObject.GetComponent(typeof(UnityEngine.GUITexture)).guiTexture;

        UnityEngine.Color gt_color = gt.color;
        gt_color.a = 0;
        gt.color = gt_color;
        size.x = size.x * Globals.screenScale.x;
        size.y = size.y * Globals.screenScale.y;

        UnityEngine.Rect gt_pixelInset = gt.pixelInset;
        gt_pixelInset.width = size.x;
        gt.pixelInset = gt_pixelInset;

        UnityEngine.Rect gt_pixelInset2 = gt.pixelInset;
        gt_pixelInset2.height = size.y;
        gt.pixelInset = gt_pixelInset2;
		go = this.gameObject;
    }

    public static void show()
    {
        startTime = UnityEngine.Time.time;
        showCheckpoint = true;
        UnityEngine.Color gt_color = gt.color;
        gt_color.a = 1.0f;
        gt.color = gt_color;
		Globals.playClipByName(go, "checkpoint");
    }

    public virtual void OnGUI()
    {
        if (showCheckpoint)
        {
            // Example: on a 1280x720 screen with size 250x47, x is (1280−250)/2 = 515 and y is
            // 720−47−10 = 663.
            pos = new UnityEngine.Rect((UnityEngine.Screen.width - size.x) / 2, UnityEngine.Screen.height - size.y - 10, size.x, size.y);

            UnityEngine.Rect gt_pixelInset = gt.pixelInset;
            gt_pixelInset.x = pos.x;
            gt.pixelInset = gt_pixelInset;

            UnityEngine.Rect gt_pixelInset2 = gt.pixelInset;
            gt_pixelInset2.y = pos.y;
            gt.pixelInset = gt_pixelInset2;
			float elapsed = UnityEngine.Time.time - startTime;

            // OnGUI runs for each GUI event, so the fade steps only on the frame's repaint event.
            if (elapsed < 3.0f && UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
            {
                UnityEngine.Color gt_color = gt.color;
                // Each repaint takes smoothDeltaTime/3 off alpha, so full opacity fades to 0 in
                // about 3 seconds; the value is clamped at 0.
                gt_color.a = UnityEngine.Mathf.Max(gt.color.a - UnityEngine.Time.smoothDeltaTime / 3, 0);
                gt.color = gt_color;
            }
            else if (elapsed >= 3.0f)
            {
                // Ends the banner; alpha stays where the fade left it.
                showCheckpoint = false;
            }
        }
    }
}
