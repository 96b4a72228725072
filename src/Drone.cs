/*
 * Drone is the base enemy: init gives it an actions list that starts with one idle node, and
 * attacks and bounces are chains of ActionNodes in which each step adds the next as a child.
 * Movement goes through the abstract coordinates. Each step is scaled by the shared static
 * deltatime. hitMe leads to die and then dieHard, which award points, show feedback and then pool
 * or destroy the GameObject. clone builds a new instance from getNew, instantiates or pools the
 * prototype registered for the runtime type, positions it and sets the sprite-sheet texture offset
 * and scale.
 */
using UnityEngine;
using System.Collections;
[System.Serializable]
public class Drone : Collidable {
    public float attackSpeed;
    /// <summary>
    /// Shared by every drone, and nothing in this class assigns it. Every movement step multiplies
    /// by it, so while it is zero no drone moves.
    /// </summary>
    [System.NonSerialized]
    public static float deltatime;
    public Vector2 returnPosition;
    public bool bounce;
    public Vector2 lastpos;
    /// <summary>
    /// Start of the current bounce window. doBounce keeps moving while Time.time &lt; hitTime +
    /// bounceTime, and bounceAway resets it so bounceBack gets a fresh window.
    /// </summary>
    public float hitTime;
    public float bounceTime;
    public Vector2 bounceVector;
    public float bounceSpeed;
    public float bounceBackSpeed;
    public bool returnToLastPos;
    public bool idle;
    public float innerCollisionRadius;
    public double damage;
    public bool isAttacking;
    public double firstAttackDelay;
    public double attackDelay;
    public float eatAnimationRow;
    public float eatSheet;
    public float distToWalt;
    public int points;
    public int hitpoints;
    public SpriteAnimator animator;
    public bool spawnOutside;
    public float lastSpawnProb;
    public float maxHitpoints;
    public string spawnerName;
    public bool hasBomb;
    public bool invincible;
    public bool initialized;
    public System.Collections.Generic.Dictionary<string, float> props;
    public Texture eatTex;
    public string eatSprite;
    public ActionNode animationStarter;
    /// <summary>
    /// animationStarter is a single node created once per drone, and both returnToPosition and
    /// bounceBack add that same instance as a child.
    /// </summary>
    public Drone() {
        firstAttackDelay = 4;
        attackDelay = 6;
        animationStarter = new ActionNode("animationStart", asCoroutine(startAnimation));
        spawnOutside = true;
    }
    /// <summary>
    /// Replaces the actions list with one idle node, so anything queued before is dropped.
    /// innerCollisionRadius comes from the virtual getInnerCollisionRadius, so a subclass override
    /// takes effect here.
    /// </summary>
    public virtual void init(GameObject g) {
        actions = new System.Collections.Generic.List<ActionNode>();
        actions.Add(new ActionNode("idle", asCoroutine(idleLoop), asHandler(interruptIdle)));
        this.gameObject = g;
        this.hitpoints = 1;
        this.attackSpeed = 100.0F;
        idle = true;
        lastpos = new Vector2(0, 0);
        bounceVector = new Vector2(0, 0);
        hitTime = 0;
        bounceTime = 0.5F;
        bounceSpeed = 20;
        // With bounceSpeed 20 and bounceTime 0.5, the push away covers roughly 20 * 0.5 = 10 units
        // and the return only 5 * 0.5 = 2.5, so the drone ends up displaced.
        bounceBackSpeed = bounceSpeed / 4;
        returnToLastPos = false;
        this.collisionRadius = 9.0F;
        this.innerCollisionRadius = getInnerCollisionRadius();
        this.eatAnimationRow = 0;
        this.eatSheet = 0;
        points = 5;
        damage = 1;
        // AnimateMe.Awake is called by hand before its animator is read. If no child has
        // AnimateMe, animator stays null.
        AnimateMe a = (AnimateMe)gameObject.transform.GetComponentInChildren(typeof(AnimateMe));
        if (a != null) {
            a.Awake();
            this.animator = a.animator;
        }
        initialized = true;
        DroneList.Add(this);
    }
    /// <summary>
    /// One step is taken before the loop, so the drone always moves at least once. Only y decides
    /// when to stop. Example: attackVector.y = 10, drone at y 0, target at y 10: diff.y is -10 and
    /// the loop runs until coordinates.y reaches 10. A downward vector runs while diff.y &gt; 0,
    /// and x is never checked.
    /// </summary>
    public virtual System.Collections.IEnumerator attackAnimation(Vector2 attackVector, Vector2 target) {
        addToAbstractCoordinates(attackVector.normalized * attackSpeed * deltatime, false);
        Vector2 diff = coordinates - target;
        while (attackVector.y >= 0 ? diff.y < 0 : diff.y > 0) {
            yield return null;
            addToAbstractCoordinates(attackVector.normalized * attackSpeed * deltatime, false);
            diff = coordinates - target;
        }
    }
    public virtual bool wantsToAttack() {
        // The integer Range returns 1 to 5, so this is false only on 3, giving a 4 in 5 chance.
        return !((UnityEngine.Random.Range(1, 6) == 3));
    }
    /// <summary>
    /// Sets every legacy AnimationState to this speed, where 0 freezes the animation. It does
    /// nothing if no child has an Animation component.
    /// </summary>
    public virtual void setAnimationSpeed(double speed) {
        if (((Animation)gameObject.GetComponentInChildren(typeof(Animation))))
            foreach (AnimationState a in ((Animation)gameObject.GetComponentInChildren(typeof(Animation)))) {
                a.speed = ((float)(speed));
            }
    }
    /// <summary>
    /// The node goes to actions[0]. While that is the idle node, its handler interruptIdle inserts
    /// the attack in front of it.
    /// </summary>
    public virtual void startAttack() {
        ActionNode a = new ActionNode("attackSuper", asCoroutine(beginAttack));
        a.addChild(new ActionNode("attackSetup", asCoroutine(setupAttack)));
        actions[0].send(a);
    }
    /// <summary>
    /// Reuses attackAnimation aimed at returnPosition, so the return stops once the drone crosses
    /// returnPosition's y.
    /// </summary>
    public virtual System.Collections.IEnumerator returnFromAttack() {
        System.Collections.IEnumerator gen = attackAnimation((returnPosition - coordinates), returnPosition);
        while (gen.MoveNext()) yield return null;
    }
    /// <summary>
    /// While idle or spawning, the scene drives the logic: coordinates are read back from the
    /// child's world position. Otherwise the base class computes a position, and the child's offset
    /// from the root is subtracted so the child, not the root, lands on that spot.
    /// </summary>
    public override Vector3 transformToNaturalCoords() {
        Transform child = this.gameObject.transform.GetChild(0);
        if ((getState() == "idle") || (getState() == "spawnAnimation")) {
            coordinates = getAbstractCoords(child.position);
            return this.gameObject.transform.position;
        } else {
            Vector3 futurePos = base.transformToNaturalCoords();
            Vector3 childPos = child.position;
            return (futurePos - (childPos - this.gameObject.transform.position));
        }
    }
    /// <summary>
    /// Callers build a fresh enumerator on each frame. Its first MoveNext applies one step if the
    /// window is still open and returns false once it has closed, without moving.
    /// </summary>
    public virtual System.Collections.IEnumerator doBounce(Vector2 bounceVector, float speed) {
        while (Time.time < hitTime + bounceTime) {
            addToAbstractCoords(bounceVector * speed * deltatime);
            yield return null;
        }
    }
    public virtual void hitMe() {
        // If the coordinator refuses, the hit has no effect at all.
        if (EnemyDeathCoordinator.getInstance().mayIDie()) {
            doHitMe();
        }
    }
    public virtual void doHitMe() {
        Texture t = Resources.Load("Textures/zungenspitze_drohne") as Texture;
        // Range(1, 3) on integers gives 1 or 2.
        Globals.playClipByName(Smash.getInstance().gameObject, ("swoop" + UnityEngine.Random.Range(1, 3)));
        // die runs before the tongue is told about the hit. The tongue receives this drone and the
        // child's scale reduced to 70%.
        die();
        Tongue.getInstance().actions[0].send(new ActionNode("tongueHit", Tongue.getInstance().hitEnemy(t, gameObject.transform.GetChild(0).renderer.transform.localScale * 0.7F, this)));
    }
    public virtual void badHitMe() {
        ActionNode a = new ActionNode("bounceSetup", asCoroutine(setupBounce));
        // The node is inserted directly at the front rather than sent. It is skipped while a
        // bounce or moveToFront state is active, so repeated bad hits don't stack bounces.
        if ((!(getState().Contains("bounce")) && !(getState().Contains("moveToFront")))) {
            actions.Insert(0, a);
        }
    }
    public virtual void showPoints() {
        try {
            // The local named points shadows the field. The value shown is the multiplier times
            // this.points.
            GameObject points = ObjectPoolManager.CreatePooled(GameObject.Find("EarnedPoints"), new UnityEngine.Vector3(0, 0, 0), UnityEngine.Quaternion.Euler(90, 180, 0));
            points.transform.parent = GameObject.Find("MovingContainer").transform;
            ((EarnedPointsBehaviour)(points.transform.GetComponent(typeof(EarnedPointsBehaviour)))).show((string.Empty + (Multiplyers.getInstance().getValue() * this.points)), gameObject.transform.GetChild(0).position);
        } catch (System.Exception e) {
            if (Globals.debug()) {
                UnityEngine.Debug.Log(e);
            }
        }
    }
    public virtual void showComboTail() {
        try {
            Vector3 pos = (this.gameObject.transform.GetChild(0).position);
            ++ComboLine.getInstance().behaviour.enemyCounter;
            // A zero prevPoint marks the start of a combo and gets a single point. Later kills
            // draw a segment from the previous kill, so a kill exactly at the origin would also
            // start a new combo.
            if (ComboLine.getInstance().prevPoint == Vector3.zero) {
                ComboLine.getInstance().prevPoint = pos;
                ComboLine.getInstance().behaviour.showComboPoint(pos);
            } else {
                ComboLine.getInstance().behaviour.show(ComboLine.getInstance().prevPoint, pos);
                ComboLine.getInstance().prevPoint = pos;
            }
        } catch (System.Exception e) {
            if (Globals.debug()) {
                UnityEngine.Debug.Log(e);
            }
        }
    }
    public virtual void die() {
        // Invincible drones ignore death entirely: no points, no removal.
        if (!(invincible)) {
            if (hasBomb) {
                BombPanelSet.getInstance().addBombPanel();
            }
            Globals.addToHighscore(points);
            showPoints();
            // Negative damage marks a healing item, so a drone with damage -2 heals Frogo by 2
            // instead of extending the combo line.
            if (damage >= 0) {
                showComboTail();
            } else {
                Frogo.getMe().heal(-(((float)(damage))));
            }
            dieHard();
        }
    }
    public virtual void dieHard() {
        Observer.getInstance().fireEvent("dieHard");
        // Removes this drone's points from the running enemy counter, the mirror of what its
        // points contribute.
        Globals.enemyCounter -= points;
        try {
            Globals.enemies.Remove(gameObject.transform.GetChild(0).gameObject);
            // This must match clone's condition: pooled suicide bombers, excluding the two boss
            // projectile types, go back to the pool with initialized cleared, and everything else
            // is destroyed. Any exception here is dropped silently.
            if (this is SuicideBomber && !(this is ThirdBossProjectile) && !(this is FourthBossProjectile)) {
                initialized = false;
                ObjectPoolManager.DestroyPooled(gameObject);
            } else {
                UnityEngine.GameObject.Destroy(gameObject);
            }
        } catch (System.Exception) {
        }
    }
    /// <summary>
    /// clone uses this factory, so a subclass that does not override it produces a plain Drone.
    /// </summary>
    public virtual Drone getNew() {
        return new Drone();
    }
    /// <summary>
    /// This describes an 8-column, 1-row sheet. clone also reads rowNum, scaleX and scaleY, which
    /// are absent here, so it depends on fillMissingValues to add them.
    /// </summary>
    public virtual System.Collections.Generic.Dictionary<string, float> setAnimatorProperties() {
        System.Collections.Generic.Dictionary<string, float> ret = new System.Collections.Generic.Dictionary<string, float>();
        ret.Add("colCount", 8);
        ret.Add("rowCount", 1);
        ret.Add("fps", 20);
        ret.Add("mode", 0);
        return ret;
    }
    public virtual Vector3 getRandomSpawnPosOutsideScreen() {
        Vector3 pos = (new Vector3());
        Vector3 containerPos = GameObject.Find("Enemies").transform.position;
        // The integer Range gives offsets 25 to 44. Offsets below 35 use only the side strips (x
        // offset -5..2 or 36..41), while higher rows may use any x from -5 to 41. Example: offset
        // 30 goes to a side.
        pos.y = containerPos.y + UnityEngine.Random.Range(25, 45);
        if ((((pos.y - containerPos.y) < 35))) {
            pos.x = containerPos.x + ((UnityEngine.Random.Range(0, 2) == 0 ? UnityEngine.Random.Range(-5, 3) : UnityEngine.Random.Range(36, 42)));
        } else {
            pos.x = containerPos.x + UnityEngine.Random.Range(-5, 42);
        }
        return pos;
    }
    public virtual Vector3 getRandomSpawnPos() {
        Vector3 pos = (new Vector3());
        Vector3 containerPos = GameObject.Find("Enemies").transform.position;
        // The float Range overloads are inclusive of both ends.
        pos.y = containerPos.y + UnityEngine.Random.Range(23.0F, 33.0F);
        pos.x = containerPos.x + UnityEngine.Random.Range(-3.0F, 40.0F);
        return pos;
    }
    public virtual float getInnerCollisionRadius() {
        return 18.0F;
    }
    public virtual void setSpawnProb(float p) {
        // Looks up the current level with the key lm.world + lm.level. The previous probability is
        // saved in lastSpawnProb before it is overwritten, and nothing happens if the level or
        // this type is not mapped.
        LevelMarker lm = MovingContainer.getInstance().lastLevelMarker;
        if (SpawnerProperties.getInstance().levelEnemyMap.ContainsKey((lm.world + lm.level))) {
            EnemyProbMap epm = SpawnerProperties.getInstance().levelEnemyMap[(lm.world + lm.level)];
            if (epm.map.ContainsKey(UnityScript.Lang.UnityRuntimeServices.GetTypeOf(this))) {
                this.lastSpawnProb = epm.map[UnityScript.Lang.UnityRuntimeServices.GetTypeOf(this)];
                epm.setSpawnProb(UnityScript.Lang.UnityRuntimeServices.GetTypeOf(this), p);
            }
        }
    }
    public virtual Drone clone(Vector3 spawnloc) {
        return clone(string.Empty, spawnloc);
    }
    public virtual Drone clone(string spawnerName, Vector3 spawnloc) {
        // Flying food, whose init sets a negative damage, is reported as food at spawn time.
        if (!(this is FlyingFood)) {
            Observer.getInstance().fireEvent("enemyspawned");
        } else {
            Observer.getInstance().fireEvent("foodspawned");
        }
        // The prototype is looked up by the runtime type, while the returned drone comes from
        // getNew. Both must agree for a subclass.
        GameObject prototype = SpawnerProperties.getInstance().prototypes[UnityScript.Lang.UnityRuntimeServices.GetTypeOf(this)];
        GameObject g = null;
        Drone ret = getNew();
        ret.spawnerName = spawnerName;
        if ((this is SuicideBomber) && !(this is ThirdBossProjectile) && !(this is FourthBossProjectile)) {
            g = ObjectPoolManager.CreatePooled(prototype, new UnityEngine.Vector3(0, 0, 0), prototype.transform.localRotation);
        } else {
            g = ((GameObject)(GameObject.Instantiate(prototype)));
        }
        g.SetActive(true);
        ((DroneBehaviour)(g.transform.GetComponentInChildren(typeof(DroneBehaviour)))).init(ret);
        g.transform.parent = prototype.transform.parent;
        g.transform.position = prototype.transform.position;
        // (-1, -1, -1) means no position was given. A given position only sets x and y, and z
        // keeps the prototype's.
        if ((!((spawnloc == new UnityEngine.Vector3((-1), (-1), (-1)))))) {
            Vector3 spawnPos = g.transform.position;
            spawnPos.x = spawnloc.x;
            spawnPos.y = spawnloc.y;
            g.transform.position = spawnPos;
        } else {
            // spawnOutside of the drone bound to the new object (true unless its constructor
            // changed it) chooses between the two random spawn areas. The z value is restored from
            // the prototype in both cases.
            if (((DroneBehaviour)(g.transform.GetComponentInChildren(typeof(DroneBehaviour)))).instance.spawnOutside) {
                g.transform.position = getRandomSpawnPosOutsideScreen();
                Vector3 spawnPos = g.transform.position;
                spawnPos.z = prototype.transform.position.z;
                g.transform.position = spawnPos;
            } else {
                if (!(((DroneBehaviour)(g.transform.GetComponentInChildren(typeof(DroneBehaviour)))).instance.spawnOutside)) {
                    g.transform.position = getRandomSpawnPos();
                    Vector3 spawnPos = g.transform.position;
                    spawnPos.z = prototype.transform.position.z;
                    g.transform.position = spawnPos;
                }
            }
        }
        System.Collections.Generic.Dictionary<string, float> hashmap = setAnimatorProperties();
        AnimatorProperties.getInstance().fillMissingValues(hashmap);
        AnimatorProperties.getInstance().map[g.transform.GetChild(0).gameObject] = hashmap;
        // Example with 8 columns, 1 row and rowNum 0: percentPerFrame is (0.125, 1), the y offset
        // is 1 - 1 - 0 = 0, and the scale is (0.125 * scaleX, 1 * scaleY). With 4 rows and rowNum
        // 1 the y offset would be 1 - 0.25 - 0.25 = 0.5, counting rows from the top.
        Vector2 percentPerFrame = new Vector2((1.0F / hashmap["colCount"]), (1.0F / hashmap["rowCount"]));
        Vector2 startAtPercent = new Vector2((0 * percentPerFrame.x), (1.0F - percentPerFrame.y - hashmap["rowNum"] * percentPerFrame.y));
        g.transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", startAtPercent);
        g.transform.GetChild(0).renderer.material.SetTextureScale("_MainTex", new Vector2((percentPerFrame.x * hashmap["scaleX"]), (percentPerFrame.y * hashmap["scaleY"])));
        return ret;
    }
    public virtual int getDamage() {
        // Sending stopAttack is a side effect of reading the damage. Mid-attack, onAttackMessage
        // uses it to advance the chain.
        actions[0].send(new ActionNode("stopAttack", asCallback(() => {
        })));
        // The cast truncates toward zero, so 1.5 gives 1 and -0.5 gives 0.
        return ((int)(this.damage));
    }
    public virtual void shoot() {
    }
    /// <summary>
    /// Orders drones by ascending distToWalt, suitable as a Comparison for sorting.
    /// </summary>
    public static int compare(Drone a, Drone b) {
        return a.distToWalt.CompareTo(b.distToWalt);
    }
    /// <summary>
    /// Never finishes, so the idle node stays until something is put ahead of it.
    /// </summary>
    private System.Collections.IEnumerator idleLoop(ActionNode action) {
        while (true) {
            yield return null;
        }
    }
    /// <summary>
    /// The incoming node goes in front, and the idle node remains behind it in the list.
    /// </summary>
    private void interruptIdle(ActionNode action) {
        actions.Insert(0, action);
    }
    /// <summary>
    /// Does nothing but yield true. The work is done by its child attackSetup.
    /// </summary>
    private System.Collections.IEnumerator beginAttack(ActionNode action) {
        yield return true;
    }
    /// <summary>
    /// The animation is frozen for the wind-up. Frogo's position is sampled once, after the 0.5 s
    /// wait, so the attack does not follow later moves. returnPosition is the child's position at
    /// that moment.
    /// </summary>
    private System.Collections.IEnumerator setupAttack(ActionNode action) {
        setAnimationSpeed(0);
        yield return new UnityEngine.WaitForSeconds(0.5F);
        Vector2 target = Frogo.getMe().coordinates;
        Vector2 attackVector = target - coordinates;
        returnPosition = getAbstractCoords(this.gameObject.transform.GetChild(0).position);
        // The lambda captures this attack's vector and target for the child node.
        action.addChild(new ActionNode("attackAnimation", asCoroutine(node => runAttack(node, attackVector, target)), asHandler(onAttackMessage)));
        yield return true;
    }
    private System.Collections.IEnumerator runAttack(ActionNode action, Vector2 attackVector, Vector2 target) {
        // The return step is registered before the movement starts.
        action.addChild(new ActionNode("attackReturn", asCoroutine(returnToPosition)));
        System.Collections.IEnumerator attackGen = (attackAnimation(attackVector, target));
        while (attackGen.MoveNext()) yield return null;
    }
    private System.Collections.IEnumerator returnToPosition(ActionNode action) {
        action.addChild(animationStarter);
        System.Collections.IEnumerator gen = returnFromAttack();
        while (gen.MoveNext()) yield return null;
    }
    /// <summary>
    /// stopAttack advances actions[0] to its child, and stunning replaces it. Any other message is
    /// ignored during an attack.
    /// </summary>
    private void onAttackMessage(ActionNode action) {
        if (action.label == "stopAttack") {
            actions[0] = actions[0].getChild();
        } else {
            if (action.getLabel() == "stunning") {
                actions[0] = action;
            }
        }
    }
    /// <summary>
    /// Undoes setAnimationSpeed(0) from setupAttack and setupBounce.
    /// </summary>
    private System.Collections.IEnumerator startAnimation() {
        setAnimationSpeed(1);
        yield return null;
    }
    private System.Collections.IEnumerator setupBounce(ActionNode action) {
        setAnimationSpeed(0);
        this.hitTime = Time.time;
        // The tongue's tip and root are projected onto the x/z plane, and bounceVector is the unit
        // direction from root to tip.
        Vector2 tip = new Vector2(Tongue.getInstance().tip.x, Tongue.getInstance().tip.z);
        Vector2 root = new Vector2(Tongue.getInstance().root.x, Tongue.getInstance().root.z);
        bounceVector = (tip - root).normalized;
        action.addChild(new ActionNode("bounceAnimation", asCoroutine(bounceAway)));
        yield return true;
    }
    private System.Collections.IEnumerator bounceAway(ActionNode action) {
        action.addChild(new ActionNode("bounceBackAnimation", asCoroutine(bounceBack)));
        // The away phase moves opposite bounceVector at bounceSpeed. The back phase then moves
        // along it at bounceBackSpeed.
        while (doBounce((-bounceVector), bounceSpeed).MoveNext()) {
            yield return null;
        }
        hitTime = Time.time;
    }
    private System.Collections.IEnumerator bounceBack(ActionNode action) {
        action.addChild(animationStarter);
        while (doBounce(bounceVector, bounceBackSpeed).MoveNext()) {
            yield return null;
        }
    }
    /// <summary>
    /// These adapters wrap C# delegates as Boo ICallables for ActionNode. Coroutine wrappers return
    /// the enumerator, and handler or callback wrappers return null.
    /// </summary>
    private static Boo.Lang.ICallable asCoroutine(System.Func<ActionNode, System.Collections.IEnumerator> body) {
        return new Callable(args => body((ActionNode)args[0]));
    }
    /// <summary>
    /// This overload ignores the call arguments entirely.
    /// </summary>
    private static Boo.Lang.ICallable asCoroutine(System.Func<System.Collections.IEnumerator> body) {
        return new Callable(args => body());
    }
    private static Boo.Lang.ICallable asHandler(System.Action<ActionNode> body) {
        return new Callable(args => {
            body((ActionNode)args[0]);
            return null;
        });
    }
    private static Boo.Lang.ICallable asCallback(System.Action body) {
        return new Callable(args => {
            body();
            return null;
        });
    }
    /// <summary>
    /// Holds one delegate, and Call forwards the argument array to it unchanged.
    /// </summary>
    private sealed class Callable : Boo.Lang.ICallable {
        private readonly System.Func<object[], object> body;
        public Callable(System.Func<object[], object> body) {
            this.body = body;
        }
        public object Call(object[] args) {
            return body(args);
        }
    }
}
