/*
 * Covers the tutorials of four scenes, the music object that lasts across scenes, and the rating
 * window with its stars and link buttons. Each test starts on the main menu with the fresh save
 * the GameTest constructor gives, and Open reaches the other scenes through the game's own
 * buttons.
 */
using TalroDor.VSRATE;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>Opens the scene whose tutorial is tested, through the game's buttons.</summary>
    static void Open(string scene)
    {
        // The main menu needs no steps, since a fresh save starts there; the launch pad is reached
        // through Launch, and Upgrades and Missions through the hangar's buttons.
        if (scene == "MainMenu") return;
        if (scene == "shuttleLevel") { Launch(); return; }
        ToHangar();
        if (scene == "Upgrades") Game.Tap("ToUpgrade");
        if (scene == "Missions") Game.Tap("Buy");
        Game.Run(3);
    }

    [Theory]
    [InlineData("MainMenu", "tutorMenu", 2)]
    [InlineData("Upgrades", "tutorUpgrade", 5)]
    [InlineData("Missions", "tutorMissions", 2)]
    [InlineData("shuttleLevel", "tutorGameplay", 7)]
    public void Job20_TutorialShowsItsTipsInTurnThenStaysHidden(string scene, string seenKey, int tips)
    {
        // The first tap must change the tip; taps up to the tip count must close the tutorial and
        // save its seen key, so reloading the scene keeps it hidden.
        Open(scene);
        var first = Game.Label("TutorText");
        Game.Tap("TutorNext");
        Assert.NotEqual(first, Game.Label("TutorText"));
        for (int i = 1; i < tips; i++) Game.Tap("TutorNext");
        Assert.Null(Game.Find("Tutor"));
        Assert.Equal("true", PlayerPrefs.GetString(seenKey));
        Game.Load(scene);
        Assert.Null(Game.Find("Tutor"));
    }

    [Fact]
    public void TutorialCloseHidesItAtOnceAndMarksItSeen()
    {
        Game.Tap("TutorClose");
        Assert.Null(Game.Find("Tutor"));
        Assert.Equal("true", PlayerPrefs.GetString("tutorMenu"));
    }

    [Fact]
    public void Job21_OneLoopingMusicObjectLastsAcrossScenesAtTheSavedVolume()
    {
        var music = NTMusic.instance;
        Assert.True(music.audio.isPlaying && music.audio.loop);
        // The default volume is 0.5; setting 1.5 must be clamped to 1, both in the saved setting
        // and on the audio source.
        Assert.Equal(0.5f, music.audio.volume);
        ToHangar();
        Assert.Same(music, NTMusic.instance);
        Assert.True(music.audio.isPlaying);
        NTMusic.volume = 1.5f;
        Assert.Equal(1f, PlayerPrefs.GetFloat("music_volume"));
        Assert.Equal(1f, music.audio.volume);
    }

    [Fact]
    public void MusicWithAnotherClipReplacesTheOldAndPlayResumesAPause()
    {
        var old = NTMusic.instance;
        // A second music object with a different clip must take over within two frames and destroy
        // the old one; == null is used because a destroyed Unity object compares equal to null.
        var other = new GameObject("OtherMusic").AddComponent<NTMusic>();
        other.audio.clip = new AudioClip();
        Game.Run(2);
        Assert.Same(other, NTMusic.instance);
        Assert.True(old == null);
        other.Pause();
        Assert.False(other.audio.isPlaying);
        other.Play();
        Assert.True(other.audio.isPlaying);
        other.Stop();
        Assert.False(NTMusic.playing);
    }

    [Fact]
    public void Job25_RatingWindowTogglesLightsStarsAndOpensItsLinks()
    {
        int rated = -1;
        StarsManager.onNewratingEvent += star => rated = star;
        Game.Tap("RatingToggle");
        Game.Run(1);
        Assert.NotNull(Game.Find("RatingWindow"));
        Assert.Equal("Hide Rating Windows", Game.Label("RatingToggleLabel"));
        Game.Tap("Star2");
        Assert.Equal(2, rated);
        // After tapping Star2, the event must report 2, stars 0 to 2 must be at full alpha, and
        // stars 3 and 4 must be at 0.
        Assert.Equal(new[] { 1f, 1f, 1f, 0f, 0f }, System.Array.ConvertAll(new[] { 0, 1, 2, 3, 4 }, i => Game.Find("Star" + i).GetComponent<Image>().color.a));
        Game.Tap("WindowRateUs");
        Assert.Equal("market://details?id=" + Application.bundleIdentifier, Application.lastURL);
        Game.Tap("SendEmail");
        Assert.StartsWith("mailto:", Application.lastURL);
        // The overlay's raycast filter must refuse a hit at the screen origin when no camera is
        // given.
        Assert.False(Game.Find("Overlay").GetComponent<GraphicIgnoreRaycast>().IsRaycastLocationValid(Vector2.zero, null));
        Game.Tap("CloseRating");
        Game.Run(1);
        Assert.Null(Game.Find("RatingWindow"));
        Assert.Equal("Show Rating Windows", Game.Label("RatingToggleLabel"));
    }

    [Fact]
    public void Job26_FreeGamesSearchesThePublisherOfTheBundleAndRateUsOpensThisApp()
    {
        Game.Tap("FreeGames");
        // Free games must open a store search for the bundle's publisher, and rate us must open
        // this app's store page.
        Assert.Equal("market://search?q=pub:Publisher+Alpha", Application.lastURL);
        Game.Tap("RateUs");
        Assert.Equal("market://details?id=com.evrotro.spaceflight", Application.lastURL);
    }
}
