using UnityEngine;

// The main scene's play objects: the frog, its tongue, the river and what the intro and tutorial use.
public static partial class Scenes
{
    static void Play(GameObject main)
    {
        GameObject frogo = Obj("Frogo", main, new Vector3(0, -10, 0), typeof(MeshRenderer), typeof(AnimateMe));
        Obj("Eat", frogo, typeof(MeshRenderer), typeof(AnimateMe));
        Obj("Splatter", frogo, typeof(MeshRenderer), typeof(Splatter));
        Obj("Tongue", main, typeof(MeshRenderer));
        foreach (string n in new[] { "HealAura", "Spritz", "waltSchaum", "River", "bugwelle", "blatt_wellen", "Smash", "SSJFlame", "ComboLines", "TongueTarget", "RageTongueStem", "RageTongueTip" })
            Obj(n, main, typeof(MeshRenderer), typeof(AnimateMe));
        foreach (string n in new[] { "RageAura", "RageBarFrame", "RageBarButtonLeft", "RageBarButtonRight", "PapaSchaum", "PapaSchaum2", "PapaSchaum3" })
            Obj(n, main, typeof(MeshRenderer));

    }
}
