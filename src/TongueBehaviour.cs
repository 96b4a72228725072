/*
 * Drives the shared Tongue from this object. Start attaches the Tongue instance to this transform,
 * parks its tip a little ahead of the root, registers the tongue and the hidden "TongueTarget"
 * object in StringInstanceMap, and starts the tongue's action coroutine. While the tongue is
 * dragged, Update either follows the mouse through a raycast or, when auto-dragged, walks the
 * target toward autoDragTarget until it is close enough and then drops it. Mouse presses on this
 * object start and end the drag unless the game is paused. The static hit, ray and tongueTip are
 * shared by every instance.
 */
using UnityEngine;

[System.Serializable]
public class TongueBehaviour : MonoBehaviour
{
    [System.NonSerialized]
    public static RaycastHit hit;

    [System.NonSerialized]
    public static Ray ray;

    [System.NonSerialized]
    public static GameObject tongueTip;

    public Tongue ti;

    [System.NonSerialized]
    public static double standByPosition;

    public Frogo waltInstance;

    public virtual void Start()
    {
        tongueTip = GameObject.Find("TongueTip");
        // Rest offset along z from the root to the tip; with a root z of 1 the tip rests at z 1.5.
        standByPosition = 0.5f;
        ti = Tongue.getInstance(gameObject);
        ti.setTransform(transform);
        ti.tip.z = (float)(ti.root.z + standByPosition);
        ti.rotateAndTransform();
        waltInstance = Frogo.getMe();
        StringInstanceMap.addObject(transform.gameObject, ti);
        GameObject targetObject = GameObject.Find("TongueTarget");
        // Both "TongueTarget" and "TongueTip" must exist in the scene, since a failed Find leaves
        // null here and the next member access throws.
        TongueTarget.getInstance().theTransform = targetObject.transform;
        targetObject.renderer.enabled = false;
        StringInstanceMap.addObject(targetObject, TongueTarget.getInstance());
        TongueTarget.getInstance().coordinates = new Vector2(0, 0);
        ti.coordinates = ti.getAbstractCoords(transform.position);
        StartCoroutine(ti.processActions());
    }

    public virtual void Update()
    {
        ti.deltatime = Globals.getSmoothDeltaTime();
        if (ti.dragged)
        {
            if (ti.autoDragged)
            {
                // Moves the target autoDragSpeed units per second toward autoDragTarget; with
                // speed 10 and a 0.02 s frame it moves 0.2 units. doAutoDrag then checks the
                // remaining distance.
                ti.target = ti.target + ti.autoDragSpeed * (ti.autoDragTarget - ti.target).normalized * Globals.getSmoothDeltaTime();
                doAutoDrag();
            }
            else
            {
                doDrag();
            }
        }
    }

    public virtual void doDrag()
    {
        ray = Camera.mainCamera.ScreenPointToRay(Input.mousePosition);
        // Off the plane the ray finds no point, so the tongue stays where it was.
        if (!Globals.getBoeing().collider.Raycast(ray, out hit, 200))
        {
            return;
        }
        // The hit point is taken into the local space of Globals.getWalt(), and z is then shifted
        // by twice the root's z.
        ti.tip = Globals.getWalt().transform.InverseTransformPoint(hit.point);
        ti.tip.z = ti.tip.z + 2 * ti.root.z;
        ti.rotateAndTransform();
        ti.target = ti.calcEndpoint();
        // Maps the local target onto the abstract 2D grid by subtracting its x and z from Frogo's
        // coordinates.
        TongueTarget.getInstance().coordinates = new Vector2(-ti.target.x + Frogo.getMe().coordinates.x, -ti.target.z + Frogo.getMe().coordinates.y);
    }

    public virtual void doAutoDrag()
    {
        // Stops once the remaining distance is no more than one frame's step, so the target does
        // not overshoot and swing back and forth around autoDragTarget.
        if ((ti.target - ti.autoDragTarget).magnitude > ti.autoDragSpeed * Globals.getSmoothDeltaTime())
        {
            // The tip is worked out backwards from the target, the reverse of doDrag, which
            // derives the target from the tip.
            ti.tip = ti.calcStartpoint(ti.target);
            ti.rotateAndTransform();
            TongueTarget.getInstance().coordinates = new Vector2(-ti.target.x + Frogo.getMe().coordinates.x, -ti.target.z + Frogo.getMe().coordinates.y);
        }
        else
        {
            ti.autoDragged = false;
            ti.drop();
        }
    }

    public virtual void OnMouseDown()
    {
        if (!Globals.paused)
        {
            Tongue.getInstance().drag();
        }
    }

    public virtual void OnMouseUp()
    {
        if (!Globals.paused)
        {
            Tongue.getInstance().drop();
        }
    }

    public virtual void Main()
    {
    }
}
