/*
 * At startup, hands a new LevelFiveBoss to the DroneBehaviour on this object through its init
 * method.
 */
using System;

[Serializable]
public class FifthBoss : UnityEngine.MonoBehaviour{
	public virtual void Start(){
		((DroneBehaviour)gameObject.transform.GetComponent(typeof(DroneBehaviour))).init(new LevelFiveBoss());
	}

	public virtual void Update(){
	}

	public virtual void Main(){
	}
}
