/*
 * Holds one shared smash effect. show plays a sprite animation in the given row at the tongue
 * target's coordinates and makes the renderer visible; an animator callback hides the renderer
 * again.
 */
using System;
using System.Collections.Generic;
using Boo.Lang.Runtime;


using UnityEngine;

[System.Serializable]
public class Smash : Collidable
{
    [NonSerialized]
    public static Smash instance;
    public SpriteAnimator animator;
    
    public static Smash getInstance()
    {
        if (RuntimeServices.EqualityOperator(instance, null))
        {
            instance = new Smash();
        }
        return instance;
    }
    
    public virtual void show(float row)
    {
        // The animator is looked up on every call, so show needs a Smash object with AnimateMe in
        // the scene.
        animator = GameObject.Find("Smash").transform.GetComponent<AnimateMe>().animator;
        animator.reset();
        Dictionary<string, float> props = animator.props;
        props["rowNum"] = row;
        animator.setStaticProps();
        coordinates = TongueTarget.getInstance().coordinates;
        this.gameObject.renderer.enabled = true;
        // The registered callback turns the renderer off; the value of the assignment becomes the
        // callable's return value.
        animator.registerCallback(new FunctionCallable(delegate(object[] args)
        {
            return this.gameObject.renderer.enabled = false;
        }
));
        animator.resume();
    }
    
    public virtual void playSound(string name)
    {
        Globals.playClipByName(this.gameObject, name);
    }
}
