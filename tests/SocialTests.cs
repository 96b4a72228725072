/*
 * Boots a saved game whose best scores add up to 1500, then drives the highscore screen and the
 * Facebook and Twitter share flows by tapping named textures. The tests check the digits drawn,
 * the posted score, the unlocked achievement and the success or error panels. Each share test taps
 * a network button and then highscoreOkTex, which confirms the share. One test builds the
 * highscore list and its display by hand to check that they run in either start order.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The highscore screen, Facebook and Twitter sharing on the plug-ins' stand-ins (design.md job 22).
public class SocialTests
{
    // A later run with best scores of 1200 in world 00 and 300 in world 02: 1500 over all worlds.
    static void Boot()
    {
        Host.BootSaved();
        // Set after BootSaved so they replace the loaded stats; 1200 + 300 gives the 1500 the
        // tests expect.
        Globals.worldStats["world00"]["bestHighscore"] = 1200L;
        Globals.worldStats["world02"]["bestHighscore"] = 300L;
    }

    [Fact]
    public void TheHighscoreScreenShowsTheBestScoreAndLogsInToTheFriendsList()
    {
        Boot();
        Host.Tap("highscoreTex");
        // Digits are drawn as textures named tex plus a digit, so stripping the prefix in draw
        // order yields the eight-digit, zero-padded 1500.
        Assert.Equal("00001500", string.Concat(GUI.screen.Where(d => d.kind == "guitexture" && d.texture.StartsWith("tex")).Select(d => d.texture.Substring(3))));
        Host.Tap("fbLoginButton");
        Assert.True(SocialStuff.getInstance().reauthorized);
        Host.Find("noFriendsTex");
        Host.Find("fbInviteButton");
    }

    // Unity starts a scene's behaviours in no set order: here the list starts before the display
    // has built the highscore digits, and the GUI runs with no screen open.
    [Fact]
    public void TheHighscoreListStartedBeforeItsDisplayRunsTheGUIWithoutErrors()
    {
        Fresh.Start();
        // The list is made before the Highscore object and its digit textures exist, which gives
        // the start order under test.
        Scenes.Obj("GUIFuck", null, typeof(HighscoreList));
        GameObject hs = Scenes.Obj("Highscore", null, typeof(HighscoreBehaviour));
        foreach (string n in "hs01 hs02 hs03 hs04 hs05 hs06 hs07 hs08 multi01 multi02 hsbegin hsend multiX multibegin multiend".Split(' '))
            Scenes.Obj(n, hs, typeof(GUITexture));
        Scenes.Obj("multiSparkle", hs, typeof(GUITexture), typeof(Sparkle));
        // Two frames let every Start run and the GUI draw at least once; any error logged
        // meanwhile would land in Debug.errors.
        Player.Frames(2);
        Assert.Empty(Debug.errors);
    }

    [Fact]
    public void SharingOnFacebookPostsTheBestScoreUnlocksItsAchievementAndListsIt()
    {
        Boot();
        Host.Tap("fbTex");
        Host.Tap("highscoreOkTex");
        Assert.Equal(1500, Facebook.instance.scores[Facebook.userId]);
        Assert.True(Achievements.getInstance().getAchievement("37").state);
        Host.Find("successTex");
        Host.Do("frames 60");
        // After 60 frames the friends list is drawn; joining all labels with | makes a name
        // followed by its score read as name|1500.
        Assert.Contains(Facebook.userName + "|1500", string.Join("|", GUI.screen.Where(d => d.kind == "label").Select(d => d.text)));
    }

    [Fact]
    public void SharingOnTwitterLogsInAndPostsTheBestScore()
    {
        Boot();
        Host.Tap("twitterTex");
        Host.Tap("highscoreOkTex");
        Assert.Contains("highscore of 1500 ", Assert.Single(TwitterAndroid.posts));
        Host.Find("successTex");
    }

    [Theory]
    [InlineData("fbTex")]
    [InlineData("twitterTex")]
    public void ARefusedLoginShowsTheErrorPanel(string button)
    {
        Boot();
        // Both flags are set so that either theory case meets a refused login.
        FacebookAndroid.refuseLogin = TwitterAndroid.refuseLogin = true;
        Host.Tap(button);
        Host.Tap("highscoreOkTex");
        Host.Find("errorTex");
        Assert.Empty(TwitterAndroid.posts);
        Assert.Empty(Facebook.instance.scores);
    }

    [Fact]
    public void EachTwitterSharePostsOnceAfterRefusedLogins()
    {
        Boot();
        TwitterAndroid.refuseLogin = true;
        SocialStuff.getInstance().shareOnTwitter();
        SocialStuff.getInstance().shareOnTwitter();
        TwitterAndroid.refuseLogin = false;
        SocialStuff.getInstance().shareOnTwitter();
        // The two refused attempts leave nothing pending, so the accepted login that follows posts
        // just once.
        Assert.Single(TwitterAndroid.posts);
    }
}
