/*
 * Enables the plugin once and checks its Trainline and Skybridge behaviour through the stubbed
 * game objects: the startup log, the siren request at the rain-timer threshold, the Trainline
 * element's draw position and wind direction, and the room shake. ModManager.MSC and Shader's
 * global floats are static and shared by every test, so the tests that read _windDir set MSC
 * themselves before drawing.
 */
using System;
using System.IO;
using MoreSlugcats;
using Music;
using UnityEngine;
using Xunit;
using Element = BackgroundScene.BackgroundSceneElement;

public class ArenaTests
{
    /// <summary>
    /// It is static so the static constructor can fill it before any test runs, and every test
    /// reads the same startup log.
    /// </summary>
    private static readonly StringWriter log = new();

    // Enables the plugin once, as the loader does, and keeps what it logged.
    static ArenaTests()
    {
        TextWriter console = Console.Out;
        Console.SetOut(log);
        MoArenas.MoArenas plugin = new();
        plugin.Awake();
        plugin.OnEnable();
        // Restoring the console keeps later test output out of the captured log.
        Console.SetOut(console);
    }

    private static Room MakeRoom(string name, int timer)
    {
        return new() { abstractRoom = new() { name = name }, world = new() { rainCycle = new() { timer = timer, cycleLength = 40000 } }, game = new() { manager = new() { musicPlayer = new() } } };
    }

    // Drawn with hDisplace 2, it projects to x = (pos.x + 30 + 2 - 8 - 700) / 2 + 700.
    private static Element MakeElement(string room, float x)
    {
        // With these scene values and depth 2, x 100 projects to (100 + 24 - 700) / 2 + 700 = 412.
        return new() { room = MakeRoom(room, 0), scene = new() { sceneOrigo = new Vector2(30f, 0f), convergencePoint = new Vector2(700f, 400f) }, pos = new Vector2(x, 0f), depth = 2f };
    }

    [Fact]
    public void Start_LogsAndInitializesBothArenas()
    {
        Assert.Contains("MoArenas Mod Initialized", log.ToString());
        Assert.Contains("Initializing Trainline arena code...", log.ToString());
        Assert.Contains("Initializing Skybridge arena code...", log.ToString());
    }

    [Fact]
    public void Skybridge_RequestsTheSirenOnlyPastTheThreshold()
    {
        // The mixed-case name still gets a song here: none at 38000, but one after a single tick
        // to 38001.
        Room room = MakeRoom("SkyBridge", 38000);
        MusicPlayer music = room.game.manager.musicPlayer;
        Player player = new() { room = room };
        player.UpdateMSC();
        Assert.Null(music.song);
        room.world.rainCycle.timer++;
        player.UpdateMSC();
        Assert.Equal(MusicPlayer.MusicContext.StoryMode, music.musicContext);
        // The fresh siren song comes with setVolume 0.5.
        Assert.Equal(0.5f, Assert.IsType<MSSirenSong>(music.song).setVolume);
    }

    [Fact]
    public void Skybridge_LeavesAnAIPlayerAndASetVolumeAlone()
    {
        Room room = MakeRoom("skybridge", 39000);
        // A player with a non-null AI leaves the song unset even at 39000, which is past the timer
        // that requests it in the previous test.
        new Player { room = room, AI = new object() }.UpdateMSC();
        Assert.Null(room.game.manager.musicPlayer.song);
        MSSirenSong song = new() { setVolume = 0.8f };
        room.game.manager.musicPlayer.song = song;
        new Player { room = room }.UpdateMSC();
        // A song whose volume is already set keeps its 0.8.
        Assert.Equal(0.8f, song.setVolume);
    }

    [Fact]
    public void Trainline_ScrollsTheElementAndWrapsItPast1600()
    {
        ModManager.MSC = true;
        Element element = MakeElement("trainline", 2456f);
        // The unhooked projection of x 2456 is (2456 + 24 - 700) / 2 + 700 = 1590, so the expected
        // 1600 is 10 past the original draw.
        Assert.Equal(1600f, element.DrawPos(default, 2f).x);
        Assert.Equal(1f, Shader.GetGlobalFloat("_windDir"));
        // The second draw has wrapped to -100 and is compared to three decimals, since it is a
        // float.
        Assert.Equal(-100f, element.DrawPos(default, 2f).x, 3);
    }

    [Fact]
    public void Trainline_LeavesOtherRoomsInPlaceWithTheWindByMSC()
    {
        // The capital T keeps this element unscrolled, so its draw stays at the unhooked 412,
        // while _windDir still follows MSC.
        Element element = MakeElement("Trainline", 100f);
        ModManager.MSC = true;
        element.DrawPos(default, 2f);
        Assert.Equal(-1f, Shader.GetGlobalFloat("_windDir"));
        ModManager.MSC = false;
        Assert.Equal(412f, element.DrawPos(default, 2f).x);
        Assert.Equal(1f, Shader.GetGlobalFloat("_windDir"));
    }

    [Fact]
    public void Trainline_DrawsTheOriginalOnAnException()
    {
        Element element = MakeElement("trainline", 100f);
        // The test expects the unhooked 412 back, not an exception, when the element has no room.
        element.room = null;
        Assert.Equal(412f, element.DrawPos(default, 2f).x);
    }

    [Fact]
    public void Trainline_ShakesOnlyTheTrainlineRoom()
    {
        Room trainline = MakeRoom("trainline", 0);
        // The comparison in Room_Update is exact, so this room keeps the 0 that the stub's Update
        // writes.
        Room other = MakeRoom("Trainline", 0);
        trainline.Update();
        other.Update();
        Assert.Equal(0.1f, trainline.screenShake);
        Assert.Equal(0f, other.screenShake);
    }
}
