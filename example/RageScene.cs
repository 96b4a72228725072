using UnityEngine;

// The rage bar and the two rage buttons (GUI textures). They are made first, so that the buttons
// start, and hear "enrageWalt", before Globals starts and hides them.
public static partial class Scenes
{
    static void Rage()
    {
        Obj("RageBarFrame", null, typeof(GUITexture), typeof(RageFrameAnimation));
        foreach (string n in new[] { "RageBarButtonLeft", "RageBarButtonRight" })
            Obj(n, null, typeof(GUITexture), typeof(RageButtonAnimation));
    }
}
