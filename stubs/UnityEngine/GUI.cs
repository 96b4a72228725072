// Stand-in for the Unity engine (UnityEngine): the immediate-mode GUI. OnGUI draws into the frame's
// screen list (kind, rect after matrix, groups and scroll views, text or texture name); a button is
// clicked when a press and its release land in its rect.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class GUIStyleState
    {
        public Texture2D background { get; set; }
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public GUIStyleState normal { get; set; } = new GUIStyleState();
        public GUIStyleState active { get; set; } = new GUIStyleState();
        public TextAnchor alignment { get; set; }
        public GUIStyle() { }
    }

    // What one OnGUI call drew, in screen pixels from the top left.
    public class Drawn
    {
        public string kind;
        public Rect rect;
        public string text;
        public string texture;
        public override string ToString()
        {
            return kind + " " + rect + (text != null ? " \"" + text + "\"" : "") + (texture != null ? " [" + texture + "]" : "");
        }
    }

    public enum EventType { Repaint }

    // The GUI event that OnGUI is called for. The stand-in calls OnGUI once a frame, to draw it
    // (taking that frame's clicks too), so each call is the frame's repaint.
    public class Event
    {
        public static Event current { get; } = new Event();
        public EventType type { get { return EventType.Repaint; } }
    }

    public static class GUIUtility
    {
        public static void ScaleAroundPivot(Vector2 scale, Vector2 pivot)
        {
            GUI.matrix = Matrix4x4.TRS(new Vector3(pivot.x, pivot.y, 0), Quaternion.identity, new Vector3(scale.x, scale.y, 1))
                * Matrix4x4.TRS(new Vector3(-pivot.x, -pivot.y, 0), Quaternion.identity, Vector3.one) * GUI.matrix;
        }
    }

    public static class GUI
    {
        static List<Drawn> building = new List<Drawn>();
        static readonly Stack<Vector2> offsets = new Stack<Vector2>();
        static Vector2 press;
        static bool pressed;

        // The GUI drawn in the last whole frame.
        public static List<Drawn> screen { get; private set; } = new List<Drawn>();
        public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
        public static Color color { get; set; } = Color.white;
        public static int depth { get; set; }
        public static GUISkin skin { get; set; } = new GUISkin();

        internal static void Reset()
        {
            building = new List<Drawn>(); screen = new List<Drawn>(); offsets.Clear(); pressed = false;
            matrix = Matrix4x4.identity; color = Color.white;
        }
        internal static void EndFrame() { screen = building; }
        internal static void BeginFrame()
        {
            building = new List<Drawn>();
            if (Input.pointerDownThisFrame) { press = Pointer; pressed = true; }
        }
        // Each OnGUI starts with the identity matrix and no group, as each of Unity's does.
        internal static void BeginCall()
        {
            matrix = Matrix4x4.identity; color = Color.white; offsets.Clear();
        }
        static Vector2 Pointer { get { Vector3 m = Input.mousePosition; return new Vector2(m.x, Screen.height - m.y); } }

        static Rect ToScreen(Rect r)
        {
            Vector2 o = Vector2.zero;
            foreach (Vector2 v in offsets) o += v;
            Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + o.x, r.y + o.y, 0));
            Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + o.x + r.width, r.y + o.y + r.height, 0));
            return new Rect(Math.Min(a.x, b.x), Math.Min(a.y, b.y), Math.Abs(b.x - a.x), Math.Abs(b.y - a.y));
        }
        static Rect Add(string kind, Rect r, string text, Texture tex)
        {
            Rect s = ToScreen(r);
            building.Add(new Drawn { kind = kind, rect = s, text = text, texture = tex != null ? tex.name : null });
            return s;
        }
        static string Name(GUIStyle style) { return style != null && style.normal.background != null ? style.normal.background.name : null; }
        static Texture Tex(GUIStyle style) { return style != null ? style.normal.background : null; }

        static bool Clicked(Rect s)
        {
            return Input.pointerUpThisFrame && pressed && s.Contains(press) && s.Contains(Pointer);
        }

        public static bool Button(Rect position, string text) { return Clicked(Add("button", position, text, null)); }
        public static bool Button(Rect position, string text, GUIStyle style) { return Clicked(Add("button", position, text, Tex(style))); }
        public static bool Button(Rect position, Texture image, GUIStyle style) { return Clicked(Add("button", position, null, image ?? Tex(style))); }
        // True while a press that began in it is held in it.
        public static bool RepeatButton(Rect position, string text, GUIStyle style)
        {
            Rect s = Add("repeatbutton", position, text, Tex(style));
            return Input.GetMouseButton(0) && pressed && s.Contains(press) && s.Contains(Pointer);
        }
        public static bool Toggle(Rect position, bool value, string text)
        {
            Rect s = Add(value ? "toggle on" : "toggle off", position, text, null);
            return Clicked(s) ? !value : value;
        }
        public static void Label(Rect position, string text) { Add("label", position, text, null); }
        public static void Label(Rect position, string text, GUIStyle style) { Add("label", position, text, Tex(style)); }
        public static void Label(Rect position, Texture image) { Add("label", position, null, image); }
        public static void Box(Rect position, Texture image, GUIStyle style) { Add("box", position, null, image ?? Tex(style)); }
        public static void DrawTexture(Rect position, Texture image) { Add("texture", position, null, image); }
        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Add("texture", position, null, image); }

        // One with no texture, or fully transparent, shows nothing.
        internal static void DrawGUITexture(GUITexture t)
        {
            Rect r = t.pixelInset;
            if (r.width == 0 || r.height == 0 || t.texture == null || t.color.a <= 0) return;
            Vector3 p = t.transform.position;
            // pixelInset is in pixels from the object's viewport position, y up from the bottom.
            float x = p.x * Screen.width + r.x, y = p.y * Screen.height + r.y;
            building.Add(new Drawn { kind = "guitexture", rect = new Rect(x, Screen.height - y - r.height, r.width, r.height), texture = t.texture.name });
        }

        public static void BeginGroup(Rect position) { offsets.Push(new Vector2(position.x, position.y)); }
        public static void EndGroup() { if (offsets.Count > 0) offsets.Pop(); }
        public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
        {
            offsets.Push(new Vector2(position.x - scrollPosition.x + viewRect.x, position.y - scrollPosition.y + viewRect.y));
            return scrollPosition;
        }
        public static void EndScrollView() { EndGroup(); }
    }
}
