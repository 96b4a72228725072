using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Squadrons flying in formation (design.md job 11): SquadroneCoordinator.
public class SquadronTests
{
    // Each drone keeps its place in the formation relative to the others.
    static bool InFormation(SquadroneCoordinator c)
    {
        return c.squadron.All(a => c.squadron.All(b => Vector2.Distance(a.coordinates - b.coordinates, a.squadronePosition - b.squadronePosition) < 1));
    }

    // A pull from the frog (at 481, 409) sends the tongue the mirrored way, 0.234 units a pixel,
    // 1.8 units short: the pull that sends it to this drone.
    static void Shoot(Drone d)
    {
        Vector2 r = d.coordinates - Frogo.getMe().coordinates;
        Host.Do("drag 481 409 " + (int)(481 - r.x / 0.234f) + " " + (int)(409 + (r.y + 1.8f) / 0.234f) + " 3");
    }

    [Fact]
    public void AWorld01SquadronFliesInFormationKeepsItWhenOneIsEatenAndDivesAtTheFrog()
    {
        UnityEngine.Random.seed = 1;
        Host.BootSaved("01", "02");
        Host.Tap("contGameTex");
        // DroneSpawner_71 releases three drones in a delta, which sweep to the left first.
        SquadroneCoordinator c = SquadroneCoordinator.getInstance("DroneSpawner_71");
        Assert.True(Host.Until(() => c.squadron.Count == 3));
        float x = c.squadron[0].coordinates.x;
        Host.Do("frames 60");
        Assert.True(InFormation(c) && c.squadron[0].coordinates.x < x - 10);
        for (int i = 0; i < 5 && c.squadron.Count == 3; i++) Shoot(c.squadron[2]);
        Assert.Equal(2, c.squadron.Count);
        Host.Do("frames 30");
        Assert.True(InFormation(c));
        Assert.True(Host.Until(() => DroneList.elements.OfType<SquadroneSuicideBomber>().Any(d => d.getState() == "attackAnimation")));
    }

    // n drones of one squadron as its spawner releases them, all at the spawn point (on the Boeing's
    // plane, where a world unit is an abstract one).
    static SquadroneSuicideBomber[] Squadron<T>(int n, string spawner) where T : SquadroneSuicideBomber, new()
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            GameObject g = new GameObject("drone");
            g.transform.position = new Vector3(0, 0, 50);
            new GameObject("sprite", typeof(MeshRenderer)).transform.parent = g.transform;
            T d = new T();
            d.spawnerName = spawner;
            d.init(g);
            return (SquadroneSuicideBomber)d;
        }).ToArray();
    }

    [Fact]
    public void TheLeaderFollowsItselfAndAFollowerOfADeadDroneFollowsTheLivingOneBeforeIt()
    {
        Host.Boot();
        SquadroneSuicideBomber[] s = Squadron<SquadroneSuicideBomberWiese2>(3, "DroneSpawner_77");
        Assert.Equal(new[] { s[0], s[0], s[1] }, s.Select(d => d.predecessor));
        Assert.All(s, d => Assert.Equal("moveSquadron", d.getState()));
        s[1].dieHard();
        Assert.Same(s[0], s[2].predecessor);
        s[0].dieHard();
        Assert.Same(s[2], s[2].predecessor);
        Assert.Equal(new[] { s[2] }, SquadroneCoordinator.getInstance("DroneSpawner_77").squadron);
    }

    [Fact]
    public void EachDroneStartsAtItsPlaceInItsPatternsFormationBehindTheLeader()
    {
        Host.Boot();
        Vector2 d = SquadroneCoordinator.getInstance("DroneSpawner_99").interDroneDistance;
        Vector2[] Places(SquadroneSuicideBomber[] s) { return s.Select(x => (Vector2)x.gameObject.transform.position).ToArray(); }
        Assert.Equal(new[] { Vector2.zero, new Vector2(d.x, d.y), new Vector2(d.x, -d.y), new Vector2(2 * d.x, 0) },
            Places(Squadron<SquadroneSuicideBomberWiese6>(4, "DroneSpawner_99")));
        Assert.Equal(new[] { Vector2.zero, d, 2 * d }, Places(Squadron<SquadroneSuicideBomberWiese4>(3, "DroneSpawner_124")));
        Assert.Equal(new[] { Vector2.zero, new Vector2(d.x, 0), new Vector2(2 * d.x, 0) }, Places(Squadron<SquadroneSuicideBomberWiese2>(3, "DroneSpawner_77")));
    }
}
