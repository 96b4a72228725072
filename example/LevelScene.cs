using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

// What the level needs in the main scene: the enemies' templates ("Adams..."), the placed spawners
// with their spawn points, the stoppers, the hazards, the bomb panel and the bosses' health bar.
public static partial class Scenes
{
    // The templates that SpawnerProperties finds as "Adams" + name (the tutorial's are in PlayScene).
    static readonly string[] templates = ("Drone WaspBoss SuicideBomber SuicideBomberKanalisation SuicideBomberKanalisationBomb "
        + "SuicideBomberWueste SuicideBomberWald SuicideBomberWabenhoehle Fly Fly2 Dragonfly Spider BumbleBeeBoss BumbleBee "
        + "BumbleBee2 BumbleBee3 BumbleBee4 BumbleBee5 Wasp Wasp2 Wasp3 Wasp4 Wasp5 TwoFaceBoss TwoFace TwoFace2 TwoFace3 "
        + "ThirdBossProjectile FourthBossProjectile DroneProjectile BigMouthBoss BigMouth1 BigMouth2 AlienBeeBoss AlienBee1 "
        + "AlienBee2 BrainBeeBoss BrainBee1 IntermediateEnemyProjectile AlienEndBoss SquadroneSuicideBomberWiese "
        + "SquadroneSuicideBomberKanalisation SquadroneSuicideBomberWueste SquadroneSuicideBomberWald SquadroneSuicideBomberWabe "
        + "Motte Muecke Marienkaefer Firefly").Split(' ');

    // The placed spawners of worlds 01 and 02, as SpawnerProperties names them ("Fly_09-22" is Fly_09
    // to Fly_22), dealt out in turn over the world's levels from the given one (the squadrons come
    // after the first) but its last (the world's end). The bosses' and the intermediate enemies'
    // spawners are not here.
    static readonly (int world, int from, string[] names)[] spawners = {
        (1, 0, new[] { "Fly_01-07", "SuicideBomber_01-09", "Marienkaefer_01-06", "Fly_09-22", "Dragonfly_01-09", "Spider_01-02" }),
        (1, 1, new[] { "DroneSpawner_50-54", "DroneSpawner_56-65", "DroneSpawner_71-84", "DroneSpawner_87-106", "DroneSpawner_108-119",
            "DroneSpawner_121-128", "DroneSpawner_131", "DroneSpawner_133-145" }),
        (2, 0, new[] { "Fly_Kanalisation_01", "DroneSpawnerKanalisation_Bomb", "Fly_Kanalisation_02-10", "MueckeKanalisation_01-07",
            "SpinneKanalisation_21", "SpinneKanalisation_24-32" }) };

    static void Level(GameObject main)
    {
        // The river's colour in worlds 02 to 05 (sewer, desert, forest, hive).
        MovingContainerBehaviour mc = main.transform.Find("MovingContainer").GetComponent<MovingContainerBehaviour>();
        mc.colorWorld = new[] { new Color32(120, 140, 80, 255), new Color32(230, 200, 120, 255), new Color32(60, 120, 60, 255),
            new Color32(240, 170, 40, 255) };

        foreach (string t in templates) Template(t);
        foreach (var group in spawners)
        {
            string[] names = group.names.SelectMany(Names).ToArray();
            int[] l = levels[group.world].Skip(group.from).Take(levels[group.world].Length - 1 - group.from).ToArray();
            int perLevel = (names.Length + l.Length - 1) / l.Length;
            for (int k = 0; k < names.Length; k++)
                Spawner(main, names[k], MarkerX(group.world, l[k % l.Length]) + 20 + 110 * (k / l.Length) / perLevel);
        }
        // A world's music starts at its first marker, and its second marker hands on to the next tune
        // (the stoppers before the bosses are in BossScene).
        for (int w = 0; w <= 5; w++)
        {
            int[] l = levels[w];
            for (int i = 0; i < 2; i++)
                Audio(GameObject.Find("LevelMarker_" + w.ToString("00") + "_" + l[i].ToString("00")), "music_" + w + "_" + i, 100f);
        }

        // World 02: fire steam that burns on and off, and sewage.
        GameObject fire = Obj("FireSteam", main, new Vector3(MarkerX(2, 2) + 100, -10, 0), typeof(FireBehaviour));
        Obj("Steam", fire, Vector3.zero, typeof(ParticleEmitter), typeof(MaxParticleSizeNew));
        Obj("Abwasser", main, new Vector3(MarkerX(2, 3) + 40, -10, 0), typeof(AbwasserBehaviour));

        // The bomb panel that BombPanelSet copies under the frog, with the bomb it hands to the tongue;
        // its shock stays with the panel, which goes back to the pool (a destroyTime of 0).
        GameObject panel = Obj("BombPanel", mc.gameObject, new Vector3(0, -100, -1), typeof(MeshRenderer), typeof(BombPanel));
        Obj("shock", panel, Vector3.zero, typeof(Detonator)).GetComponent<Detonator>().destroyTime = 0;
        Obj("AdamsBomb", panel, Vector3.zero, typeof(MeshRenderer), typeof(Bomb), typeof(Detonator));

        // The health bar that the bosses copy.
        GameObject bar = Obj("HealthbarFrame", main, new Vector3(0, -100, 0), typeof(MeshRenderer), typeof(HealthbarBehaviour));
        Obj("HealthbarFill", bar, Vector3.zero, typeof(MeshRenderer));
    }

    // An enemy's template "Adams" + name in "Enemies": its first child holds the drone's behaviour,
    // sprite and renderer; a bomber carries a "bomb".
    public static GameObject Template(string name)
    {
        GameObject t = Obj("Adams" + name, GameObject.Find("Enemies"), Vector3.zero);
        GameObject sprite = Obj(name, t, Vector3.zero, typeof(MeshRenderer), typeof(AnimateMe), typeof(DroneBehaviour));
        // An intermediate enemy's sprite has a second material, its tint; the shielded ones hold their shield.
        if (Regex.IsMatch(name, "Boss|BumbleBee|Wasp|TwoFace|BigMouth|AlienBee|BrainBee")) sprite.renderer.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        if (Regex.IsMatch(name, "TwoFace|BigMouth|AlienBee|BrainBee|AlienEndBoss")) Obj("shield", sprite, Vector3.zero, typeof(MeshRenderer), typeof(AnimateMe));
        if (name.Contains("SuicideBomber")) Obj("bomb", t, Vector3.zero, typeof(MeshRenderer));
        return t;
    }

    // A spawner: when the container reaches it, it releases its enemies at its "SpawnLoc", up in
    // the view ahead of the frog.
    public static GameObject Spawner(GameObject parent, string name, float x)
    {
        GameObject s = Obj(name, parent, new Vector3(x, 0, 0), typeof(MeshRenderer), typeof(Spawner));
        s.renderer.enabled = false;
        Obj("SpawnLoc", s, new Vector3(10, 6, -1));
        return s;
    }

    // "Fly_09-22" gives Fly_09 to Fly_22, numbered as wide as the first.
    static string[] Names(string group)
    {
        Match m = Regex.Match(group, @"^(.*_)(\d+)-(\d+)$");
        if (!m.Success) return new[] { group };
        int a = int.Parse(m.Groups[2].Value), b = int.Parse(m.Groups[3].Value);
        return Enumerable.Range(a, b - a + 1).Select(i => m.Groups[1].Value + i.ToString(new string('0', m.Groups[2].Value.Length))).ToArray();
    }
}
