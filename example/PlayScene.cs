using UnityEngine;

// The main scene's play objects: the frog, its tongue, the river and what the intro and tutorial use.
public static partial class Scenes
{
    static void Play(GameObject main)
    {
        // What scrolls with the view (MovingContainerBehaviour moves it along x); the level markers
        // and spawners stand still.
        GameObject moving = Obj("MovingContainer", main, Vector3.zero, typeof(MovingContainerBehaviour));
        foreach (string n in new[] { "Main Camera", "Boeing", "Enemies" })
            main.transform.Find(n).parent = moving.transform;
        // Spawn points (Drone.getRandomSpawnPos(OutsideScreen), TutorialFly1) are world offsets from
        // this corner: the view spans x 2.5..35.5 and y up to 36 above it, 11 in front of the camera,
        // so that spawns at x 2 or 36, or at y 35, are at the edges or past them.
        moving.transform.Find("Enemies").localPosition = new Vector3(-19, -25, -39);

        River(moving);
        Frog(moving);

        GameObject smash = Obj("Smash", moving, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe), typeof(SmashBehaviour));
        Sounds(smash, 0.5f, "slap", "swoop1", "swoop2", "wegbouncen");
        Obj("TongueTarget", moving, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        Obj("SSJFlame", moving, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        // The combo line shows when an enemy is eaten; the combo point and the points popup are
        // templates, copied from below the view.
        Obj("ComboLines", moving, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe), typeof(ComboLines)).renderer.enabled = false;
        Obj("ComboLineContainer", moving, Vector3.zero);
        Obj("Counter", Obj("ComboPoint", moving, new Vector3(0, -100, -1), typeof(MeshRenderer), typeof(ComboPoint)), Vector3.zero, typeof(MeshRenderer));
        Obj("EarnedPoints", moving, new Vector3(0, -100, -1), typeof(MeshRenderer), typeof(EarnedPointsBehaviour));
        foreach (string n in new[] { "PapaSchaum", "PapaSchaum2", "PapaSchaum3" })
            Obj(n, moving, typeof(MeshRenderer));

        // The music of the tutorial at its level marker (Globals.musicOn plays the saved marker's or
        // an earlier one's), the multiplier's bling at its sparkle, the achievement popup's sound.
        Audio(main.transform.Find("Levelmarker/LevelMarker_00_00").gameObject, "walt_tutorial", 60f).loop = true;
        Audio(GameObject.Find("multiSparkle"), "multiBling", 1f);
        Audio(GameObject.Find("GUIFuck"), "achievement", 1f);

        Intro(main);
        Tutorial(main, moving);
    }

    static void River(GameObject moving)
    {
        // The water in the lower half of the view: a tap on it surfs.
        GameObject river = Obj("River", moving, new Vector3(0, -27, -0.2f), typeof(MeshRenderer), typeof(BoxCollider), typeof(River));
        river.transform.localScale = new Vector3(2, 1, 1);
        river.GetComponent<BoxCollider>().size = new Vector3(80, 44, 0.1f);
    }

    static void Frog(GameObject moving)
    {
        // The frog's plane faces the camera (local x to the left, local z down the screen), one
        // local unit to an abstract one: it is scaled 5 (Tongue.rotateAndTransform divides by it)
        // in a group scaled 0.2, where its leaf follows its local x; at rest it stands at local
        // (5.7, 6.2), below Frogo.jumpRoutine's heights and clear of River's key offsets of 1.
        GameObject group = Obj("FrogoGroup", moving, new Vector3(-1, -15, 0));
        group.transform.localScale = Vector3.one * 0.2f;
        GameObject platform = Obj("Platform0", group, new Vector3(5.7f, 0, -1.5f), typeof(MeshRenderer));
        platform.transform.localScale = Vector3.one * 5;
        Obj("blatt_wellen", platform, new Vector3(0, 0, -0.1f), typeof(MeshRenderer), typeof(AnimateMe));
        Obj("Platform1", moving, new Vector3(10, -15, -0.3f), typeof(MeshRenderer));

        GameObject frogo = Obj("Frogo", group, new Vector3(5.7f, 6.2f, -2.5f), typeof(MeshRenderer), typeof(BoxCollider), typeof(AnimateMe), typeof(FrogoBehaviour));
        frogo.transform.localScale = Vector3.one * 5;
        frogo.transform.localRotation = Quaternion.Euler(90, 180, 0);
        frogo.GetComponent<BoxCollider>().size = new Vector3(10, 0.2f, 10);
        Sounds(frogo, 1f, "mampf", "ruelps", "heilung", "ouch1", "ouch2", "ouch3", "walt_explode", "squelch", "ay");
        Sounds(frogo, 2.5f, "kidding", "great", "bet");
        // The frog's lines at the bosses, after an intermediate enemy is eaten, and at the ending.
        Sounds(frogo, 2.5f, "walt_boss_1_1", "walt_boss_1_2", "walt_boss_2_1", "walt_boss_2_2", "walt_boss_3_1", "walt_boss_3_2",
            "walt_boss_4_1", "walt_boss_4_2", "walt_boss_5_1", "bumble_bee", "wasp", "twoface", "bigmouth", "alienbee", "brainbee",
            "walt_ende1", "walt_ende2", "walt_ende3", "walt_ende4", "walt_ende5", "walt_ende6");
        Obj("Eat", frogo, Vector3.zero, typeof(MeshRenderer), typeof(AnimateMe));
        Obj("Splatter", frogo, Vector3.zero, typeof(MeshRenderer), typeof(Splatter));
        GameObject fire = Obj("OIl_Fire", frogo, Vector3.zero, typeof(Light));
        Obj("Flames", fire, Vector3.zero, typeof(ParticleEmitter));
        Obj("bugwelle", frogo, new Vector3(0, -0.1f, 3), typeof(MeshRenderer));
        foreach (string n in new[] { "HealAura", "Spritz", "waltSchaum" })
            Obj(n, frogo, new Vector3(0, 0.1f, 0), typeof(MeshRenderer), typeof(AnimateMe)).renderer.enabled = false;
        GameObject rageAura = Obj("RageAura", frogo, new Vector3(0, 0.1f, 0), typeof(MeshRenderer));
        rageAura.renderer.enabled = Obj("RageAuraGlow", rageAura, typeof(MeshRenderer)).renderer.enabled = false;

        // The tongue: its stem is one unit long on z, scaled to the tongue's length; the tip sits at its end.
        // It rides with the frog in its mouth, a plain child of Frogo's, so the frog's surfing does not
        // shift its root again (Tongue.root is counted from the frog, as Tongue.collides reads it).
        GameObject mouth = Obj("Mouth", frogo, Vector3.zero);
        mouth.transform.localRotation = Quaternion.identity;
        GameObject tongue = Obj("Tongue", mouth, new Vector3(0, 0.2f, -4), typeof(TongueBehaviour));
        Sounds(tongue, 0.3f, "zunge");
        Obj("TongueStem", tongue, Vector3.zero, typeof(MeshRenderer), typeof(TongueChildBehaviour));
        Obj("TongueTip", tongue, new Vector3(0, 0, 0.5f), typeof(MeshRenderer), typeof(TongueChildBehaviour));
        Obj("RageTongueStem", tongue, Vector3.zero, typeof(MeshRenderer), typeof(AnimateMe)).renderer.enabled = false;
        Obj("RageTongueTip", tongue, new Vector3(0, 0, 0.5f), typeof(MeshRenderer), typeof(AnimateMe)).renderer.enabled = false;
    }

    // The intro's camera flight starts the level markers' collisions and ends the intro; the meteor falls and flashes.
    static void Intro(GameObject main)
    {
        GameObject second = main.transform.Find("SecondaryCam").gameObject;
        Art(second.AddComponent<CameraBehaviour>());
        Event(second, "SecondaryCam", 0, "started");
        Event(second, "SecondaryCam", second.animation["SecondaryCam"].length, "reset");
        GameObject meteor = main.transform.Find("Meteor").gameObject;
        Sounds(meteor, 2f, "fallingMeteor", "impactExplosion");
        Event(meteor, "Meteor", 0, "sound");
        Event(meteor, "Meteor", 2, "flash");
    }

    static void Tutorial(GameObject main, GameObject moving)
    {
        // The sidekick: the parent carries the drone, its first child the sprite, the behaviour and the voice.
        GameObject sidekick = Obj("sidekick", Obj("AdamsSidekick", moving, new Vector3(100, 8, -1)), Vector3.zero,
            typeof(MeshRenderer), typeof(AnimateMe), typeof(SidekickBehaviour));
        Sounds(sidekick, 2.5f, "help", "need", "remember", "fling", "tilt", "fine", "skGreat", "eat_bugs", "whatAreYouDoing", "dontTouchMe");
        // Its hints at the bosses and the bombs, the rage explanation and its lines at the ending.
        Sounds(sidekick, 2.5f, "slappingHand", "eye", "eye2", "slapHands", "quick", "snakeFlames", "tentis", "larves", "dont_let_him_escape",
            "pick_up_bombs", "rageButtons", "rageInvincible", "sidekick_ende1", "sidekick_ende2");

        Obj("TutorialAnimation", null, typeof(GUITexture), typeof(TutorialAnimation));
        // The tutorial flies' spawner stands by the first level marker; their templates wait in "Enemies".
        Obj("Tutorial_Fly", main, new Vector3(5, 0, 0), typeof(MeshRenderer), typeof(Spawner));
        foreach (string n in new[] { "AdamsTutorialFly1", "AdamsTutorialFly2", "AdamsTutorialFly3" })
            Obj("fly", Obj(n, moving.transform.Find("Enemies").gameObject, Vector3.zero), Vector3.zero, typeof(MeshRenderer), typeof(AnimateMe), typeof(DroneBehaviour));
    }

    static void Sounds(GameObject g, float length, params string[] clips)
    {
        foreach (string c in clips) Audio(g, c, length);
    }
}
