// Drives the example's own levels and events, so the scripts are joined as the program joins them. The
// engine stand-in keeps static state, so the tests run one at a time and each sets the SoundFx it needs.
using System.Linq;
using com.example.googleplayplugin;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts with Load, since Engine.objects, PlayerPrefs, Time.timeScale and the ad
/// counters are static and keep what earlier tests left.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Screen goes back to 1280x800 so the click coordinates below hit the unscaled buttons.
    /// SoundFx is set before the load because Run runs a frame right after building the level, so
    /// the level's scripts start with that value.
    /// </summary>
    static void Load(string level, int soundFx = 1)
    {
        Screen.width = 1280;
        Screen.height = 800;
        PlayerPrefs.SetInt("SoundFx", soundFx);
        Program.Run("load " + level);
    }

    /// <summary>
    /// Only the clones count: Instantiate appends "(Clone)", and Build removes the bg_tile prefab
    /// from Engine.objects.
    /// </summary>
    static float[] Tiles() => Engine.objects.Where(o => o.name == "bg_tile(Clone)").Select(o => o.transform.position.x).ToArray();
    /// <summary>
    /// Objects without an AudioSource give null, hence a?.; the clip named "music" is on "Music" in
    /// Main and on "BgSound" in Game. First throws if neither exists.
    /// </summary>
    static AudioSource Music() => Engine.objects.Select(o => o.audio).First(a => a?.clip.name == "music");
    /// <summary>
    /// Matches on the start of the recorded "Kind style \"text\" at …" line, so kind and style
    /// alone are enough.
    /// </summary>
    static bool Drawn(string start) => GUI.drawn.Any(d => d.StartsWith(start));

    // Two clicks on a sound button: off, then on again, with the music and the button following.
    static void ClickFlipsSound(string click, string offButton, string onButton)
    {
        Program.Run(click);
        Assert.Equal(0, PlayerPrefs.GetInt("SoundFx", 1));
        Assert.False(Music().isPlaying);
        Assert.True(Drawn(offButton));
        Program.Run(click);
        Assert.Equal(1, PlayerPrefs.GetInt("SoundFx", 1));
        Assert.True(Music().isPlaying);
        Assert.True(Drawn(onButton));
    }

    [Fact]
    public void AdIsRequestedOnWakeAndShownOncePerInstance()
    {
        // The playads counters are static and grow across tests, so the checks are relative to
        // these starting values.
        int requests = playads.requests.Count, shown = playads.shown;
        Load("Game");
        Program.Run("frame");
        Assert.Equal(requests + 1, playads.requests.Count);
        Assert.Equal(AdmobInterstitial.InterUnit_Id, playads.requests.Last());
        Assert.Equal(shown + 1, playads.shown);
        // A second load builds a new Ads object, and its interstitial is shown once more.
        Load("Game");
        Assert.Equal(shown + 2, playads.shown);
    }

    [Fact]
    public void BackgroundLaysOneTileAFrameOnceThePlayerPassesTheLast()
    {
        Load("Game");
        Assert.Equal(new[] { 21f }, Tiles());
        Program.Run("move 21");
        Assert.Equal(new[] { 21f }, Tiles());
        // Only the player jumps far ahead, but the next frame still lays just one tile, 26 past
        // the last (21 → 47).
        Engine.objects.First(o => o.name == "Player").transform.position.x = 100;
        Program.Run("frame");
        Assert.Equal(new[] { 21f, 47f }, Tiles());
    }

    [Fact]
    public void TileGoesOnceTheCameraIsMoreThan26UnitsPastIt()
    {
        Load("Game");
        // At 47 the camera is exactly 26 past the tile at 21, so the tile stays; 47.5 is more than
        // 26 past, so it goes.
        Program.Run("move 47");
        Assert.Contains(21f, Tiles());
        Program.Run("move 47.5");
        Assert.DoesNotContain(21f, Tiles());
    }

    [Theory]
    [InlineData("Main")]
    [InlineData("Game")]
    public void MusicPlaysOnStartOnlyWhenSoundIsOn(string level)
    {
        Load(level, 0);
        Assert.False(Music().isPlaying);
        Load(level, 1);
        Assert.True(Music().isPlaying);
    }

    [Fact]
    public void PauseFreezesTimeAndResumeBringsThePauseButtonBack()
    {
        Load("Game");
        Program.Run("click 1230 60");
        Assert.Equal(0, Time.timeScale);
        // The HUD's own AudioSource plays, meaning the click sound and not the music on BgSound.
        Assert.True(Engine.objects.First(o => o.name == "HUD").audio.isPlaying);
        Assert.True(Drawn("Texture Pause_bg") && !Drawn("Button Pause_Button"));
        Program.Run("click 800 550");
        Assert.Equal(1, Time.timeScale);
        Assert.True(Drawn("Button Pause_Button") && !Drawn("Texture Pause_bg"));
    }

    [Fact]
    public void PausePanelSoundButtonFlipsSoundAndMusic()
    {
        Load("Game");
        Program.Run("click 1230 60");
        ClickFlipsSound("click 640 350", "Button Sound_Off", "Button Sound_On");
    }

    [Fact]
    public void PausePanelRetryRestartsTheLevelRunningAndHomeLoadsMain()
    {
        Load("Game");
        // Moving to 30 first shows that retry rebuilds the level: the new Player is back at x 0.
        Program.Run("move 30");
        Program.Run("click 1230 60");
        Program.Run("click 640 560");
        Assert.Equal(("Game", 1f), (Application.loadedLevelName, Time.timeScale));
        Assert.True(Drawn("Button Pause_Button"));
        Assert.Equal(0, Engine.objects.First(o => o.name == "Player").transform.position.x);
        Program.Run("click 1230 60");
        Program.Run("click 500 560");
        Assert.Equal(("Main", 1f), (Application.loadedLevelName, Time.timeScale));
    }

    [Fact]
    public void GameOverPanelShowsScoreAndKeepsTheBestAndItsRetryAndHomeLoadLevels()
    {
        // HighScore persists in the static PlayerPrefs, so it is reset before the test relies on
        // it.
        PlayerPrefs.SetInt("HighScore", 0);
        Load("Game");
        Program.Run("score 7");
        Program.Run("gameover");
        Assert.True(Drawn("Label Score_Text \"Score: 7\"") && Drawn("Label HighScore_Text \"HighScore: 7\""));
        Program.Run("click 720 520");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.True(Drawn("Button Pause_Button"));
        Program.Run("score 3");
        Program.Run("gameover");
        // A lower score of 3 leaves the best at 7.
        Assert.True(Drawn("Label Score_Text \"Score: 3\"") && Drawn("Label HighScore_Text \"HighScore: 7\""));
        Program.Run("click 550 520");
        Assert.Equal("Main", Application.loadedLevelName);
    }

    [Fact]
    public void MenuButtonFlipsSoundAndMusic()
    {
        Load("Main");
        ClickFlipsSound("click 60 700", "Button MusicOff", "Button MusicOn");
    }

    [Fact]
    public void GuiIsScaledFrom1280x800AndClicksLandOnTheScaledButtons()
    {
        Load("Game");
        Program.Run("screen 1920 1080");
        // Dividing by 1920/1280 = 1.5 and 1080/800 = 1.35 gives (1195, 30) size 79x75 at the base
        // size. (1230, 60) falls inside that unscaled rect, but here it is left of x 1792.5.
        Assert.Equal("Button Pause_Button \"\" at (1792.5, 40.5) size 118.5x101.25", GUI.drawn.Single());
        Program.Run("click 1230 60");
        // The unscaled click missed the scaled button, so the game keeps running; (1850, 90) lands
        // inside it.
        Assert.Equal(1, Time.timeScale);
        Assert.Equal("Button Pause_Button \"\" at (1792.5, 40.5) size 118.5x101.25", GUI.drawn.Single());
        Program.Run("click 1850 90");
        Assert.Equal(0, Time.timeScale);
    }
}
