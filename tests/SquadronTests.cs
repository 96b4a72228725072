using System.Linq;
using UnityEngine;
using Xunit;

// Squadrons flying in formation (job 11): SquadroneCoordinator.
public class SquadronTests
{
    // n drones of one squadron as its spawner releases them, all at the spawn point (the origin).
    static SquadroneSuicideBomber[] Squadron<T>(int n, string spawner) where T : SquadroneSuicideBomber, new()
    {
        return Enumerable.Range(0, n).Select(i =>
        {
            GameObject g = new GameObject("drone");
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
        Fresh.Start();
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
        Fresh.Start();
        Vector2 d = SquadroneCoordinator.getInstance("DroneSpawner_99").interDroneDistance;
        Vector2[] Places(SquadroneSuicideBomber[] s) { return s.Select(x => (Vector2)x.gameObject.transform.position).ToArray(); }
        Assert.Equal(new[] { Vector2.zero, new Vector2(d.x, d.y), new Vector2(d.x, -d.y), new Vector2(2 * d.x, 0) },
            Places(Squadron<SquadroneSuicideBomberWiese6>(4, "DroneSpawner_99")));
        Assert.Equal(new[] { Vector2.zero, d, 2 * d }, Places(Squadron<SquadroneSuicideBomberWiese4>(3, "DroneSpawner_124")));
        Assert.Equal(new[] { Vector2.zero, new Vector2(d.x, 0), new Vector2(2 * d.x, 0) }, Places(Squadron<SquadroneSuicideBomberWiese2>(3, "DroneSpawner_77")));
    }
}
