/*
 * Loads numbered sparkle textures into a GUI texture animator, sets its mode, starts it paused and
 * advances it every frame.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

[System.Serializable]
public class Sparkle : MonoBehaviour
{
    public GuiTextureAnimator instance;
    public List<Texture2D> texs;
    public int texCount;
    
    public virtual void Start()
    {
        texCount = 14; // start at 0
        instance = new GuiTextureAnimator(this.gameObject);
        // The bound is inclusive, so texCount 14 loads fifteen textures, sparkle_00 through
        // sparkle_14.
        for (int i = 0; i <= texCount; i++)
        {
            texs.Add(Resources.Load("Textures/sparkle_" + i.ToString().PadLeft(2, '0')) as Texture2D);
        }
        instance.setTextures(texs);
        instance.mode = 2;
        instance.paused = true;
    }
    
    public virtual void Update()
    {
        instance.animate();
    }
}
