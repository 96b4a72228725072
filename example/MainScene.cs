using UnityEngine;

// The main scene: the river, the frog, the menus and the HUD.
public static partial class Scenes
{
    static void MainScene()
    {
        Rage();
        GameObject main = Obj("MainContainer", null, typeof(Globals), typeof(Menu), typeof(agc), typeof(Classes), typeof(SubtitleBehaviour), typeof(Timer));
        Audio(main, "menue_taste", 0.3f);
        Audio(main, "game_over", 3f);
        Audio(main, "world_completed", 3f);
        // At z 50, so that the main camera (local z -50) stands at the origin, as Tongue.rotateAndTransform assumes.
        main.transform.position = new Vector3(0, 0, 50);

        GameObject cam = Obj("Main Camera", main, new Vector3(0, 0, -50), typeof(Camera), typeof(SaturationPostEffect), typeof(BlurEffect));
        cam.tag = "MainCamera";
        // A 90 degree view: the abstract units then show 50 (the Boeing's distance) above and below
        // the centre and 75 to each side, so the frog surfs its 50 on screen, the enemies at 25 to 35
        // show, and the tongue, pulled to the bottom edge, reaches the top edge.
        cam.GetComponent<Camera>().fieldOfView = 90;
        cam.GetComponent<BlurEffect>().enabled = false;
        GameObject second = Obj("SecondaryCam", main, new Vector3(0, 0, -50), typeof(Camera));
        second.GetComponent<Camera>().enabled = false;
        Clip(second, "SecondaryCam", 10f);

        GameObject boeing = Obj("Boeing", main, Vector3.zero, typeof(BoxCollider), typeof(MeshRenderer));
        boeing.GetComponent<BoxCollider>().size = new Vector3(1000, 1000, 0.1f);

        GameObject gui = Obj("GUIFuck", null, typeof(GUIFuck), typeof(AchievmentGUI), typeof(Credits), typeof(HighscoreList), typeof(ZwischenScreenBehaviour));

        GameObject hs = Obj("Highscore", null, typeof(HighscoreBehaviour));
        foreach (string n in new[] { "hs01", "hs02", "hs03", "hs04", "hs05", "hs06", "hs07", "hs08", "multi01", "multi02", "hsbegin", "hsend", "multiX", "multibegin", "multiend" })
            Obj(n, hs, typeof(GUITexture));
        Obj("multiSparkle", hs, typeof(GUITexture), typeof(Sparkle));

        Obj("Loading", null, new Vector3(0.5f, 0.5f, 0), typeof(GUITexture));
        Obj("CheckpointGUI", null, typeof(GUITexture), typeof(CheckpointGUI));
        Obj("Point light", null, typeof(Light));
        GameObject meteor = Obj("Meteor", main, new Vector3(0, 30, 10), typeof(MeshRenderer), typeof(MeteorBehaviour), typeof(PlaySound));
        Clip(meteor, "Meteor", 5f);
        Audio(meteor, "birds", 10f);
        Clip(Obj("libelle", Obj("IntroDragonfly", main), typeof(MeshRenderer), typeof(AnimateMe)), "libelle", 5f);

        GameObject enemies = Obj("Enemies", main);
        Audio(enemies, "bling", 0.5f);
        Audio(enemies, "libelle_intro", 5f);
        GameObject markers = Obj("Levelmarker", main);
        for (int w = 0; w <= 5; w++)
            foreach (int l in levels[w])
                Obj("LevelMarker_" + w.ToString("00") + "_" + l.ToString("00"), markers, new Vector3(MarkerX(w, l), 0, 0), typeof(MeshRenderer), typeof(LevelMarkerBehaviour)).tag = "levelmarker";

        Play(main);
        Level(main);

        for (int w = 0; w <= 5; w++) World(w);
    
    }

    // The levels of each world, and where along the river (x) its markers stand.
    static readonly int[][] levels = { new[] { 0, 1 }, new[] { 1, 2, 3, 4, 5, 6, 7 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 },
        new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10, 11, 12 }, new[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 }, new[] { 0, 1, 2, 3, 4, 5, 6, 7 } };
    public static float MarkerX(int world, int level) { return world * 2000 + level * 150; }

    // A world's art ("Welt_NN"), also loaded by name as the scene "worldNN"; the level markers stay
    // in the main scene; at z 50, as the main container.
    static GameObject World(int w)
    {
        GameObject welt = Obj("Welt_" + w.ToString("00"), null, new Vector3(0, 0, 50));
        // World 01's waterfall above the river past its first marker: its planes "wasserfall N"
        // scroll their texture, the faster the higher N.
        if (w == 1)
        {
            GameObject waterfall = Obj("Waterfall", welt, new Vector3(MarkerX(1, 1) + 40, 25, 0), typeof(Waterfall));
            for (int n = 1; n <= 3; n++) Obj("wasserfall " + n, waterfall, new Vector3(0, 0, -0.1f * n), typeof(MeshRenderer));
        }
        return Bosses(w, welt);
    }
}
