/*
 * Keeps a health bar attached under a drone's GameObject and, once show has set the drone, shrinks
 * its fill child each frame in proportion to the drone's remaining hitpoints.
 */
using UnityEngine;

[System.Serializable]

public class HealthbarBehaviour : MonoBehaviour {

	public Drone instance;
	public bool showHealth; 

	// gameobject
	public GameObject hbFill;

	public float origScale;

	// Use this for initialization
	public virtual void Start () {
		hbFill = gameObject.transform.Find("HealthbarFill").gameObject;
		origScale = hbFill.transform.localScale.z;
	}

	public virtual void show(Drone inst, GameObject go, Vector3 offset){
		instance = inst;
		showHealth = true;
		gameObject.transform.parent = go.transform;
		gameObject.transform.localPosition = Vector3.zero + offset;
	}

	public virtual void hide(){
		Destroy(gameObject);
	}

	// Update is called once per frame
	public virtual void Update () {
		if(instance != null && showHealth){
			gameObject.transform.eulerAngles = new Vector3(270,0,0);
			float newScale = origScale * instance.hitpoints / instance.maxHitpoints;
			Vector3 fillScale=hbFill.transform.localScale;
			fillScale.z=newScale;
			hbFill.transform.localScale=fillScale;
			// The fill is moved by the length it lost, times 10 and the bar's own z scale, so it
			// shrinks toward one end; at half health with origScale 1 the shift is -5 times that
			// scale.
			float offset = (newScale - origScale) * 10 * gameObject.transform.localScale.z;
			Vector3 fillPosition=hbFill.transform.localPosition;
			fillPosition.z=offset;
			hbFill.transform.localPosition=fillPosition;
		}
	}
}
