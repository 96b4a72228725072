using UnityEngine;
using Xunit;

// Jobs that need no scene: achievements on their events, saved; world stats and the score.
public class ProgressTests
{
    // The two behaviours whose Awake these jobs rest on: Globals (the world stats) and GUIFuck (the
    // GUI object that an achievement's popup shows).
    static void Awake()
    {
        new GameObject("GUIFuck").AddComponent<GUIFuck>();
        new GameObject("Globals").AddComponent<Globals>();
    }

    [Fact]
    public void AchievementsUnlockOnTheirEventsAndAreSaved()
    {
        Fresh.Start();
        Awake();
        Achievements achievements = Achievements.getInstance();
        for (int i = 0; i < 9; i++) Observer.getInstance().fireEvent("eatenemy");
        Assert.False(achievements.getAchievement("03").state);
        Observer.getInstance().fireEvent("eatenemy");
        Assert.True(achievements.getAchievement("03").state);
        Assert.Equal(10, achievements.getAchievement("15").gots);

        Observer.getInstance().fireEvent("gamecomplete");
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_11state"));
        Assert.Equal(1, PlayerPrefs.GetInt("achievement_03state"));

        // A later run reads them back.
        string prefs = PlayerPrefs.path;
        Fresh.Start(prefs);
        Awake();
        Assert.True(Achievements.getInstance().getAchievement("12").state);
        Assert.Equal(10, Achievements.getInstance().getAchievement("15").gots);
    }

    [Fact]
    public void AStreakBrokenByAHitStartsAgain()
    {
        Fresh.Start();
        Awake();
        Achievements achievements = Achievements.getInstance();
        for (int i = 0; i < 9; i++) Observer.getInstance().fireEvent("eatenemy");
        Observer.getInstance().fireEvent("hit");
        Observer.getInstance().fireEvent("eatenemy");
        Assert.False(achievements.getAchievement("03").state);
    }

    [Fact]
    public void WorldStatsAreReadFromPrefsAndTheScoreSumsTheWorlds()
    {
        Fresh.Start();
        Awake();
        PlayerPrefs.SetString("worldStats", "{\"world00\":{\"bestHighscore\":100,\"highscore\":40,\"enabled\":1},"
            + "\"world02\":{\"bestHighscore\":200,\"highscore\":0,\"enabled\":1},"
            + "\"world03\":{\"bestHighscore\":300,\"highscore\":7,\"enabled\":1},"
            + "\"world04\":{\"bestHighscore\":0,\"highscore\":0,\"enabled\":0},"
            + "\"world05\":{\"bestHighscore\":5,\"highscore\":0,\"enabled\":0}}");
        Globals.loadWorldStats();
        Globals.currentWorld = "03";
        // The best of the worlds before (01 shares 00's score) plus the current world's running score.
        Assert.Equal(100 + 200 + 7, Globals.getHighscore());
        Assert.Equal(100 + 200 + 300 + 0 + 5, Globals.getMaxHighscore());
        Globals.currentWorld = "01";
        Assert.Equal(40, Globals.getHighscore());
    }

    [Fact]
    public void ANewGameResetsTheWorldStats()
    {
        Fresh.Start();
        Awake();
        PlayerPrefs.SetString("worldStats", "{\"world00\":{\"bestHighscore\":100,\"highscore\":40,\"enabled\":1}}");
        Globals.loadWorldStats(true);
        Globals.currentWorld = "00";
        Assert.Equal(0, Globals.getHighscore());
        Assert.Equal(0, Globals.getMaxHighscore());
    }
}
