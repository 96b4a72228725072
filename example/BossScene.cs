using System.Linq;
using UnityEngine;

// The bosses, each in its world's art (world 2's in the scene "endboss02"): where the container
// stops for it, its parts that the code finds by name and tag, and the clips and layers that its
// fight waits on. Art is blank; a clip not set here is a one-second placeholder.
public static partial class Scenes
{
    // The level whose marker each world's boss follows, and where it waits along the river; the
    // container stops with the boss before it.
    static readonly int[] bossLevels = { 0, 6, 9, 10, 9, 5 };
    public static float BossX(int w) { return MarkerX(w, bossLevels[w]) + 30; }

    // Each world's intermediate enemies' spawners at their levels, then their lighter variants',
    // dealt out over the levels between the first of them and the boss ("Wasp3_01-13" is Wasp3_01
    // to Wasp3_13).
    static readonly (int level, string name)[][] intermediates = { null,
        new[] { (2, "DroneSpawner_21"), (4, "DroneSpawner_66") }, new[] { (5, "DroneSpawner_67") }, new[] { (5, "DroneSpawner_68") },
        new[] { (5, "DroneSpawner_69") }, new[] { (2, "DroneSpawner_70") } };
    static readonly string[] variants = { null, "BumbleBee_139-143 Wasp_143-144",
        "BumbleBee2_41 BumbleBee2_138 BumbleBee2_100 BumbleBee2_82 BumbleBee2_64 BumbleBee2_179-182 Wasp2_53 Wasp2_134 Wasp2_95 Wasp2_70 "
            + "Wasp2_183-184 TwoFace_169 TwoFace_146 TwoFace_126 TwoFace_108 TwoFace_87 TwoFace_177-178",
        "BumbleBee3_01-20 Wasp3_01-13 TwoFace2_01-11 Hack_Wueste_01-11",
        "BumbleBeeWald_01-06 WaspWald_01-03 TwoFaceWald_01-03 Hack_Wald_01-04 Alien_01-09",
        "BumbleBeeWaben_01-03 WaspWaben_01-02 TwoFaceWaben_02 Hack_Wabe_01-02 Alien_wabe_01-04 BrainBee_01-03" };

    static GameObject Bosses(int w, GameObject welt)
    {
        if (w == 0) return welt;
        foreach (var e in intermediates[w]) Spawner(welt, e.name, MarkerX(w, e.level) + 75);
        string[] v = variants[w].Split(' ').SelectMany(Names).ToArray();
        int[] l = levels[w].Where(n => n > intermediates[w][0].level && n < bossLevels[w]).ToArray();
        for (int k = 0; k < v.Length; k++) Spawner(welt, v[k], MarkerX(w, l[k % l.Length]) + 20 + 110 * (k / l.Length) / ((v.Length + l.Length - 1) / l.Length));
        if (w == 1) FirstBoss(BossRoot(welt, 1));
        if (w == 3) ThirdBoss(BossRoot(welt, 3));
        if (w == 4) FourthBoss(BossRoot(welt, 4));
        if (w == 5) FifthBoss(BossRoot(welt, 5));
        if (w == 5) FinalBoss(welt);
        return welt;
    }

    // The boss's root at its place, with the stopper that stops the container in front of it.
    static GameObject BossRoot(GameObject parent, int w)
    {
        GameObject root = Obj("endgegner_" + w.ToString("00"), parent, new Vector3(BossX(w), 0, 0));
        Obj("Stopper", root, new Vector3(11, 0, 0), typeof(Stopper));
        return root;
    }

    // World 1: FirstBoss starts LevelOneBoss on its DroneBehaviour child; the eye is what the tongue
    // hits, the arm strikes the frog, the shield shows while the boss cannot be hurt.
    static void FirstBoss(GameObject root)
    {
        GameObject boss = Obj("endgegner_01_ani", root, Vector3.zero, typeof(Animation), typeof(FirstBoss));
        Obj("drone", boss, Vector3.zero, typeof(DroneBehaviour));
        Obj("auge", boss, new Vector3(0, 5, 0), typeof(MeshRenderer)).tag = "FirstBossAuge";
        Obj("chaba", boss, Vector3.zero, typeof(MeshRenderer));
        Obj("arm", boss, new Vector3(0, -8, 0), typeof(MeshRenderer), typeof(CollidableObject));
        Obj("firstbossschutzschild", root, new Vector3(0, 5, -1), typeof(MeshRenderer), typeof(AnimateMe));
    }

    // World 2, the scene "endboss02": the eyes and the hands (SecondBossCollider, each with its
    // shield "schild", two levels below its arm) and the spike "kollision" at rest (a stab's clip
    // pushes it past local z 20), before the coordinator that starts LevelTwoBoss on the
    // DroneBehaviour beside it (disabled, as ThirdBoss's: the coordinator starts it). The stab and
    // hit clips play in pairs, "_alle" and "_ohne", on the layers that init gives them. A stab's
    // "_ohne" clip brings the spike out to local z 25 at 0.8 s and back by its end, down to the
    // frog's row (local y -21, abstract y -14 at that depth): the middle stab at the middle, a side
    // stab to local x 70 on its side (abstract about 45, its radius of 42 covering that side).
    static void SecondBoss()
    {
        GameObject boss = Obj("endgegner_02_ani", BossRoot(Obj("endboss02", null, new Vector3(0, 0, 50)), 2), Vector3.zero, typeof(Animation));
        Obj("root", boss, new Vector3(0, 8, 0));
        foreach (string c in new[] { "stechen_mitte", "stechen_links", "stechen_rechts", "idle", "treffer_auge_links", "treffer_auge_rechts" })
        {
            Clip(boss, c + "_alle", 1f);
            Clip(boss, c + "_ohne", 1f);
        }
        foreach (var (side, x) in new[] { ("mitte", 0), ("links", -70), ("rechts", 70) })
        {
            AnimationClip c = boss.GetComponent<Animation>()["stechen_" + side + "_ohne"].clip;
            c.SetCurve("kollision", typeof(Transform), "localPosition.x", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.8f, x), new Keyframe(1, 0)));
            c.SetCurve("kollision", typeof(Transform), "localPosition.y", new AnimationCurve(new Keyframe(0, -3), new Keyframe(0.8f, -21), new Keyframe(1, -3)));
            c.SetCurve("kollision", typeof(Transform), "localPosition.z", new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.8f, 25), new Keyframe(1, 0)));
        }
        foreach (string side in new[] { "links", "rechts" })
        {
            float x = side == "links" ? -1 : 1;
            Part(boss, "Augapfel_" + side, "Augapfel_root_" + side, new Vector3(8 * x, 10, 0));
            Part(boss, "arm_" + side + "_oben_01", "hand_" + side + "_oben", new Vector3(25 * x, 14, 0));
            Part(boss, "arm_" + side + "_mitte_01", "hand_" + side + "_mitte", new Vector3(32 * x, 2, 0));
            Part(boss, "arm_" + side + "_unten_01", "hand_" + side + "_unten", new Vector3(22 * x, -6, 0));
        }
        Obj("kollision", boss, new Vector3(0, -3, 0), typeof(SecondBossStachel));
        Obj("drone", boss, Vector3.zero, typeof(DroneBehaviour), typeof(SecondBossCoordinator)).GetComponent<DroneBehaviour>().enabled = false;
    }

    static void Part(GameObject boss, string arm, string name, Vector3 at)
    {
        GameObject part = Obj(name, Obj("joint", Obj(arm, boss, at), Vector3.zero), Vector3.zero, typeof(MeshRenderer), typeof(SecondBossCollider));
        Obj("schild", part, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
    }

    // World 3: ThirdBoss starts LevelThreeBoss on the DroneBehaviour beside it (disabled: ThirdBoss
    // starts it), on the head seven levels below the animated body; the two levers
    // ("hebel_spitze" + layer) on the shared pipe let their fires ("Oil_Leak" + layer, with a looped
    // flame sound) burst at the boss, which is hurt while it shoots.
    static void ThirdBoss(GameObject root)
    {
        GameObject body = Obj("endgegner_03_ani", root, Vector3.zero, typeof(Animation)), joint = body;
        Fire(body);
        Obj("druese_01", body, Vector3.zero);
        for (int i = 1; i < 7; i++) joint = Obj("joint" + i, joint, Vector3.zero);
        Fire(joint);
        GameObject head = Obj("kopf", joint, new Vector3(0, 5, 0));
        Obj("shield", head, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        Obj("drone", head, Vector3.zero, typeof(DroneBehaviour), typeof(ThirdBoss)).GetComponent<DroneBehaviour>().enabled = false;

        GameObject pipe = Obj("rohr", root, Vector3.zero, typeof(Animation));
        for (int id = 1; id <= 2; id++)
        {
            float x = id == 1 ? -1 : 1;
            GameObject lever = Obj("hebel_spitze" + id, Obj("hebel" + id, pipe, new Vector3(22 * x, 0, 0)), Vector3.zero, typeof(MeshRenderer), typeof(ThirdBossCollider));
            Obj("shield", lever, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
            GameObject leak = Obj("Oil_Leak" + id, root, new Vector3(30 * x, -6, 0), typeof(ThirdBossFire));
            Obj("flames", leak, Vector3.zero, typeof(ParticleEmitter));
            Audio(leak, "feuerstoesse_schlange_01", 1f).loop = true;
        }
    }

    // World 4: the three tentacles ("a/b/c_tentakel_spitze", FourthBossCollider with its "schild",
    // five levels below the tentacle), out of the frog's reach, before FourthBoss, which starts
    // LevelFourBoss on the DroneBehaviour beside it (disabled) on the head; the eye "auge" with its
    // shield is the head's first child.
    static void FourthBoss(GameObject root)
    {
        GameObject body = Obj("endgegner_04_ani", root, Vector3.zero, typeof(Animation));
        foreach (string t in new[] { "a", "b", "c" })
        {
            GameObject joint = Obj(t + "_tentakel", body, new Vector3(t == "a" ? -25 : t == "b" ? 0 : 25, t == "b" ? 2 : 5, 0));
            for (int i = 1; i < 5; i++) joint = Obj(t + "_joint" + i, joint, Vector3.zero);
            Obj("schild", Obj(t + "_tentakel_spitze", joint, Vector3.zero, typeof(MeshRenderer), typeof(FourthBossCollider)), new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        }
        GameObject head = Obj("kopf", Obj("koerper", body, Vector3.zero), Vector3.zero);
        Obj("schild", Obj("auge", head, new Vector3(0, 8, 0), typeof(MeshRenderer)), new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        Obj("drone", head, Vector3.zero, typeof(DroneBehaviour), typeof(FourthBoss)).GetComponent<DroneBehaviour>().enabled = false;
    }

    // World 5: FifthBoss starts LevelFiveBoss on the head "kopf_fifthboss", whose DroneBehaviour is
    // added after what init reads: the tentacles (FifthBossTenti with its "schild", below its "_01"
    // arm) and the body zone (FifthBossCollider), out of the frog's reach. "Bauchplatz" bursts when
    // it dies. The hit, freeze and die clips are on the layers that init gives them.
    static void FifthBoss(GameObject root)
    {
        GameObject body = Obj("endgegner_05_ani", root, Vector3.zero, typeof(Animation));
        foreach (string c in new[] { "treffer1", "treffer2", "still", "freeze", "die", "bodyhinten" }) Clip(body, c, 1f);
        GameObject head = Obj("kopf_fifthboss", Obj("koerper", Obj("root_alien", body, Vector3.zero), Vector3.zero), new Vector3(0, 6, 0), typeof(FifthBoss));
        Obj("schild", head, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        foreach (string t in new[] { "t_links_unten", "t_rechts_unten", "t_links_oben", "t_rechts_oben" })
        {
            GameObject tip = Obj(t + (t == "t_links_oben" ? "_spitze_thing" : "_spitze"), Obj("joint", Obj(t + "_01", body, new Vector3(t.Contains("links") ? -22 : 22, t.Contains("unten") ? 8 : 14, 0)), Vector3.zero), Vector3.zero, typeof(MeshRenderer), typeof(FifthBossTenti));
            Obj("schild", tip, new Vector3(0, 0, -1), typeof(MeshRenderer), typeof(AnimateMe));
        }
        Obj("bauch", body, new Vector3(0, 10, 0), typeof(FifthBossCollider));
        Clip(Obj("Bauchplatz", body, Vector3.zero), "end_endgegner_01", 1f);
        head.AddComponent<DroneBehaviour>();
    }

    // The final boss: after world 5's last but one marker the container stops where "LastEnemy"
    // releases it; "AdamsLaser" plays its laser clips, its beams (LaserCollider) where the boss
    // fires them (abstract y 31), out of the frog's reach until the clips sweep them down; the
    // fireworks of the ending copy "feuerwerk".
    static void FinalBoss(GameObject welt)
    {
        float x = MarkerX(5, 6) + 75;
        Obj("Stopper", Spawner(welt, "LastEnemy", x), new Vector3(11, 0, 0), typeof(Stopper));
        GameObject laser = Obj("AdamsLaser", welt, new Vector3(x, 0, 0), typeof(Animation));
        Obj("laser_links", laser, new Vector3(-15, 31, 0), typeof(MeshRenderer), typeof(LaserCollider));
        Obj("laser_rechts", laser, new Vector3(15, 31, 0), typeof(MeshRenderer), typeof(LaserCollider));
        // "shoot" sweeps both beams straight down past the frog's row (abstract y -14) on either side
        // of the middle, "shootdiag" across the middle; "shootmove" brings them down at the sides and
        // then in, short of the middle.
        foreach (var (clip, xs, ys) in new[] {
            ("shoot", new[] { new Keyframe(0, 15), new Keyframe(2, 15) }, new[] { new Keyframe(0, 31), new Keyframe(2, -25) }),
            ("shootdiag", new[] { new Keyframe(0, 15), new Keyframe(2, -15) }, new[] { new Keyframe(0, 31), new Keyframe(2, -25) }),
            ("shootmove", new[] { new Keyframe(1, 40), new Keyframe(3, 12) }, new[] { new Keyframe(0, 31), new Keyframe(1, -20) }) })
        {
            AnimationClip c = Clip(laser, clip, xs[1].time)[clip].clip;
            foreach (var (beam, side) in new[] { ("laser_links", -1), ("laser_rechts", 1) })
            {
                c.SetCurve(beam, typeof(Transform), "localPosition.x", new AnimationCurve(xs.Select(k => new Keyframe(k.time, k.value * side)).ToArray()));
                c.SetCurve(beam, typeof(Transform), "localPosition.y", new AnimationCurve(ys));
            }
        }
        GameObject fireworks = Obj("Fireworks", welt, new Vector3(x, 0, 0), typeof(Fireworks));
        fireworks.GetComponent<Fireworks>().fireworks = Obj("feuerwerk", fireworks, new Vector3(0, -100, 0), typeof(MeshRenderer)).transform;
    }

    // The burning ("OIl_Fire") of the boss and of its place.
    static void Fire(GameObject parent)
    {
        Obj("flames", Obj("OIl_Fire", parent, Vector3.zero, typeof(Light)), Vector3.zero, typeof(ParticleEmitter));
    }
}
