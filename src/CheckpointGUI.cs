using System;
/// <summary>
/// Checkpoint banner; state is static so show() can be called without a reference.
/// </summary>
[Serializable]
public class CheckpointGUI : UnityEngine.MonoBehaviour
{
    public UnityEngine.Vector2 size;
    public UnityEngine.Rect pos;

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
        // Base size 250x47, scaled by Globals.screenScale to fit the screen.
        size = new UnityEngine.Vector2((float) 250, (float) 47);
        gt = ((UnityEngine.Component) this.gameObject.GetComponent(typeof(UnityEngine.GUITexture))).guiTexture;

        float temp_0_0 = 0;
        UnityEngine.Color gt_color = gt.color;
        float a;
        // Starts hidden until show() sets alpha to 1.
        gt_color.a = a = temp_0_0;
        UnityEngine.Color color2;
        gt.color = color2 = gt_color;
        size.x = size.x * Globals.screenScale.x;
        size.y = size.y * Globals.screenScale.y;

        float temp_3_0 = size.x;
        UnityEngine.Rect gt_pixelInset = gt.pixelInset;
        float width;
        gt_pixelInset.width = width = temp_3_0;
        UnityEngine.Rect pixelInset2;
        gt.pixelInset = pixelInset2 = gt_pixelInset;

        float temp_4_0 = size.y;
        UnityEngine.Rect gt_pixelInset2 = gt.pixelInset;
        float height;
        gt_pixelInset2.height = height = temp_4_0;
        UnityEngine.Rect pixelInset3;
        gt.pixelInset = pixelInset3 = gt_pixelInset2;
		go = this.gameObject;
    }

    /// <summary>
    /// Requires Start to have run, since gt and go are assigned there.
    /// </summary>
    public static void show()
    {
        startTime = UnityEngine.Time.time;
        showCheckpoint = true;
        float temp_0_0 = 1.0f;
        UnityEngine.Color gt_color = gt.color;
        float a;
        gt_color.a = a = temp_0_0;
        UnityEngine.Color color2;
        gt.color = color2 = gt_color;
		Globals.playClipByName(go, "checkpoint");
    }

    public virtual void OnGUI()
    {
        if (showCheckpoint)
        {
            // Centred horizontally, 10 pixels above the bottom of the screen.
            pos = new UnityEngine.Rect((UnityEngine.Screen.width - size.x) / 2, UnityEngine.Screen.height - size.y - 10, size.x, size.y);

            float temp_1_0 = pos.x;
            UnityEngine.Rect gt_pixelInset = gt.pixelInset;
            float x;
            gt_pixelInset.x = x = temp_1_0;
            UnityEngine.Rect pixelInset2;
            gt.pixelInset = pixelInset2 = gt_pixelInset;

            float temp_2_0 = pos.y;
            UnityEngine.Rect gt_pixelInset2 = gt.pixelInset;
            float y;
            gt_pixelInset2.y = y = temp_2_0;
            UnityEngine.Rect pixelInset3;
            gt.pixelInset = pixelInset3 = gt_pixelInset2;
			float num = UnityEngine.Time.time - startTime;

            // OnGUI runs for each GUI event, so the fade steps only on the frame's repaint event.
            if (num < 3.0f && UnityEngine.Event.current.type == UnityEngine.EventType.Repaint)
            {
                // Alpha drops by a third per second of frame time and is clamped at 0, so a full
                // fade takes about 3 seconds, matching the 3-second window.
                float temp_3_0 = UnityEngine.Mathf.Max(gt.color.a - UnityEngine.Time.smoothDeltaTime / 3, (float) 0);
                UnityEngine.Color gt_color = gt.color;
                float a;
                gt_color.a = a = temp_3_0;
                UnityEngine.Color color2;
                gt.color = color2 = gt_color;
            }
            else if (num >= 3.0f)
            {
                showCheckpoint = false;
            }
        }
    }
}
