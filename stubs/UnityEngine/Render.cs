// Stand-in for the Unity engine (UnityEngine): cameras, box colliders, renderers, materials,
// textures, meshes, lights, particles and GUI textures. They hold their values; the image itself
// is the renderer's part and is not drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public int depth;
        public int pixelWidth { get { return Screen.width; } }
        public int pixelHeight { get { return Screen.height; } }

        // The first enabled camera tagged "MainCamera".
        public static Camera main
        {
            get
            {
                foreach (GameObject g in Player.objects.ToArray())
                    if (!g.destroyed && g.activeInHierarchy && g.tag == "MainCamera")
                    {
                        Camera c = g.GetComponent<Camera>();
                        if (c != null && c.enabled) return c;
                    }
                return null;
            }
        }
        public static Camera mainCamera { get { return main; } }

        // A perspective ray through a pixel (from the bottom left), looking down the camera's z.
        public Ray ScreenPointToRay(Vector3 p)
        {
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)pixelWidth / pixelHeight;
            float x = (2f * p.x / pixelWidth - 1f) * tan * aspect, y = (2f * p.y / pixelHeight - 1f) * tan;
            Quaternion r = transform.rotation;
            return new Ray(transform.position, r * new Vector3(x, y, 1f));
        }
        // The pixel (from the bottom left) where a world point shows, its z the depth in front.
        public Vector3 WorldToScreenPoint(Vector3 world)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (world - transform.position);
            float tan = (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f), aspect = (float)pixelWidth / pixelHeight;
            if (Math.Abs(v.z) < 1e-6f) return new Vector3(0, 0, v.z);
            return new Vector3((v.x / v.z / (tan * aspect) + 1f) * pixelWidth / 2f, (v.y / v.z / tan + 1f) * pixelHeight / 2f, v.z);
        }
    }

    // Every collider is a box in its object's local space.
    public class Collider : Component
    {
        public bool enabled = true;
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
        {
            hitInfo = new RaycastHit();
            Matrix4x4 toLocal = transform.worldToLocalMatrix;
            Vector3 o = toLocal.MultiplyPoint(ray.origin), d = toLocal.MultiplyVector(ray.direction);
            Vector3 min = center - size / 2f, max = center + size / 2f;
            float tmin = float.MinValue, tmax = float.MaxValue;
            float[] os = { o.x, o.y, o.z }, ds = { d.x, d.y, d.z }, mins = { min.x, min.y, min.z }, maxs = { max.x, max.y, max.z };
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(ds[i]) < 1e-9f) { if (os[i] < mins[i] || os[i] > maxs[i]) return false; continue; }
                float t1 = (mins[i] - os[i]) / ds[i], t2 = (maxs[i] - os[i]) / ds[i];
                tmin = Math.Max(tmin, Math.Min(t1, t2));
                tmax = Math.Min(tmax, Math.Max(t1, t2));
            }
            if (tmax < Math.Max(tmin, 0f)) return false;
            float t = Math.Max(tmin, 0f);
            Vector3 point = transform.localToWorldMatrix.MultiplyPoint(o + d * t);
            float dist = (point - ray.origin).magnitude;
            if (dist > distance) return false;
            hitInfo.point = point; hitInfo.distance = dist; hitInfo.collider = this;
            return true;
        }
    }
    public class BoxCollider : Collider { }

    public class Shader : Object
    {
        /// <summary>
        /// Always returns a new shader carrying the given name, whereas Unity gives null for a name
        /// it cannot find.
        /// </summary>
        public static Shader Find(string name) { Shader s = new Shader(); s.name = name; return s; }
    }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        readonly Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
        readonly Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
        readonly Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();
        public Shader shader;
        public Material(Shader shader) { this.shader = shader; name = shader != null ? shader.name : ""; }
        public Material(Material source)
        {
            shader = source.shader; name = source.name;
            foreach (var e in source.colors) colors[e.Key] = e.Value;
            foreach (var e in source.textures) textures[e.Key] = e.Value;
            foreach (var e in source.offsets) offsets[e.Key] = e.Value;
            foreach (var e in source.scales) scales[e.Key] = e.Value;
        }
        public Color color { get { return GetColor("_Color"); } set { SetColor("_Color", value); } }
        public Texture mainTexture { get { return GetTexture("_MainTex"); } set { SetTexture("_MainTex", value); } }
        public Color GetColor(string prop) { Color c; return colors.TryGetValue(prop, out c) ? c : Color.white; }
        public void SetColor(string prop, Color c) { colors[prop] = c; }
        public Texture GetTexture(string prop) { Texture t; return textures.TryGetValue(prop, out t) ? t : null; }
        public void SetTexture(string prop, Texture t) { textures[prop] = t; }
        public Vector2 GetTextureOffset(string prop) { Vector2 v; return offsets.TryGetValue(prop, out v) ? v : Vector2.zero; }
        public void SetTextureOffset(string prop, Vector2 v) { offsets[prop] = v; }
        public Vector2 GetTextureScale(string prop) { Vector2 v; return scales.TryGetValue(prop, out v) ? v : Vector2.one; }
        public void SetTextureScale(string prop, Vector2 v) { scales[prop] = v; }
    }

    public class Renderer : Component, ICopied
    {
        public bool enabled = true;
        Material[] mats;
        public Material material
        {
            get { if (mats == null || mats.Length == 0) mats = new Material[] { new Material((Shader)null) }; return mats[0]; }
            set { if (mats == null || mats.Length == 0) mats = new Material[1]; mats[0] = value; }
        }
        public Material[] materials
        {
            // Returns the renderer's own array, so writing an element changes the renderer; Unity
            // returns a copy that has to be assigned back.
            get { if (mats == null || mats.Length == 0) { Material m = material; } return mats; }
            set { mats = value; }
        }
        void ICopied.Copied(Component original, Dictionary<object, object> map)
        {
            Renderer r = (Renderer)original;
            enabled = r.enabled;
            if (r.mats != null) mats = Array.ConvertAll(r.mats, m => m == null ? null : new Material(m));
        }
    }
    public class MeshRenderer : Renderer { }
    public class ParticleRenderer : Renderer { }

    public class Texture : Object
    {
        public virtual int width { get; set; }
        public virtual int height { get; set; }
    }

    public class Texture2D : Texture
    {
        Color[] pixels;
        public Texture2D(int width, int height) { this.width = width; this.height = height; pixels = new Color[width * height]; }
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            Color[] r = new Color[blockWidth * blockHeight];
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) r[j * blockWidth + i] = pixels[(y + j) * width + x + i];
            return r;
        }
        public void SetPixels(int x, int y, int blockWidth, int blockHeight, Color[] colors)
        {
            for (int j = 0; j < blockHeight; j++)
                for (int i = 0; i < blockWidth; i++) pixels[(y + j) * width + x + i] = colors[j * blockWidth + i];
        }
        /// <summary>
        /// Does nothing in this stub, since the pixels are only held in the array; in Unity this
        /// uploads the changed pixels to the GPU.
        /// </summary>
        public void Apply() { }
    }

    public class Mesh : Object
    {
        public Vector3[] vertices { get; set; } = new Vector3[0];
        public Vector2[] uv { get; set; } = new Vector2[0];
        public int[] triangles { get; set; } = new int[0];
        /// <summary>
        /// The flag is ignored here, and all three arrays are simply replaced by empty ones.
        /// </summary>
        public void Clear(bool keepVertexLayout) { vertices = new Vector3[0]; uv = new Vector2[0]; triangles = new int[0]; }
        public void Clear() { Clear(true); }
        /// <summary>
        /// Does nothing here, while Unity recomputes the mesh's bounds from its vertices.
        /// </summary>
        public void RecalculateBounds() { }
        public void Optimize() { }
    }

    // Drawing a mesh is the renderer's part.
    public static class Graphics
    {
        public static void DrawMesh(Mesh mesh, Matrix4x4 matrix, Material material, int layer) { }
    }

    public class Font : Object { }

    public class GUISkin : Object
    {
        public Font font { get; set; }
    }

    public class Light : Behaviour
    {
        public float intensity = 1f;
        public float range = 10f;
        public Color color = Color.white;
    }

    public struct Particle
    {
        public Vector3 position { get; set; }
        public float size { get; set; }
        public float energy { get; set; }
        public Color color { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit = true;
        public float maxEnergy = 1f;
        public Vector3 localVelocity;
        Particle[] list = new Particle[0];
        public Particle[] particles { get { return (Particle[])list.Clone(); } set { list = value ?? new Particle[0]; } }
        public int particleCount { get { return list.Length; } }
    }

    public class GUIElement : Behaviour { }

    // Drawn at its pixelInset, in the host's screen list.
    public class GUITexture : GUIElement
    {
        public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
        public Texture texture;
        public Rect pixelInset;
        // Whether a screen point (pixels from the bottom left) lies where it is drawn.
        public bool HitTest(Vector3 screenPosition)
        {
            Vector3 p = transform.position;
            return new Rect(p.x * Screen.width + pixelInset.x, p.y * Screen.height + pixelInset.y, pixelInset.width, pixelInset.height).Contains(screenPosition);
        }
    }
}
