using UnityEngine;
using Boo.Lang;
using Boo.Lang.Runtime;

[System.Serializable]
public class BossBehaviour {
    
    /// <summary>
    /// Verpackt eine Funktion als aufrufbares Objekt für die ActionNodes
    /// </summary>
    private sealed class Callable : ICallable {
        private readonly System.Func<object[], object> function;
        public Callable(System.Func<object[], object> function) {
            this.function = function;
        }
        public object Call(object[] args) {
            return function(args);
        }
    }
    
    /// <summary>
    /// Hält die Referenz zur Boss-Instanz
    /// </summary>
    public AlienEndboss boss;
    /// <summary>
    /// Bewegungsgeschwindigkeit des Bosses
    /// </summary>
    public float movingSpeed = 40;
    /// <summary>
    /// Geschwindigkeit mit der der Boss angreift
    /// </summary>
    public float attackSpeed = 55;
    /// <summary>
    /// Startet die Animation
    /// </summary>
    public ActionNode animationStarter;
    /// <summary>
    /// Die Positionen an welche sich der Boss begeben kann
    /// </summary>
    public System.Collections.Generic.List<Vector2> targets;
    /// <summary>
    /// wo der Boss nach einem Angriff hinzurückkehren soll
    /// </summary>
    public Vector2 returnPosition;
    public BossBehaviour() {
        animationStarter = new ActionNode("animationStart", new Callable(args => animationStart()));
    }
    public virtual BossBehaviour init(AlienEndboss boss) {
        this.boss = boss;
        targets = new System.Collections.Generic.List<Vector2>();
        targets.Add(new Vector2(40,30));
        targets.Add(new Vector2(-40,30));
        targets.Add(new Vector2(40,20));
        targets.Add(new Vector2(-40,20));
        return this;
    }
    /// <summary>
    /// Fang den Angriff an
    /// </summary>
    public virtual void startAttack() {
        ActionNode super = new ActionNode("attackSuper", new Callable(args => attackSuper((ActionNode)args[0])));
        super.addChild(new ActionNode("attackSetup", new Callable(args => attackSetup((ActionNode)args[0]))));
        boss.actions[0].send(super);
    }
    /// <summary>
    /// setzt die Angriffslogik in Gang
    /// </summary>
    public virtual System.Collections.IEnumerator attackAnimation(Vector2 attackVector, Vector2 target) {
        // The first step is taken before the check, so the boss always moves at least one frame
        // even if it already stands on the target.
        boss.addToAbstractCoordinates(attackVector.normalized * attackSpeed * Drone.deltatime, false);
        Vector2 diff = boss.coordinates - target;
        // Loops while the boss is still short of the target on the y axis, in the direction of
        // travel. Only y is compared, so a horizontal attack vector ends after the first step, and
        // an upward one ends once diff.y reaches zero.
        while((attackVector.y >= 0)?(diff.y<0):(diff.y > 0)) {
            yield return null;
            boss.addToAbstractCoordinates(attackVector.normalized * attackSpeed * Drone.deltatime, false);
            diff = boss.coordinates - target;
        }
    }
    /// <summary>
    /// Kehrt zurück von dem Angriff
    /// </summary>
    public virtual System.Collections.IEnumerator returnFromAttack() {
        System.Collections.IEnumerator gen = attackAnimation(returnPosition - boss.coordinates, returnPosition);
        while (gen.MoveNext()) yield return null;
    }
    /// <summary>
    /// Behaviour nachdem jemand den Boss verletzt hat en passant
    /// </summary>
    public virtual void gotHit() {
        
    }
    public virtual System.Collections.IEnumerator move(ActionNode action) {
        // Rotates the list: the front target is used and moved to the back, so the four positions
        // repeat in order.
        Vector2 target = targets[0];
        targets.RemoveAt(0);
        targets.Add(target);
        // invincible setzen
        boss.setMeInvincible(true);

        // Sine wave with amplitude 5 and period 20 in x, around a baseline of target.y. For a
        // target of (40,30), x = 5 gives sin(0.5π)*5 + 30 = 35.
        ICallable yFun = new Callable(args => Mathf.Sin((boss.coordinates.x + (float)args[0])/10 *Mathf.PI) * 5 + Mathf.Sign(target.x) * target.y);
        // Stops once the remaining x distance is below one frame's step, then snaps exactly onto
        // the target. This avoids overshooting back and forth around target.x.
        while(Mathf.Abs(boss.coordinates.x - target.x) >= Globals.getSmoothDeltaTime() * movingSpeed) {
            // berechne deltax und deltay
            float deltax = Mathf.Sign(target.x - boss.coordinates.x) * Globals.getSmoothDeltaTime() * movingSpeed;
            float deltay = RuntimeServices.UnboxSingle(yFun.Call(new object[] { deltax }));
            // The boss's current y is cancelled out and the new y from the sine wave is set, so y
            // is absolute while x is relative.
            boss.addToAbstractCoords(new Vector2( 0, -boss.coordinates.y) + new Vector2(deltax, Mathf.Sign(target.x) * deltay));
            yield return null;
        }
        // Snaps exactly to the target so that small per-frame errors do not build up over the
        // rotation.
        boss.addToAbstractCoords(new Vector2(-boss.coordinates.x, -boss.coordinates.y) + new Vector2(target.x, target.y));
        yield return null;
        // danach invincible false setzen
        boss.setMeInvincible(false);
        // The attack only starts after the move and once invincibility has been lifted.
        startAttack();
        yield return null;
    }
    internal System.Collections.IEnumerator animationStart() {
        boss.setAnimationSpeed(1);
        yield return null;
    }
    internal System.Collections.IEnumerator attackSuper(ActionNode action) {
        yield return true;
    }
    internal System.Collections.IEnumerator attackSetup(ActionNode action) {
        boss.setAnimationSpeed(0);
        yield return new WaitForSeconds(0.5f);
        // The target is captured once, after the pause, so the charge goes to where the player was
        // then and does not track them.
        Vector2 target = Frogo.getMe().coordinates;
        Vector2 attackVector = target - boss.coordinates;
        // The return position comes from the first child's world position, converted into abstract
        // coordinates, not from boss.coordinates.
        returnPosition = boss.getAbstractCoords(boss.gameObject.transform.GetChild(0).position);
        action.addChild(new ActionNode("attackAnimation",
            new Callable(args => runAttack((ActionNode)args[0], attackVector, target)),
            new Callable(args => { onAttackMessage((ActionNode)args[0]); return null; })));
        yield return true;
    }
    internal System.Collections.IEnumerator runAttack(ActionNode action, Vector2 attackVector, Vector2 target) {
        // The return node is added before the charge runs, so it follows even if the charge ends
        // early.
        action.addChild(new ActionNode("attackReturn", new Callable(args => attackReturn((ActionNode)args[0]))));
        System.Collections.IEnumerator gen = attackAnimation(attackVector, target);
        while (gen.MoveNext()) yield return null;
    }
    internal System.Collections.IEnumerator attackReturn(ActionNode action) {
        action.addChild(animationStarter);
        System.Collections.IEnumerator gen = returnFromAttack();
        while (gen.MoveNext()) yield return null;
    }
    internal void onAttackMessage(ActionNode action) {
        if (action.label == "stopAttack") { // ende der animation
            // der boss kehrt nun zurück, alle actions die noch drin sind, dürfen hier davor ausgeführt oder wiederholt werden
            boss.actions[0] = boss.actions[0].getChild();
        } else if (action.getLabel() == "stunning") {
            // hier wird die vorherige action überschrieben und zwar mit der stunAction, bzw die stelle wo sie hätte sein sollen, wird grade abgehandelt
            boss.actions[0] = action; 
        }
    }
    
}
