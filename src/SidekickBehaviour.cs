/*
 * Sets up the sidekick when its object starts: registers it with the observer, the globals and the
 * instance map, starts its action loop unless it is a prototype, and hides it. Observer events
 * then drive the tutorial chain. Skipping the intro clears both characters' actions, leaves them
 * idle, resets the scene and fires camAnimationEnded itself. Because skipped is set at that point,
 * the chain goes straight to tutorialVideoFinished.
 */
using System;
using System.Collections;
using Boo.Lang.Runtime;
using Boo.Lang;

using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class SidekickBehaviour : MonoBehaviour
{
    public Sidekick instance;
    [NonSerialized]
    public static GameObject targetObject;
    public Tongue tongue;
    [NonSerialized]
    public static GameObject tip;
    public GameObject parentObject;
    public bool skipped;
    
    public virtual void Start()
    {
        instance = Sidekick.getInstance();
        // Each event maps to one tutorial step; the lambdas return null because FunctionCallable
        // expects an object result.
        Observer.getInstance().registerListener("introFinished", this, new FunctionCallable(args => { skipCutscene(); return null; }));
        Observer.getInstance().registerListener("camAnimationEnded", this, new FunctionCallable(args => { tutorial1(); return null; }));
        Observer.getInstance().registerListener("tutorialVideoFinished", this, new FunctionCallable(args => { tutorial2(); return null; }));
        Observer.getInstance().registerListener("killTutorialFlysAndDontSpawnThemNoMo", this, new FunctionCallable(args => { tutorial3(); return null; }));
        Observer.getInstance().registerListener("lastBossEaten", this, new FunctionCallable(args => { lastDialogue(); return null; }));
        Globals.enemies.Add(this.gameObject);
        tongue = Tongue.getInstance();
        tip = GameObject.Find("TongueTip");
        if (this.animation != null)
        {
            foreach (AnimationState state in this.animation)
            {
                state.speed = 1f;
            }
        }
        // The behaviour is expected to sit under a parent; the parent, not this object, is
        // initialized and stored in the instance map.
        parentObject = this.transform.parent.gameObject;
        instance.init(parentObject);
        // Prototypes held in the spawner properties add no points to the enemy counter and get no
        // action coroutine.
        if (!SpawnerProperties.getInstance().prototypes.ContainsValue(instance.gameObject))
        {
            Globals.enemyCounter = Globals.enemyCounter + instance.points;
        }
        StringInstanceMap.addObject(parentObject, instance);
        instance.coordinates = instance.getAbstractCoords(this.transform.position);
        if (!SpawnerProperties.getInstance().prototypes.ContainsValue(instance.gameObject))
        {
            this.StartCoroutine(instance.processActions());
        }
        instance.disappear();
    }
    
    public virtual void Update()
    {
        Drone.deltatime = Globals.getSmoothDeltaTime();
    }
    
    public virtual void OnDestroy()
    {
        // Removal is registered for the parent because that is the object Start added to the
        // instance map.
        StringInstanceMap.registerObjectForRemoval(parentObject);
    }
    
    public virtual void Main()
    {
    }
    
    public virtual void skipCutscene()
    {
        skipped = true;
        instance.stopTalking();
        // waltCb and meCb become no-ops so they do nothing if invoked after the skip.
        instance.waltCb = new FunctionCallable(args => null);
        instance.meCb = new FunctionCallable(args => null);
        instance.actions.Clear();
        instance.disappear(true);
        // The idle node's function is the endless idle coroutine, and its handler inserts the node
        // at index 0 of the sidekick's action list; the node is sent through the first action.
        ICallable idleAction = new FunctionCallable(args => idle((ActionNode)args[0]));
        ICallable sendToSidekick = new FunctionCallable(delegate(object[] args)
        {
            instance.actions.Insert(0, (ActionNode)args[0]);
            return null;
        }
);
        instance.actions[0].send(new ActionNode("idle", idleAction, sendToSidekick));
        Frogo frogo = Frogo.getMe();
        frogo.stopTalking();
        frogo.actions.Clear();
        frogo.actions.Add(new ActionNode("idle", new FunctionCallable(args => frogo.idleFunction((ActionNode)args[0])), new FunctionCallable(args => frogo.idleHandler((ActionNode)args[0]))));
        if (Globals.debug())
        {
            Debug.Log("skipping intro event received");
        }
        // The point light is zeroed and the meteor's clips, animation, position and effects are
        // reset so the skipped intro leaves no light or effects behind.
        Light pointLight = GameObject.Find("Point light").light.GetComponent<Light>().light;
        pointLight.range = 0;
        pointLight.intensity = 0;
        Globals.stopClipByName(GameObject.Find("Meteor"), "impactExplosion");
        Globals.stopClipByName(GameObject.Find("Meteor"), "fallingMeteor");
        GameObject.Find("Meteor").GetComponent<Animation>().animation.Stop();
        GameObject.Find("Meteor").transform.position = new Vector3(-18337.55f, 20, 680.0081f);
        Globals.showMeteorEffects(false);
        // Fired here in place of the skipped camera animation; tutorial1 then sees skipped set and
        // moves on to tutorialVideoFinished.
        Observer.getInstance().fireEvent("camAnimationEnded");
    }
    
    internal IEnumerator idle(ActionNode action)
    {
        // Yields null every frame without ending, so the idle action never completes on its own.
        while (true)
        {
            yield return null;
        }
    }
    
    public virtual void tutorial1()
    {
        if (!(skipped))
        {
            instance.appear(true);
            instance.firstDialogue();
        }
        else
        {
            Observer.getInstance().fireEvent("tutorialVideoFinished");
        }
    }
    
    public virtual void tutorial2()
    {
        Globals.firstTime = false;
        Globals.showPauseButton = true;
        Globals.showSkipButton = false;
        Tongue.getInstance().setVisibility(true);
        Tongue.getInstance().active = true;
        // Cleared so a later camAnimationEnded plays the first dialogue instead of skipping it.
        skipped = false;
        instance.appear(true);
        instance.secondDialogue();
    }
    
    public virtual void tutorial3()
    {
        instance.appear(true);
        instance.thirdDialogue();
    }
    
    public virtual void lastDialogue()
    {
        instance.appear(true);
        instance.lastDialogue();
    }
}
