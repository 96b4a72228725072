/*
 * Drives the frog's slingshot tongue as one shared instance: dragging pulls the tip away from
 * root, and dropping launches it to a point on the opposite side, stretchiness times as far. drag
 * and drop hand action nodes to the front of the action list. After a drop, the flight runs as a
 * chain of coroutine phases (dropTillMid, midTillTarget, targetTillMid, midTillNegTarget,
 * returnToMouth), each adding the next with addChild. Every phase moves tip through stretch, which
 * steps it along the root-to-target direction and redraws stem and tip via rotateAndTransform.
 * collides tests drones only while isCollidable is set, and the hitSomething, badHitSomething and
 * bombAttached flags decide which events fire before init resets the state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Tongue : Collidable {
	
	public Vector3 tip;
	public Vector3 root=new Vector3(0, 0.2f, -4);
	[NonSerialized]
	public static Tongue instance;
	public bool dragged;
	public bool autoDragged;
	public bool dropped;
	public Vector3 target;
	public Vector3 bombTarget;
	public Vector3 autoDragTarget;
	public Transform transform;
	/// <summary>
	/// Ratio between the pull length and the launch length; calcEndpoint multiplies by it, and the
	/// return phases divide by 4 times it.
	/// </summary>
	public double stretchiness = 1.5f;
	public bool returnToRoot;
	public double draggingDistance;
	public double acceleration;
	public double euclid;
	/// <summary>
	/// Captured once per init, so every stretch until the next init uses the same frame time.
	/// </summary>
	public float deltatime =1;
	public float tongueSpeed;
	public float alpha;
	public float size;
	public double frogZ;
	public double tongueZ;
	public bool isCollidable;
	public Vector3 diff;
	public float autoDragSpeed = 50;
	public bool bombAttached;
	public bool active;
	public Frogo waltInstance;
	public int dragCount;
	public List<Drone> droneEatQueue = new List<Drone>();
	public bool hitSomething;
	public bool badHitSomething;
	
	/// <summary>
	/// Held by reference in the drag closures so the target's fade-in opacity persists across
	/// frames; each drag makes a new one starting at 0.
	/// </summary>
	private class DragFade {
		public float opacity;
	}
	
	public static Tongue getInstance() {
	    // When an instance exists this just returns it through the overload; otherwise the scene
	    // object named "Tongue" is looked up and bound to a new instance.
	    return (instance != null ? getInstance((GameObject)null) : getInstance(GameObject.Find("Tongue")));
	}
	
	public static Tongue getInstance(GameObject g) {
	    if (instance != null) {
            return instance;
        }
	    instance = new Tongue();
	    if (g != null) {
            instance.gameObject = g;
        }
        instance.init();
	    // The idle node never ends, and its handler puts any node sent to it at index 0 of
	    // actions, ahead of the idle loop; drag and drop rely on this by sending to actions[0].
	    instance.actions.Add(new ActionNode("idle", idleForever, delegate (ActionNode action) { instance.actions.Insert(0, action); }));
	    return instance;
	}
	
	private static IEnumerator idleForever(ActionNode action) {
	    while (true)
	        yield return null;
	}
	
	private IEnumerator waitOneFrame(ActionNode action) {
		yield return null;
	}
	
	/// <summary>
	/// Resets the tongue to rest: target and tip back at root (tip offset by size in z), default
	/// speed and tip texture, flags cleared.
	/// </summary>
	public virtual void init() {
        if (!TongueBehaviour.tongueTip) {
            TongueBehaviour.tongueTip = GameObject.Find("TongueTip");
        }
		deltatime= Globals.getSmoothDeltaTime();
			tongueSpeed = 750;
			size = 0.15789473f;
			TongueBehaviour.tongueTip.renderer.transform.localScale = new Vector3(0.13333334f,1,size);
			target = root;
			tip = root + new Vector3(0, 0, size);
			returnToRoot = false;
			dropped = false;
			Texture tex = Resources.Load("Textures/zungenspitze_pivot") as Texture;
			TongueBehaviour.tongueTip.renderer.material.SetTexture("_MainTex",tex);
			isInitiator = true;
			collisionRadius = 3;
			GameObject.Find("blatt_wellen").renderer.enabled = false;
			waltInstance = Frogo.getMe();
        	dragCount = 0;
			active = true;
		    setVisibility(true);
			GameObject.Find("blatt_wellen").renderer.enabled = false;
			hitSomething = false;
			badHitSomething = false;
			Observer.getInstance().registerListener("bombPicked", this,
			                                        delegate {
			                                            bombAttached = true;
			                                        });
			
			if (TongueTarget.getInstance().theTransform != null) {
				TongueTarget.getInstance().theTransform.gameObject.renderer.enabled = false;
			}
	}
	
	public virtual void drag() {
		DragFade fade = new DragFade();
		if(active == false)
			return;
		Observer.getInstance().fireEvent("tongueDrag");
		fade.opacity = 0;
		// The node runs startDragging with this drag's fade object.
		actions[0].send(new ActionNode("dragTheTongue", action => startDragging(action, fade)));
    	waltInstance.stopAnimation();
	}
	
	private IEnumerator startDragging(ActionNode action, DragFade fade) {
		if (Globals.sfxEnabled)
			StringInstanceMap.getGameObjectByInstance(this).audio.Play();
	    TongueTarget.getInstance().theTransform.gameObject.renderer.enabled = true;
		dragged = true;
		isCollidable = false;
		// The follow node is only inserted when the frog is not already in one of these states.
		if (waltInstance.getState() != "tongueNotIdle" && waltInstance.getState() != "camZoom" && waltInstance.getState() != "speaking")
			waltInstance.actions.Insert(0,new ActionNode("tongueNotIdle", step => followWhileDragged(step, fade), tongueNotIdleHandler));
		yield return null;
	}
	
	/// <summary>
	/// Runs until the node is removed from the frog's list; opacity rises by smooth delta time / 5
	/// per frame, so about 5 seconds to full.
	/// </summary>
	private IEnumerator followWhileDragged(ActionNode action, DragFade fade) {
		while (true) {
			waltInstance.followTongue(alpha);
			setVisibility(true);
			if (fade.opacity < 1)
			{fade.opacity = fade.opacity + Globals.getSmoothDeltaTime()/5; 
			        TongueTarget.getInstance().theTransform.gameObject.renderer
						.material.SetColor("_Color", new Color(1,1,1,fade.opacity));
			}
			 yield return null; 
		}
	}
	
	/// <summary>
	/// A "TongueIdle" node (sent by drop) removes the follow node; ducking or jumping into the
	/// water resets the tongue and replaces the frog's front action.
	/// </summary>
	private void tongueNotIdleHandler(ActionNode action) {
		if (action.label == "TongueIdle" && waltInstance.getState() != "speaking")
			waltInstance.actions.RemoveAt(0);
		if (action.getLabel() == "duckAnimate" || action.getLabel() == "jumpIntoTheWater"){ init(); dragged = false; waltInstance.actions[0] = action; }
	}
	
	public virtual void drop() {
		if (dragged && active) {
			waltInstance.actions[0].send(new ActionNode("TongueIdle", waitOneFrame));
			dragged = false;
			// Planar (x, z) pull length from root to tip.
			draggingDistance = Mathf.Sqrt(Mathf.Pow(tip.x - root.x, 2) + Mathf.Pow(tip.z - root.z, 2));
			Observer.getInstance().fireEvent("tongueDropped");
			target = calcEndpoint();
			TongueTarget.getInstance().theTransform.gameObject.renderer.enabled = false;
			isCollidable = false;
			// hitMeHandler lets a later "tongueHit" node replace this flight.
			actions[0].send(new ActionNode("snapTheTongue",dropTillMid,hitMeHandler));
            GameObject waves = GameObject.Find("blatt_wellen");
            waves.renderer.enabled = true;
			BombPanelSet.getInstance().setCollidable(true);
		}
	}
	
	public virtual void hitMeHandler(ActionNode action) {
		if (action.getLabel() == "tongueHit") {
			actions[0] = action;
		}
	}
	
	/// <summary>
	/// Mirrors the pull through root and scales it: with root (0,0.2,-4) and tip (1,0.2,-6),
	/// tip-root is (1,0,-2), giving (-1.5,0.2,-1) at stretchiness 1.5.
	/// </summary>
	public virtual Vector3 calcEndpoint() {
		Vector3 result = tip - root;
		return -result * (float)(stretchiness) + root;
	}
	
	/// <summary>
	/// Inverse of calcEndpoint: (-1.5,0.2,-1) maps back to (1,0.2,-6).
	/// </summary>
	public virtual Vector3 calcStartpoint(Vector3 t) {
		return -(t - root) / (float)(stretchiness) + root;
	}
	
	public virtual void rotateAndTransform() {
		// Planar root-to-tip distance scaled by the frog's local x and z scale.
		euclid = Mathf.Sqrt(Mathf.Pow((tip.z - root.z) * Globals.getWalt().transform.localScale.z, 2) + Mathf.Pow((tip.x - root.x) * Globals.getWalt().transform.localScale.x, 2));
		
	    if (euclid == 0) {
	        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, 0);
	    } else {
	        frogZ = Mathf.Sqrt(Mathf.Pow(Globals.getWalt().transform.position.z, 2) + Mathf.Pow(root.z, 2));
	        tongueZ = Mathf.Sqrt(Mathf.Pow(transform.position.z,2) + Mathf.Pow(transform.position.y,2));
	        // Length is scaled by the ratio of the tongue's and the frog's distances, then divided
	        // by 5.
	        double length = euclid * tongueZ / frogZ / 5;
	        float tiplength = 1;
	        double tongueScale = length / tiplength;
	        transform.localScale = new Vector3(transform.localScale.x, transform.localScale.y, (float)tongueScale);
	        float waltx = (tip.z - root.z) * Globals.getWalt().transform.localScale.z;
	        float walty = (tip.x - root.x) * Globals.getWalt().transform.localScale.x;
	        // atan yields -90 to 90 degrees; the branches below map alpha to 0-360, e.g. x delta
	        // -1, z delta 1 gives -45, then 135.
	        alpha = Mathf.Atan(waltx / walty) * 180 / (float)Math.PI;
	        float sin = (float)(Mathf.Sin((alpha / 180) * (float)Math.PI) * length / 2);
	        float cos = (float)(Mathf.Cos((alpha / 180) * (float)Math.PI) * length / 2);
	        if (walty < 0) {
	            cos = -cos;
	            sin = -sin;
	            alpha = 180 + alpha; 
	        }
	        else if (waltx < 0) {
	            alpha = 360 + alpha;
	        }
	        // Because localScale.z was just set to length, the z below works out to root.z +
	        // sin(alpha)·length/2, placing the stem's centre halfway along the tongue.
	        sin = (float)(length / 2 - sin);
	        transform.localRotation = Quaternion.Euler(0, 90 - alpha, 0);
	        float z = root.z + transform.localScale.z * tiplength / 2 - sin;
	        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, z);
	        float x = root.x + cos;
	        transform.localPosition = new Vector3(x, transform.localPosition.y, transform.localPosition.z);
	        // Tip z scale is inversely proportional to stem length.
	        double scale =  length == 0 ? 0 : size / length;
	        TongueBehaviour.tongueTip.renderer.transform.localScale = new Vector3(TongueBehaviour.tongueTip.renderer.transform.localScale.x, TongueBehaviour.tongueTip.renderer.transform.localScale.y, (float)scale);
	    }
	}
	
	public virtual IEnumerator dropTillMid(ActionNode action) {
		waltInstance.actions[0].send(new ActionNode("TongueIdle", waitOneFrame));
		// Next phase: carry the tip out to the target.
		action.addChild(new ActionNode("midTillTarget",midTillTarget,hitMeHandler));
		while (!reachedRoot()) {
			stretch();
			yield return null;
		}
		// Collisions start once tip has crossed root toward the target.
		isCollidable = true;
		yield return null;
	}

	public virtual IEnumerator midTillTarget(ActionNode action) {
		action.addChild(new ActionNode("targetTillMid", targetTillMid, hitMeHandler));
		isCollidable = true;
		while (!reachedTarget()) {
			stretch();
			yield return null;
		}
		if (bombAttached)
		{
			hitSomething = true;
			bombTarget = target;
			Observer.getInstance().fireEvent("detonateBomb");
			bombAttached = false;
		}
		// Retarget to a point behind root at 1/(4·stretchiness) of the way: target (-1.5,0.2,-1)
		// gives (0.25,0.2,-4.5).
		target = root-((target - root) / (float)(4*stretchiness));
		// A slap is shown only when the shot hit nothing and carried no bomb.
		if (!hitSomething && !badHitSomething && !bombAttached)
		{
		{Smash.getInstance().show(0);
		Smash.getInstance().playSound("slap");}
		}
	}
	
	public virtual IEnumerator targetTillMid(ActionNode action) {
		action.addChild(new ActionNode("midTillNegTarget", midTillNegTarget));
		isCollidable = false;
		while (!reachedRoot()) {
			// Pulls back at twice stretchiness, i.e. factor 3 by default.
			stretch((float)(stretchiness*2));
			yield return null;
		}
	}
	
	public virtual IEnumerator midTillNegTarget(ActionNode action) {
		action.addChild(new ActionNode("returnToMouth", returnToMouth));
		isCollidable = false;
		while (!reachedTarget()) {
			// If tip lies farther from root in z than target, the target is moved out to a sixth
			// of the way from tip to the old target.
			if (Mathf.Abs(target.z - root.z) - Mathf.Abs(tip.z - root.z) < 0)
				target = tip + (target - tip) / (float)(4*stretchiness);
			stretch();
			yield return null;
		}
	}
	
	public virtual IEnumerator returnToMouth(ActionNode action) {
		isCollidable = false;
		// Loops while tip is still on the target side of root, moving it backwards with factor -1.
		while (reachedRoot()) {
			stretch(-1);
			yield return null;
		}
		// TongueReachedTarget fires for a shot with no bomb and no hit; TongueMiss additionally
		// needs no bad hit.
		if (!bombAttached && !hitSomething)
		{Observer.getInstance().fireEvent("TongueReachedTarget");
		if (!badHitSomething)
		Observer.getInstance().fireEvent("TongueMiss");}
		init();
		if (waltInstance.getState() != "speaking")
		waltInstance.stopAnimation();
	}
	
	public virtual double gauss(double sigma, double x) {
		// Normal density with this sigma at x, scaled by tongueSpeed·deltatime and floored at
		// 0.008 of it; with 750 and 0.02 that product is 15, giving about 0.66 at x=0 and at least
		// 0.12 far out.
		double result = Mathf.Exp(-.5f * Mathf.Pow((float)(x / sigma), 2)) / (sigma * Mathf.Sqrt(2 * Mathf.PI));
	    return Mathf.Max((float)(tongueSpeed * deltatime * result), tongueSpeed * deltatime * .008f);
	}
	
	public virtual void stretch() {
		stretch(1);
	}
	
	public virtual void stretch(float factor) {
		setVisibility(true);


			float euclid = Mathf.Sqrt(Mathf.Pow(tip.x - root.x, 2) + Mathf.Pow(tip.z - root.z, 2));
			acceleration = gauss(9,euclid);
			// The step is a fraction of the whole root-to-target vector, largest near root and
			// shrinking as the tip moves out.
			diff = factor * (target - root) *(float)acceleration;
			tip = tip + diff;

		// Snaps onto target so the tip never passes it.
		if (reachedTarget()) {
			tip = target;
		}
		rotateAndTransform();
	}
	
	public virtual bool reachedRoot() {
		// Despite its name this is true once tip.z is strictly past root.z on the target's side.
		if (target.z >= root.z) {
			return tip.z - root.z > 0;
		}
		return tip.z - root.z < 0;
	}
	
	public virtual bool reachedTarget() {
		if (target.z <= root.z) {
			// Equality counts as reached on both sides.
			return !(tip.z - target.z > 0);
		}
		return !(tip.z - target.z < 0);
	}
	
	public virtual IEnumerator eat(ActionNode action) {
		waltInstance.startEating();
	    init();
		yield return null;
	}
	
	public static void setMeOnFire(bool b) {
		// The rage tongue only shows if the normal tip is currently drawn; the aura follows b
		// alone.
		bool show = b && TongueBehaviour.tongueTip.renderer.enabled;
		
		GameObject.Find ("RageTongueStem").transform.renderer.enabled = show;
		GameObject.Find ("RageTongueTip").transform.renderer.enabled = show;
		
		if (Globals.rageAura) {
			Globals.rageAura.renderer.enabled = b;
			Globals.rageAura.transform.GetChild(0).gameObject.renderer.enabled = b;
		}
	
	}
	
	/// <summary>
	/// Wraps prepareToEat so the drone's texture and scale are bound in.
	/// </summary>
	public virtual CompilerGenerated.ActionCoroutine hitEnemy(Texture tex, Vector3 scaling,Drone instance) {
		return new CompilerGenerated.ActionCoroutine(action => prepareToEat(action, tex, scaling, instance));
	}
	
	private IEnumerator prepareToEat(ActionNode action, Texture tex, Vector3 scaling, Drone instance) {
			if (tex != null) {
				Vector3 parentScale = TongueBehaviour.tongueTip.renderer.transform.parent.localScale;
				Vector3 tipScale = TongueBehaviour.tongueTip.renderer.transform.localScale;
				// Divides by the parent's x scale so the tip's effective x scale equals scaling.x.
				tipScale.x = scaling.x / parentScale.x;
				TongueBehaviour.tongueTip.renderer.transform.localScale = tipScale;
				TongueBehaviour.tongueTip.renderer.material.SetTexture("_MainTex", tex);
				// size feeds the tip z scale in rotateAndTransform.
				size = scaling.z;
				tongueSpeed = 1000;
				// Without a texture the node only waits one frame and nothing is eaten.
				action.addChild(new ActionNode("returnToEat", step => returnToEat(step, instance)));
			}
			yield return null;
	}
	
	private IEnumerator returnToEat(ActionNode action, Drone instance) {
					// Same retarget as after midTillTarget, one sixth of the way back behind root.
					target = root-((target - root) / (float)(4 * stretchiness));    
					// The inner coroutine is made once and stepped here one frame at a time, so the
					// pull back runs inside this action.
					IEnumerator back = targetTillMid(action);
					while (back.MoveNext())
					{ 
						yield return null;
					}
					waltInstance.eatAnimationRow = instance.eatAnimationRow;
					waltInstance.eatSheet = instance.eatSheet;
					// Damaging drones count as enemies, with intermediate enemies separated;
					// others count as food.
					if (instance.damage > 0)
						if (instance is IntermediateEnemy)
							Observer.getInstance().fireEvent("eatinterenemy");
						else 
							Observer.getInstance().fireEvent("eatenemy");
					else
						Observer.getInstance().fireEvent("eatfood");
					action.addChild(new ActionNode("eat", eat));
	}

	public virtual void setVisibility(bool state) {
			// An inactive tongue stays hidden whatever state is requested.
			bool visible = active && state;
	    TongueBehaviour.tongueTip.renderer.enabled = visible;
	    GameObject.Find("TongueStem").renderer.enabled = visible;
	}
	
	public virtual void setTransform(Transform t) {
	  transform = t;
	}
	
    public override void addToAbstractCoordinates(Vector2 v, bool includeChildren) {
      Transform myTransform = StringInstanceMap.getGameObjectByInstance(this).renderer ? StringInstanceMap.getGameObjectByInstance(this).renderer.transform : StringInstanceMap.getGameObjectByInstance(this).transform;
      	
      	Vector3 myScale = myTransform.localScale;
      	float factor = 3.25f;
        // Input is divided by 3.25 times the object's scale, e.g. v.x 6.5 at x scale 2 moves root
        // and tip 1 unit; v.y drives z using the y scale.
        root.x += v.x / (factor * myScale.x);
        root.z += v.y / (factor * myScale.y);
        tip.x += v.x / (factor * myScale.x);
        tip.z += v.y / (factor * myScale.y);
        
        if (includeChildren) {
            foreach (Transform child in myTransform) {
             	Transformer t = StringInstanceMap.getInstanceByGameObject(child.gameObject);
                if (t != null) {
                	t.addToAbstractCoordinates(v);
            	}	
            }	
        } 
    }
    
    public override Vector3 transformToNaturalCoords() {
        // Geometry is refreshed before the position is read.
        rotateAndTransform();
        theTransform = StringInstanceMap.getGameObjectByInstance(this).renderer ? StringInstanceMap.getGameObjectByInstance(this).renderer.transform : StringInstanceMap.getGameObjectByInstance(this).transform;
        return theTransform.position;
    }
	
	public override Action collides(Collidable other) {
		// No drone collisions while a bomb is attached or during the non-collidable phases.
		if (!bombAttached && other is Drone && isCollidable)
		{
		    // c is the tip and d the root in collision space: negated x and z plus the frog's
		    // coordinates.
		    Collidable c = new Collidable {collisionRadius = this.collisionRadius};
		    c.coordinates = new Vector2(-tip.x, -tip.z);
		    c.coordinates = c.coordinates + waltInstance.coordinates;
		    Collidable d = new Collidable();
		    d.coordinates = new Vector2(-root.x, -root.z);
		    d.coordinates = d.coordinates + waltInstance.coordinates;
		    Drone e = other as Drone;
		    // Drones mapped to a name containing "Adams" are skipped unless the name also contains
		    // "Clone" or "Sidekick".
		    if (StringInstanceMap.invertedMap[other] != null && (!StringInstanceMap.invertedMap[other].name.Contains("Adams") || StringInstanceMap.invertedMap[other].name.Contains("Clone")
           || StringInstanceMap.invertedMap[other].name.Contains("Sidekick"))) {
		        bool inBox = c.boundingBoxCheck(e);

		        if (inBox) {
		        	
		        	Vector2 v = c.coordinates;
		        	Vector2 u = e.coordinates;
		        	Vector2 g = d.coordinates;
		        	// z is the intercept of the line through the drone perpendicular to the
		        	// root-to-tip line; result is a point on that perpendicular.
		        	float z = u.y + u.x * (v.x - g.x) / (v.y - g.y);
		        	
					
					Vector2 result;
					result.x = (z - g.y) / ((v.y - g.y) / (v.x - g.x) +(v.x - g.x) / (v.y - g.y));
					result.y = result.x * (-((v.x - g.x) / (v.y - g.y))) + z;
					
		        	// f is the tip before this frame's step, so f to v is the stretch just taken.
		        	Vector2 f = c.coordinates - new Vector2(-diff.x, -diff.z);
		        
	        	// If result falls outside the f-to-v span on either axis, the current tip is used
	        	// instead.
	        	if (Mathf.Abs(v.x - f.x) >= Mathf.Abs(v.x - result.x) && Mathf.Abs(result.x - f.x) <= Mathf.Abs(v.x - f.x)) {
	        	} else result = v;
	        	
	        	if (Mathf.Abs(v.y - f.y) >= Mathf.Abs(v.y - result.y) && Mathf.Abs(result.y - f.y) <= Mathf.Abs(v.y - f.y)) {
	        	} else result = v;
		        	
	            float distance = Mathf.Sqrt(Mathf.Pow(e.coordinates.x - result.x, 2) +
	                                          Mathf.Pow(e.coordinates.y - result.y, 2));
	            	if (distance <= c.collisionRadius + e.collisionRadius) {
	            
			            Vector2 s = new Vector2(-target.x + waltInstance.coordinates.x, -target.z + waltInstance.coordinates.y);
		            	// A full hit needs the drone to have no separate inner zone, or to lie
		            	// within its inner radius of the target point.
		            	if (e.innerCollisionRadius >= e.collisionRadius || Mathf.Sqrt(Mathf.Pow(e.coordinates.x - s.x, 2) +
	                                          Mathf.Pow(e.coordinates.y - s.y, 2)) <= e.innerCollisionRadius) {
							hitSomething = true;
	                		// Hits more than 60 units from root also count as a long shot.
	                		if (((new Vector2(e.coordinates.x, e.coordinates.y) - d.coordinates).magnitude > 60))
		                    Observer.getInstance().fireEvent("longshot");
	                		return e.hitMe;
	            		}
	            		// Off-centre hits count as knock-backs only beyond 35 units from the frog.
	            		// Bosses also set hitSomething so no miss is reported.
	            		if (Mathf.Sqrt(Mathf.Pow(e.coordinates.x - Frogo.getMe().coordinates.x, 2) +
	                                          Mathf.Pow(e.coordinates.y - Frogo.getMe().coordinates.y, 2)) > 35){
							badHitSomething = true;
							if (!(e is Boss))
							{
								Observer.getInstance().fireEvent("knockedBack");
            					foreach (AudioSource source in Smash.getInstance().gameObject.GetComponents(typeof(AudioSource)))
                				if (Globals.sfxEnabled && source.clip.name == "wegbouncen" && !source.isPlaying) source.PlayOneShot(source.clip);
            				}		
	            			if (e is Boss) hitSomething = true;
	            			return e.badHitMe;
	            		}
	            		// Near, off-centre hits on bosses fall through and return the empty
	            		// action.
	            		if (!(e is Boss)) {
		                	return e.hitMe;
						}
	            	}
		        }
		    }
		}
		// Empty action: nothing happens for this pair.
		return delegate { };
	}
}
