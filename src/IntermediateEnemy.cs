/*
 * A boss-style drone that enters with a scripted camera sequence, then swings between two
 * waypoints until its hitpoints run out. init inserts a spawnAnimation action at the head of the
 * action list. That action chains moveToFrontAction as a child, and moveToFrontAction in turn adds
 * a "move" node. The bomb events toggle invincibility through listeners that die and dieHard
 * remove again. Hits are ignored while invincible; otherwise they count hitpoints down, and one
 * more hit at zero kills the enemy and hands it to the tongue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class IntermediateEnemy : Drone {

    public GameObject secCam;
    public float movingSpeed;
    public bool enraged = false;
    public List<Vector2> targets;
    public Vector3 camStartPos;
    public Vector3 camEndPos;

    
	#region public methods
	
    public override void init(GameObject g) {

        base.init(g);

        //Basic Boss Data
        setMeInvincible(false);
        // The tint is cleared but the flag stays set, so the enemy cannot be hit until
        // moveToFrontAction clears invincible at the end of the entrance.
        invincible = true;
        points = 25; 

        setAnimationSpeed(0);
        movingSpeed = 150.0f;

        // List of targets the enemy flies to on his way down
        targets = new List<Vector2>();
        targets.Add(new Vector2(-40.0f,20.0f));
        targets.Add(new Vector2(40.0f,20.0f));

        eatSprite = "zungenspitze_hummel";
        eatTex = Resources.Load("Textures/"+eatSprite) as Texture;

        gotSpawned(); //Starts special effect that leads into attacking

        // Picking up a bomb makes the enemy invincible and tinted; detonating it reverses both.
        Observer.getInstance().registerListener("bombPicked", this, delegate() { setMeInvincible(true); });
        Observer.getInstance().registerListener("detonateBomb", this, delegate() { setMeInvincible(false); });
    }



    public virtual Vector3 getSecCamPos() {

        return new Vector3(24.02f, 42.39136f, 327.0699f);
    }



    public virtual Vector3 getSecCamEndPos() {

        return new Vector3(18.05554f, 25.15753f, 242.2086f);
    }
	
    public virtual void gotSpawned() {
        ActionNode moveToFront = new ActionNode(
            "moveToFront",
            moveToFrontAction,
            delegate( ActionNode action ) { }        
            );

        // Insert at index 0 puts the spawn animation ahead of any actions already queued.
        actions.Insert(0, new ActionNode(
            "spawnAnimation",
            delegate ( ActionNode action ) {
                return spawnAnimation(action, moveToFront);
            }
        ));
    }

    public virtual void setMeInvincible(bool b) {

        // The second material tints the enemy while it is invincible.
        invincible = b;
        // Alpha 1 shows the second material of the first child while invincible and alpha 0 hides
        // it otherwise; the child must have at least two materials.
        gameObject.transform.GetChild(0).gameObject.renderer.materials[1].SetColor("_Color", new Color(1,1,1,b ? 1 : 0));
    }

    public virtual IEnumerator move(ActionNode action) {

        // Rotates the list so consecutive calls alternate: from [(-40,20),(40,20)] this flight
        // goes to x=-40 and leaves [(40,20),(-40,20)].
        Vector2 target = targets[0];
        targets.RemoveAt(0);
        targets.Add(target);

        // Stops once the remaining x distance is smaller than one frame's step, so the last frame
        // never overshoots.
        while (Mathf.Abs(coordinates.x - target.x) >= Globals.getSmoothDeltaTime() * movingSpeed) {

            // The direction comes only from the sign of target.x, not from where the enemy
            // currently is.
            float deltaX = Mathf.Sign(target.x) * Globals.getSmoothDeltaTime() * movingSpeed;

            // After the sign is applied below, y becomes sign·x²·sin(xπ/10)/70 + target.y. At
            // x=±10 the sine term is 0, so y equals target.y (20) on either side.
            float deltaY = (Mathf.Pow((coordinates.x + deltaX),2) * Mathf.Sin((coordinates.x + deltaX) / 10.0f * Mathf.PI ) ) / 70.0f  + Mathf.Sign(target.x) * target.y;

            // Subtracting the current y makes y absolute while x advances incrementally.
            addToAbstractCoords(new Vector2(0,-coordinates.y) + new Vector2(deltaX, Mathf.Sign(target.x) * deltaY));

            yield return null;
        }
			
			
        addToAbstractCoords(new Vector2(-coordinates.x, -coordinates.y) + new Vector2(target.x, target.y));
        yield return null;

        // Replaces the head action with a new move node whose callback stores any node it receives
        // in actions[0].
        actions[0] = new ActionNode("move", move, delegate( ActionNode arg ) { actions[0] = arg; });
        yield return null; 
    }



    /// <summary>
    /// Removes the tongue listener that moveToFrontAction registered, along with the bomb
    /// listeners.
    /// </summary>
    public override void die() {

        Observer.getInstance().deregisterListener("bombPicked",this);
        Observer.getInstance().deregisterListener("detonateBomb",this);
        Observer.getInstance().deregisterListener("TongueReachedTarget",this);
        base.die();
        Observer.getInstance().fireEvent("IntermediateEnemyDied");
    }

    // The lighter variants' own die() ends here too, so the bomb listeners are removed here as well.
    public override void dieHard() {
        Observer.getInstance().deregisterListener("bombPicked",this);
        Observer.getInstance().deregisterListener("detonateBomb",this);
        base.dieHard();
    }


    public override void doHitMe()
    {
		if (!invincible)
		{
		    // The check comes before the decrement: with hitpoints 2, hits one and two bring it to
		    // 0 and the third hit kills.
		    if (hitpoints <= 0) {
		        //Kill AI if these are no more hitpoints
                Globals.playClipByName(Smash.getInstance().gameObject,  "swoop" + Random.Range(1,3));    
		        die();
		        // Sends the tongue the eat texture and 30% of the child renderer's local scale.
		        Tongue.getInstance().actions[0].send(new ActionNode(
				    "tongueHit",
				    Tongue.getInstance().hitEnemy(eatTex,gameObject.transform.GetChild(0).renderer.transform.localScale * 0.3f,this)
			    ));
		    } else {
		        //If AI still alive, decrease Hitpoints
			    survivedAHit();
		    }
		}
	}

    public virtual void survivedAHit() {

        hitpoints--;
    }

    public virtual void tongueDropped() {
        //Called if tongue drops during the battle
    }

    public virtual void spawnProjectile(Vector3 offset, Vector2 dir) {

        Drone dr = new IntermediateEnemyProjectile().clone(gameObject.transform.position + offset);
        (dr as IntermediateEnemyProjectile).flyVector = dir.normalized;
    }

	#endregion




    #region private methods

    /// <summary>
    /// Waits 0.75 s after "flyAway", positions the secondary camera, waits 0.5 s, then plays the
    /// animation for 2.5 s before chaining moveToFront.
    /// </summary>
    private IEnumerator spawnAnimation( ActionNode action, ActionNode moveToFront ) {

        MovingContainer.getInstance().stop();
        Tongue.getInstance().active = false;
        Tongue.getInstance().setVisibility(false);

        Observer.getInstance().fireEvent("flyAway");

        float startTime = Time.time;
        while (Time.time - startTime < 0.75f) yield return null;

        secCam = GameObject.Find("SecondaryCam");
        ((Camera)secCam.GetComponent(typeof(Camera))).camera.enabled = true;
        secCam.transform.localPosition = getSecCamPos();
        // The start position is captured after positioning and drives the x/y interpolation in
        // moveToFrontAction.
        camStartPos = secCam.transform.localPosition;
        camEndPos = getSecCamEndPos();

        startTime = Time.time;
        while (Time.time - startTime < 0.5f) yield return null;

        setAnimationSpeed(1.0f);
        startTime = Time.time;
        while (Time.time - startTime < 2.5f) yield return null;
        setAnimationSpeed(0.0f);

        action.addChild(moveToFront);
    }

    private IEnumerator moveToFrontAction( ActionNode action ) {

        var targetZ = 0.0f;
        var camSpeed = 50.0f;
        var zSpeed = 25.0f;


        //Move Frogo Out of view
        Frogo.getMe().active = false;
        
        //do smooth move to and after that activate
        System.Func<float, float, float> fun = easeFactor;
        float? diff = null;
        while (secCam.transform.localPosition.z > camEndPos.z) {

            float step;
            // Until the enemy reaches z=0, it and the camera both move at constant speed; after
            // that, only the camera moves and it eases.
            if (gameObject.transform.localPosition.z > targetZ) {
                step = camSpeed * Globals.getSmoothDeltaTime();
                gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x,gameObject.transform.localPosition.y,gameObject.transform.localPosition.z - 1 * step);
            } else {
                // The remaining distance is recorded once, when easing begins, as the reference
                // for easeFactor.
                if (diff == null) diff = secCam.transform.localPosition.z - camEndPos.z;
                step = camSpeed * fun(secCam.transform.localPosition.z - camEndPos.z,diff.Value) * Globals.getSmoothDeltaTime();
            }
            secCam.transform.localPosition = new Vector3(secCam.transform.localPosition.x, secCam.transform.localPosition.y, secCam.transform.localPosition.z - 1 * step);

            // Calculate Z position of Camera to get scaling
            secCam.transform.localPosition = new Vector3(
                secCam.transform.localPosition.x , 
                (secCam.transform.localPosition.z - camStartPos.z) / (camEndPos.z - camStartPos.z) * (camEndPos.y - camStartPos.y) + camStartPos.y,
                secCam.transform.localPosition.z);

            secCam.transform.localPosition = new Vector3(
                (secCam.transform.localPosition.z - camStartPos.z) / (camEndPos.z - camStartPos.z) * (camEndPos.x - camStartPos.x) + camStartPos.x,
                secCam.transform.localPosition.y,
                secCam.transform.localPosition.z);

            yield return null;
        }
        
        

        ((Camera)secCam.GetComponent(typeof(Camera))).camera.enabled = false;
        // Snaps to the end because the final step can pass camEndPos.z.
        secCam.transform.localPosition = camEndPos;
        invincible = false;
        Frogo.getMe().active = true;


        //Activate drone
        Tongue.getInstance().setVisibility(true);
        Tongue.getInstance().active = true;
        Observer.getInstance().registerListener("TongueReachedTarget", this, tongueDropped);
        // The move node's callback is attackSuper.
        action.addChild(new ActionNode("move", move, attackSuper));
    }

    private float easeFactor(float x, float diff) {

        // Returns the cube of the remaining fraction, clamped to [0.1, 1]. At half the distance
        // the cube is 0.125; at a quarter it is 0.0156, which is raised to 0.1 so the camera keeps
        // moving.
        return Mathf.Max(Mathf.Min(Mathf.Pow(x / diff , 3), 1), 0.1f);
    }

    private void attackSuper(ActionNode action) {

        // Only a node labelled "attackSuper" replaces the head action; any other node is dropped.
        if (action.label == "attackSuper") actions[0] = action;
    }

    #endregion
}
