/*
 * Shows a centred tutorial GUITexture animation. Start loads 16 tongue frames and then 16 surf
 * frames into one list and plays the first half. While the static flag is set, Update shows and
 * animates it, and a full-screen invisible button switches to the surf half on the first click and
 * restarts it on later clicks. When the animator calls back, onTutorialFinished makes the tongue
 * visible and active again, resets to the tongue frames and fires "tutorialVideoFinished".
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class TutorialAnimation : MonoBehaviour
{
    public Vector2 size;

    public GuiTextureAnimator instance;

    public List<Texture2D> texs;

    public int texCount;

    [System.NonSerialized]
    public static bool activated;

    public GUITexture gt;

    public bool firstClear;

    public Boo.Lang.ICallable cb;

    public virtual void Start()
    {
        size = new Vector2(512, 512);
        activated = false;
        size.x = size.x * Globals.screenScale.x;
        size.y = size.y * Globals.screenScale.y;
        gt = (GUITexture)transform.GetComponent(typeof(GUITexture));
        // Rect is a struct, so each field is changed on a copy and then written back.
        Rect inset = gt.pixelInset;
        // Centres the image; a 1024-pixel-wide screen with a 512 width gives x 256.
        inset.x = (Screen.width - size.x) / 2;
        gt.pixelInset = inset;
        inset = gt.pixelInset;
        inset.y = (Screen.height - size.y) / 2;
        gt.pixelInset = inset;
        inset = gt.pixelInset;
        inset.width = size.x;
        gt.pixelInset = inset;
        inset = gt.pixelInset;
        inset.height = size.y;
        gt.pixelInset = inset;
        instance = new GuiTextureAnimator(gameObject);
        cb = new CallbackAdapter(onTutorialFinished);
        instance.registerCallback(cb);
        texCount = 16;
        // Frame files are numbered from 1 and padded to two digits, so 1 loads
        // "tutorial_tounge_01".
        for (int i = 1; i <= texCount; i++)
        {
            texs.Add((Texture2D)(Resources.Load("Textures/tutorial_tounge_" + i.ToString().PadLeft(2, '0')) as Texture));
        }
        for (int j = 1; j <= texCount; j++)
        {
            texs.Add((Texture2D)(Resources.Load("Textures/tutorial_surf_" + j.ToString().PadLeft(2, '0')) as Texture));
        }
        // The first texCount entries are the tongue frames, and the surf frames follow them.
        instance.setTextures(texs.GetRange(0, texCount));
        instance.mode = 0;
        instance.paused = false;
        instance.fps = 10f;
    }

    public virtual void Update()
    {
        Color color = gt.color;
        // When inactive, the texture is hidden by zero alpha rather than by being disabled.
        color.a = !activated ? 0 : 0.8f;
        gt.color = color;
        if (activated)
        {
            instance.animate();
        }
    }

    public static void activate(bool b)
    {
        activated = b;
        if (b)
        {
            Sidekick.getInstance().meSays("fling");
        }
    }

    public virtual void OnGUI()
    {
        if (activated)
        {
            if (GUI.Button(new Rect(0, 0, Screen.width, Screen.height), string.Empty, new GUIStyle()))
            {
                if (!firstClear)
                {
                    // Skips the first texCount entries to take the surf frames.
                    instance.setTextures(texs.GetRange(texCount, texCount));
                    Sidekick.getInstance().meSays("tilt");
                    firstClear = true;
                }
                else
                {
                    instance.reset();
                }
            }
        }
    }

    public virtual void Main()
    {
    }

    internal void onTutorialFinished()
    {
        Tongue.getInstance().setVisibility(true);
        Tongue.getInstance().active = true;
        activated = false;
        instance.paused = false;
        firstClear = false;
        instance.setTextures(texs.GetRange(0, texCount));
        Observer.getInstance().fireEvent("tutorialVideoFinished");
        instance.registerCallback(cb);
    }

    /// <summary>
    /// Wraps an Action as a Boo ICallable for the animator; it ignores the arguments and returns
    /// null.
    /// </summary>
    private class CallbackAdapter : Boo.Lang.ICallable
    {
        private readonly Action action;

        public CallbackAdapter(Action action)
        {
            this.action = action;
        }

        public object Call(object[] args)
        {
            action();
            return null;
        }
    }
}
