/*
 * Boots the game fresh or from a saved run and drives the main menu with taps, key presses and
 * drags. The tests check which videos play, which Menu screen flags are up, how options persist in
 * PlayerPrefs across a second boot, how pausing stops game time and timers, and what the credits
 * unlock. Screen flags are read by reflection from Menu's static bool fields, so each InlineData
 * name must match a public static field exactly, or GetField returns null and the test fails. Taps
 * on GUI items aim at the centre of their drawn rect.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Boot, the main menu, options, pause and resume, credits and achievements (design.md jobs 1-4).
public class StartTests
{
    [Fact]
    public void AFirstRunPlaysTheLogoAndTheIntroThenStartsANewGame()
    {
        Host.Boot();
        // A first run plays the logo and then the intro, and goes straight into a new game with no
        // menu.
        Assert.Equal(new[] { "logoanimation_ipad.mp4", "intro.mp4" }, Handheld.played.ToArray());
        Assert.Equal("main", Application.loadedLevelName);
        Assert.True(Globals.firstTime);
        Assert.False(Menu.showMainMenu);
    }

    [Fact]
    public void ALaterRunShowsTheMainMenuOverThePausedGame()
    {
        Host.BootSaved();
        // With a save, only the logo plays and the menu opens over a paused game.
        Assert.Equal(new[] { "logoanimation_ipad.mp4" }, Handheld.played.ToArray());
        Assert.True(Menu.showMainMenu);
        Assert.True(Globals.paused);
        Host.Find("newGameTex");
    }

    [Theory]
    [InlineData("newGameTex", "showConfirmation", "noTex")]
    [InlineData("fbTex", "showFBConfirmation", "cancelTex")]
    [InlineData("twitterTex", "showTwitterConfirmation", "cancelTex")]
    public void EachConfirmationOpensAndItsCancelReturns(string button, string screen, string cancel)
    {
        Host.BootSaved();
        Host.Tap(button);
        Assert.True((bool)typeof(Menu).GetField(screen).GetValue(null));
        Host.Tap(cancel);
        Assert.True(Menu.showMainMenu);
        Assert.False((bool)typeof(Menu).GetField(screen).GetValue(null));
    }

    [Theory]
    [InlineData("mapTex", "showMap")]
    [InlineData("optionsTex", "showOptionsMenu")]
    [InlineData("highscoreTex", "showHighscore")]
    [InlineData("creditsTex", "showCredits")]
    [InlineData("achievementsTex", "showAchievements")]
    public void EachMainMenuButtonOpensItsScreenAndEscapeReturns(string button, string screen)
    {
        Host.BootSaved();
        Host.Tap(button);
        Assert.False(Menu.showMainMenu);
        Assert.True((bool)typeof(Menu).GetField(screen).GetValue(null));
        Host.Do("key escape");
        Assert.True(Menu.showMainMenu);
        Assert.False((bool)typeof(Menu).GetField(screen).GetValue(null));
    }

    [Fact]
    public void TheBackButtonReturnsToTheMainMenu()
    {
        Host.BootSaved();
        Host.Tap("optionsTex");
        Host.Tap("backTex");
        Assert.True(Menu.showMainMenu);
        Assert.False(Menu.showOptionsMenu);
    }

    [Fact]
    public void OptionsToggleAreSavedAndReadBackAtTheNextStart()
    {
        // BootSaved returns the saved prefs, which Host.Boot reuses below to start again from the
        // same save.
        string prefs = Host.BootSaved();
        Assert.True(Globals.musicEnabled && Globals.sfxEnabled && Globals.subEnabled && Globals.vibEnabled);
        Host.Tap("optionsTex");
        Drawn[] toggles = GUI.screen.Where(d => d.kind.StartsWith("toggle")).ToArray();
        Assert.Equal(4, toggles.Length);
        foreach (Drawn t in toggles)
            Host.Do("tap " + (int)(t.rect.x + t.rect.width / 2) + " " + (int)(t.rect.y + t.rect.height / 2));
        Assert.False(Globals.musicEnabled || Globals.sfxEnabled || Globals.subEnabled || Globals.vibEnabled);
        // The music option is stored as an int, with 0 for off.
        Assert.Equal(0, PlayerPrefs.GetInt("music"));

        Host.Boot(prefs);
        Assert.False(Globals.musicEnabled || Globals.sfxEnabled || Globals.subEnabled || Globals.vibEnabled);
    }

    [Fact]
    public void TheOptionsPanelIsDrawnUnderItsToggles()
    {
        Host.BootSaved();
        Host.Tap("optionsTex");
        // Draw order stands for stacking here: the first toggle must come after bgTex in
        // GUI.screen to be drawn over it, and Program.Screen() supplies the screen dump as the
        // failure message.
        Assert.True(GUI.screen.FindIndex(d => d.kind.StartsWith("toggle")) > GUI.screen.IndexOf(Host.Find("bgTex")), Program.Screen());
    }

    [Fact]
    public void ThePauseButtonPausesAndContinueResumes()
    {
        Host.BootSaved();
        // A multiplier's timer waits while the game is paused, and runs out in play.
        TimerThing timer = Multiplyers.getInstance().map[0].timer;
        Host.Do("frames 10");
        Assert.Contains(timer, TimerList.getInstance().timers);
        Host.Tap("contGameTex");
        // Once play resumes, the timer runs out and leaves the list, unlike during the ten paused
        // frames before.
        Assert.DoesNotContain(timer, TimerList.getInstance().timers);
        Assert.False(Globals.paused);
        Assert.True(Globals.getSmoothDeltaTime() > 0);
        Assert.False(Menu.showMainMenu);

        // The pause button is the button drawn at (5, 5); the tap lands 10 pixels inside it.
        Drawn pause = GUI.screen.First(d => d.kind == "button" && d.rect.x == 5 && d.rect.y == 5);
        Host.Do("tap " + (int)(pause.rect.x + 10) + " " + (int)(pause.rect.y + 10));
        Assert.True(Globals.paused);
        Assert.Equal(0, Globals.getSmoothDeltaTime());
        Assert.True(Menu.showMainMenu);

        Host.Tap("contGameTex");
        Assert.False(Globals.paused);
    }

    [Fact]
    public void ATimerMadeWhileTheGameIsPausedRunsOutOnTimeAfterContinue()
    {
        Host.BootSaved();
        bool fired = false;
        // A one-second timer made while the game is paused must still fire within 30 frames of
        // play.
        TimerList.getInstance().newTimer(CallableAdapter.FromAction(() => fired = true), 1f);
        Host.Tap("contGameTex");
        Host.Do("frames 30");
        Assert.True(fired);
    }

    [Fact]
    public void TheCreditsOpenWithTheirAchievementAndScrollAndTheListShowsTheAchievements()
    {
        Host.BootSaved();
        Host.Tap("creditsTex");
        Assert.True(Achievements.getInstance().getAchievement("36").state);
        Assert.Contains(GUI.screen, d => d.texture == "Textures/achievement_36");
        float top = Host.Find("creditsTex").rect.y;
        Host.Do("drag 600 500 600 200 10");
        // Dragging up by 300 pixels over 10 steps scrolls the credits, so their top y falls.
        Assert.True(Host.Find("creditsTex").rect.y < top);
        Host.Do("key escape");
        Host.Tap("achievementsTex");
        Assert.True(GUI.screen.Count(d => d.kind == "label") > 10, Program.Screen());
    }

    [Fact]
    public void EffectsSwitchedOffStopTheAchievementSound()
    {
        Host.BootSaved();
        Host.Tap("creditsTex");
        // The achievement sound plays from the AudioSource on the GUIFuck object.
        AudioSource achievement = GameObject.Find("GUIFuck").audio;
        Assert.True(achievement.isPlaying);
        Host.Do("key escape");
        Host.Tap("optionsTex");
        // The second toggle drawn is the one tested as the effects switch.
        Rect sfx = GUI.screen.Where(d => d.kind.StartsWith("toggle")).ElementAt(1).rect;
        Host.Do("tap " + (int)(sfx.x + sfx.width / 2) + " " + (int)(sfx.y + sfx.height / 2));
        Assert.False(Globals.sfxEnabled);
        Assert.False(achievement.isPlaying);
    }
}
