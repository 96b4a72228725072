/*
 * Builds one growing mesh of quads, one for each line segment, drawn with an alpha-blended black
 * material in the transform's space. AddLine turns a segment into 4 vertices and 6 triangle
 * indices. With tmp it replaces the last quad instead of adding one, so a segment can be redrawn
 * as it moves. UVs are rebuilt after each add, and Draw submits the mesh for one frame.
 */
using System;
using Boo.Lang.Runtime;
[Serializable]
public class ComboLine
{
    public UnityEngine.Mesh ml;
    public UnityEngine.Material lmat;
    public float lineSize;
    public UnityEngine.Transform transform;
    public float alphaDelta, alphaStart = 0.6f, alphaEnd;
    public TimerThing timer;
    public UnityEngine.Vector3 prevPoint = UnityEngine.Vector3.zero, endPoint = UnityEngine.Vector3.zero, startPoint = UnityEngine.Vector3.zero;
    public ComboLines behaviour;

    [NonSerialized]
    public static ComboLine instance;

    public ComboLine(UnityEngine.Transform trans)
    {
        lineSize = 7f;
        transform = trans;
        ml = new UnityEngine.Mesh();
        lmat = new UnityEngine.Material(UnityEngine.Shader.Find("Particles/Alpha Blended"));
        lmat.color = new UnityEngine.Color(0, 0, 0, 0.75f);
    }

    /// <summary>
    /// The first call creates the instance with this transform; later calls ignore the argument.
    /// </summary>
    public static ComboLine getInstance(UnityEngine.Transform trans)
    {
        if (RuntimeServices.EqualityOperator(instance, null))
        {
            instance = new ComboLine(trans);
        }

        return instance;
    }

    /// <summary>
    /// May return null; the error is logged only in debug mode.
    /// </summary>
    public static ComboLine getInstance()
    {
        if (RuntimeServices.EqualityOperator(instance, null) && Globals.debug())
        {
            UnityEngine.Debug.LogError("ComboLine instance not initialized!");
        }

        return instance;
    }

    public virtual void Draw()
    {
        UnityEngine.Graphics.DrawMesh(ml, transform.localToWorldMatrix, lmat, 0);
    }

    public virtual UnityEngine.Vector3[] MakeQuad(UnityEngine.Vector3 s, UnityEngine.Vector3 e, float w)
    {
        // Half the width goes on each side, so lineSize 7 gives 3.5.
        w = w / 2;
        UnityEngine.Vector3[] q = new UnityEngine.Vector3[4];
        // n lies in the plane through the origin, s and e, and is perpendicular to the segment. If
        // s and e are collinear with the origin, the cross product is zero and the quad collapses.
        UnityEngine.Vector3 d = UnityEngine.Vector3.Cross(s, e);
        UnityEngine.Vector3 n = UnityEngine.Vector3.Cross(d, e - s);
        n.Normalize();
        // Points go into the transform's local space because Draw applies localToWorldMatrix.
        q[0] = transform.InverseTransformPoint(s + n * w);
        q[1] = transform.InverseTransformPoint(s + n * -w);
        q[2] = transform.InverseTransformPoint(e + n * w);
        q[3] = transform.InverseTransformPoint(e + n * -w);
        return q;
    }

    public virtual void AddLine(UnityEngine.Vector3 v1, UnityEngine.Vector3 v2, bool tmp)
    {
        AddLine(MakeQuad(v1, v2, lineSize), tmp);
    }

    public virtual void AddLine(UnityEngine.Vector3[] quad, bool tmp)
    {
        int vl = ml.vertices.Length;
        UnityEngine.Vector3[] vs = ml.vertices;

        // Appends 4 slots unless tmp is set on a non-empty mesh. Example: with 8 vertices and tmp,
        // vl becomes 4 and slots 4 to 7 are overwritten.
        if (!tmp || vl == 0)
        {
            vs = resizeVertices(vs, 4);
        }
        else
        {
            vl -= 4;
        }

        vs[(vl)] = quad[0];

        vs[(vl + 1)] = quad[1];

        vs[(vl + 2)] = quad[2];

        vs[(vl + 3)] = quad[3];
        int tl = ml.triangles.Length;
        int[] ts = ml.triangles;

        if (!tmp || tl == 0)
        {
            ts = resizeTraingles(ts, 6);
        }
        else
        {
            tl -= 6;
        }

        // Two triangles, (vl, vl+1, vl+2) and (vl+1, vl+3, vl+2), cover the quad.
        ts[tl] = vl;
        ts[(tl + 1)] = vl + 1;
        ts[(tl + 2)] = vl + 2;
        ts[(tl + 3)] = vl + 1;
        ts[(tl + 4)] = vl + 3;
        ts[(tl + 5)] = vl + 2;
        // Vertices are set before triangles so that new indices never point past the vertex array.
        ml.vertices = vs;
        ml.triangles = ts;
        ml.RecalculateBounds();
        setUVs();
        ml.Optimize();
    }

    public virtual void setUVs()
    {
        setUVs(null);
    }

    public virtual void setUVs(SpriteAnimator anim)
    {
        UnityEngine.Vector2 o = UnityEngine.Vector2.one;
        UnityEngine.Vector2 s = UnityEngine.Vector2.one;

        if (!RuntimeServices.EqualityOperator(anim, null))
        {
            o = anim.offset;
            // Shrinks the UVs to one cell of the animation grid, offset by the current frame.
            s.x = 1f / anim.props["colCount"];
            s.y = 1f / anim.props["rowCount"];
        }

        UnityEngine.Vector2[] us = new UnityEngine.Vector2[ml.vertices.Length];

        for (int i = 0; i < us.Length; i = i + 4)
        {
            us[i] = UnityEngine.Vector2.Scale(UnityEngine.Vector2.up, s) + o;
            us[i + 1] = UnityEngine.Vector2.Scale(UnityEngine.Vector2.zero, s) + o;
            us[i + 2] = UnityEngine.Vector2.Scale(UnityEngine.Vector2.one, s) + o;
            us[i + 3] = UnityEngine.Vector2.Scale(UnityEngine.Vector2.right, s) + o;
        }

        ml.uv = us;
    }

    /// <summary>
    /// Copies into an array larger by ns; the new slots are zero until filled.
    /// </summary>
    public virtual UnityEngine.Vector3[] resizeVertices(UnityEngine.Vector3[] ovs, int ns)
    {
        UnityEngine.Vector3[] nvs = new UnityEngine.Vector3[ovs.Length + ns];

        for (int i = 0; i < ovs.Length; i = i + 1)
        {
            nvs[i] = ovs[i];
        }

        return nvs;
    }

    public virtual int[] resizeTraingles(int[] ovs, int ns)
    {
        int[] nts = new int[ovs.Length + ns];

        for (int i = 0; i < ovs.Length; i = i + 1)
        {
            nts[i] = ovs[i];
        }

        return nts;
    }
}
