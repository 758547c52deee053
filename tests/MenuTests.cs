/*
 * Tests the sound bank, the volume sliders, scene music, the pause menu and the main-menu pads.
 * Every pad is a body-less trigger at the origin. A player starts at x=3, outside the pad, runs
 * one frame to start up, and is then teleported inside. SceneAfterStanding wraps that routine for
 * the scene-loading pads and returns the scene name after a set number of frames. The three-second
 * pads load or quit on frame 181 inside, and not on frame 180.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    [Fact]
    public void SoundBankLivesAcrossLoadsPicksAmongClipsOfANameAndPushesVolumes()
    {
        AudioManager bank = Audio();
        // A second bank is made on purpose. After one frame and a load, only the first one remains
        // and it is the static audioManager.
        AudioManager second = Audio();
        Host.Register("Next", () => { });
        Host.Frame();
        Host.Load("Next");
        Assert.True(bank);
        Assert.False(second);
        Assert.Same(bank, AudioManager.audioManager);

        (bank.musicVolume, bank.SFXVolume) = (0.3f, 0.6f);
        // One frame pushes the new volumes onto the two audio sources.
        Host.Frame();
        Assert.Equal((0.3f, 0.6f), (bank.musicPlayer.volume, bank.SFXPlayer.volume));

        bank.audioObjectArray = new[] { "Beep1", "Beep2" }
            .Select(n => new AudioManager.AudioObject { clipName = "Beep", audioClip = new AudioClip { name = n } }).ToArray();
        // Both clips share the name "Beep". Across sixty draws, a random pick among them is
        // practically sure to return each one at least once.
        string[] picked = Enumerable.Range(0, 60).Select(_ => bank.returnSound("Beep").name).Distinct().OrderBy(n => n).ToArray();
        Assert.Equal(new[] { "Beep1", "Beep2" }, picked);
    }

    [Fact]
    public void SlidersSetTheMusicAndSoundVolumes()
    {
        AudioManager bank = Audio();
        Slider music = Add<Slider>("MusicSlider");
        music.gameObject.AddComponent<MusicSetter>();
        Slider sfx = Add<Slider>("SFXSlider");
        sfx.gameObject.AddComponent<SFXSetter>();
        (music.value, sfx.value) = (0.25f, 0.5f);
        Host.Frame();
        Assert.Equal((0.25f, 0.5f), (bank.musicVolume, bank.SFXVolume));
    }

    [Fact]
    public void SceneMusicPlaysOnceOnTheMusicSourceAtMusicVolume()
    {
        AudioManager bank = Audio();
        bank.musicVolume = 0.4f;
        Add<MenuMusic>("MenuMusic");
        Add<PacManGame>("PacMan");
        // Over three frames the recorded sounds are exactly these two, each played once on the
        // music source at the music volume.
        Host.Frames(3);
        Assert.Equal(new[] { (bank.musicPlayer, "Music", 0.4f), (bank.musicPlayer, "WakaWaka", 0.4f) }, Host.Sounds);
    }

    [Fact]
    public void EscapePausesResumeGoesOnAndGoToMenuLoadsTheIndex()
    {
        MainMenu menu = Add<MainMenu>("PauseMenu");
        GameObject canvas = Hidden("PauseCanvas");
        menu.canvas = canvas.transform;
        Host.Register("Menu", () => { });
        Host.Register("Level", () => { });
        // The cursor is hidden first, so the test can see pausing make it visible.
        Cursor.visible = false;

        Host.Frame(KeyCode.Escape);
        Assert.True(canvas.activeSelf && Cursor.visible);
        Assert.Equal(0, Time.timeScale);
        menu.Resume();
        Assert.False(canvas.activeSelf || Cursor.visible);
        Assert.Equal(1, Time.timeScale);

        // A keyless frame separates the two Escape presses. GoToMenu(1) loads the second
        // registered scene, "Level", on the next frame and sets time back to normal speed.
        Host.Frame();
        Host.Frame(KeyCode.Escape);
        menu.GoToMenu(1);
        Assert.False(canvas.activeSelf);
        Host.Frame();
        Assert.Equal("Level", Scene);
        Assert.Equal(1, Time.timeScale);
        menu.Quit();
        Assert.True(Host.HasQuit);
    }

    /// <summary>
    /// Resets Host itself, because one test calls this several times. It registers every
    /// destination scene and then returns the active scene after the player has stood inside the
    /// pad for the given number of frames.
    /// </summary>
    static string SceneAfterStanding<T>(int frames) where T : Component, new()
    {
        Host.Reset();
        Audio();
        foreach (string name in new[] { "Program_Files", "MyDocuments 1", "TurfWar" })
        {
            Host.Register(name, () => { });
        }
        Pad<T>("Pad");
        PlayerMover player = Player(x: 3);
        Host.Frame();
        player.transform.position = Vector3.zero;
        Host.Frames(frames);
        return Scene;
    }

    [Fact]
    public void PadsLoadTheirSceneAfterThreeSecondsInside()
    {
        // 180 frames inside is not yet enough, though one Boost sound has already played by then.
        Assert.Null(SceneAfterStanding<SinglePlayer>(180));
        Assert.Equal(1, Played("Boost"));
        // Music is put on the music source so that the loading frame can be seen to stop it.
        AudioManager.audioManager.musicPlayer.PlayOneShot(new AudioClip { name = "Music" }, 1);
        // Frame 181 loads the scene, stops the music and plays one Beep.
        Host.Frame();
        Assert.Equal("Program_Files", Scene);
        Assert.False(AudioManager.audioManager.musicPlayer.isPlaying);
        Assert.Equal(1, Played("Beep"));

        Assert.Null(SceneAfterStanding<DocumentLoad>(180));
        Assert.Equal("MyDocuments 1", SceneAfterStanding<DocumentLoad>(181));
        Assert.Equal("TurfWar", SceneAfterStanding<TurfWarLoad>(181));
    }

    [Fact]
    public void LeavingAPadEarlyCancelsAndAPauseHoldsTheCount()
    {
        Audio();
        Host.Register("Program_Files", () => { });
        Pad<SinglePlayer>("Pad");
        PlayerMover player = Player(x: 3);
        Host.Frame();
        player.transform.position = Vector3.zero;
        // 120 frames inside followed by 120 frames outside loads nothing, so leaving the pad
        // resets the count.
        Host.Frames(120);
        player.transform.position = new Vector3(3, 0, 0);
        Host.Frames(120);
        Assert.Null(Scene);

        player.transform.position = Vector3.zero;
        // 100 counted frames plus 75 counted frames make 175, fewer than 181, so nothing loads
        // yet. The 300 frames at time scale 0 add nothing. Ten more frames reach 185 and the scene
        // loads.
        Host.Frames(100);
        Time.timeScale = 0;
        Host.Frames(300);
        Time.timeScale = 1;
        Host.Frames(75);
        Assert.Null(Scene);
        Host.Frames(10);
        Assert.Equal("Program_Files", Scene);
    }

    [Fact]
    public void QuitPadQuitsAfterThreeSecondsInsideUnlessLeftEarlier()
    {
        AudioManager bank = Audio();
        Add<MenuMusic>("MenuMusic");
        Pad<QuitMenu>("QuitMenu");
        PlayerMover player = Player(x: 3);
        Host.Frame();
        Assert.Equal(1, Played("Boost"));
        player.transform.position = Vector3.zero;
        // Leaving after 120 frames inside cancels the quit, just as it cancels a load.
        Host.Frames(120);
        player.transform.position = new Vector3(3, 0, 0);
        Host.Frames(120);
        Assert.False(Host.HasQuit);

        player.transform.position = Vector3.zero;
        // 181 frames inside quit the game, stop the music and play one Beep.
        Host.Frames(181);
        Assert.True(Host.HasQuit);
        Assert.False(bank.musicPlayer.isPlaying);
        Assert.Equal(1, Played("Beep"));
    }

    [Fact]
    public void MultiplayerPadStopsTheMusicAndShowsItsTwoPads()
    {
        AudioManager bank = Audio();
        Add<MenuMusic>("MenuMusic");
        MultiPlayer pad = Pad<MultiPlayer>("MultiPlayer");
        // Both extra pads start hidden, five units above and below, away from the player.
        pad.collide = Pad<BoxCollider2D>("TurfWarLoad", 0, 5);
        pad.collide2 = Pad<BoxCollider2D>("Effects", 0, -5);
        pad.collide.gameObject.SetActive(false);
        pad.collide2.gameObject.SetActive(false);
        PlayerMover player = Player(x: 3);
        Host.Frame();
        Assert.Equal(1, Played("Boost"));
        player.transform.position = Vector3.zero;
        // A single frame inside stops the music, plays one Beep and shows both hidden pads.
        Host.Frame();
        Assert.False(bank.musicPlayer.isPlaying);
        Assert.Equal(1, Played("Beep"));
        Assert.True(pad.collide.gameObject.activeSelf && pad.collide2.gameObject.activeSelf);
    }

    [Fact]
    public void OptionsPadShowsItsCanvasAndTheCursorWhileInside()
    {
        Audio();
        OptionMenu pad = Pad<OptionMenu>("OptionMenu");
        pad.canvas = Hidden("OptionsCanvas").transform;
        Cursor.visible = false;
        PlayerMover player = Player(x: 3);
        Host.Frame();
        player.transform.position = Vector3.zero;
        // While the player is inside, the options canvas and the cursor are shown. Leaving hides
        // both again.
        Host.Frame();
        Assert.True(pad.canvas.gameObject.activeSelf && Cursor.visible);
        Assert.Equal(1, Played("Beep"));
        player.transform.position = new Vector3(3, 0, 0);
        Host.Frame();
        Assert.False(pad.canvas.gameObject.activeSelf || Cursor.visible);
    }

    [Fact]
    public void MenuEffectsPlayAndStopParticlesBeepAndQuit()
    {
        Audio();
        OnTriggerOverride pad = Pad<OnTriggerOverride>("Effects");
        pad.ones = Add<ParticleSystem>("Ones");
        pad.zeroes = Add<ParticleSystem>("Zeroes");
        PlayerMover player = Player(x: 3);
        Host.Frame();
        player.transform.position = Vector3.zero;
        // The particles play while the player is inside and stop once the player leaves.
        Host.Frame();
        Assert.True(pad.ones.isPlaying && pad.zeroes.isPlaying);
        player.transform.position = new Vector3(3, 0, 0);
        Host.Frame();
        Assert.False(pad.ones.isPlaying || pad.zeroes.isPlaying);

        MenuFunctions menu = Add<MenuFunctions>("Menu");
        menu.playButton = Add<ParticleSystem>("PlayParticles");
        // The menu buttons are called directly, as a UI click would call them, without a frame in
        // between.
        menu.PlayButton();
        Assert.True(menu.playButton.isPlaying);
        menu.StopParticles(menu.playButton);
        Assert.False(menu.playButton.isPlaying);
        Add<ButtonScript>("Button").BeepButton();
        Assert.Equal(1, Played("Beep"));
        menu.QuitButton();
        Assert.True(Host.HasQuit);
    }
}
