// The start: does the loader's and the game's part. Arguments: ROOM TIMER TICKS [msc]
using System;
using UnityEngine;

// Runs the mod outside the game. It enables the plugin as the loader would and builds one room
// from the arguments. Each tick it advances the rain timer and runs the room, player and
// background-element updates, then it prints the final timer, music state, element position and
// shake.
MoArenas.MoArenas plugin = new();
plugin.Awake();
plugin.OnEnable();
ModManager.MSC = args.Length > 3 && args[3] == "msc";
Room room = new() { abstractRoom = new() { name = args[0] }, world = new() { rainCycle = new() { timer = int.Parse(args[1]), cycleLength = 40000 } }, game = new() { manager = new() { musicPlayer = new() } } };
Player player = new() { room = room };
BackgroundScene.BackgroundSceneElement element = new() { room = room, scene = new(), pos = new Vector2(1500f, 0f), depth = 1f };
Vector2 drawn = element.pos;
// A TICKS value of zero or less skips the loop, so drawn stays at element.pos.
for (int tick = int.Parse(args[2]); tick > 0; tick--)
{
    room.world.rainCycle.timer++;
    room.Update();
    player.UpdateMSC();
    drawn = element.DrawPos(default, 0f);
}
Music.MusicPlayer music = room.game.manager.musicPlayer;
Console.WriteLine($"timer {room.world.rainCycle.timer} of 40000, {music.musicContext}, song {music.song ?? "none"} {(music.song as MoreSlugcats.MSSirenSong)?.setVolume}");
Console.WriteLine($"element x {element.pos.x} drawn at {drawn.x}, _windDir {Shader.GetGlobalFloat("_windDir")}, shake {room.screenShake}");
