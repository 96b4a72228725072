using UnityEngine;

// The rage bar and the two rage buttons (GUI textures). They are made first, so that the buttons
// start, and hear "enrageWalt", before Globals starts. The buttons have no texture, so they show
// nothing until their animation gives them its frames when the bar is full.
public static partial class Scenes
{
    static void Rage()
    {
        Obj("RageBarFrame", null, typeof(GUITexture), typeof(RageFrameAnimation));
        foreach (string n in new[] { "RageBarButtonLeft", "RageBarButtonRight" })
            Obj(n, null, typeof(GUITexture), typeof(RageButtonAnimation)).guiTexture.texture = null;
    }
}
