// Plain stand-ins for the BepInEx loader, the Unity engine, the game and its generated On hook events,
// through which the game's hooked methods run.
using System;
using System.Collections.Generic;
using UnityEngine;
using Element = BackgroundScene.BackgroundSceneElement;

namespace BepInEx
{
    public class BepInPlugin : Attribute
    {
        public BepInPlugin(string GUID, string Name, string Version)
        {
        }
    }

    /// <summary>
    /// BepInEx's BaseUnityPlugin derives from MonoBehaviour, but this one derives from nothing, and
    /// its Logger writes straight to the console.
    /// </summary>
    public abstract class BaseUnityPlugin
    {
        protected Logging.ManualLogSource Logger { get; } = new Logging.ManualLogSource();
    }
}

namespace BepInEx.Logging
{
    public class ManualLogSource
    {
        public void LogMessage(object data) => Console.WriteLine("[Message] " + data);
    }
}

namespace UnityEngine
{
    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
        public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
        public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
        public static Vector2 operator /(Vector2 a, float d) => new Vector2(a.x / d, a.y / d);
    }

    public static class Shader
    {
        private static readonly Dictionary<string, float> globalFloats = new Dictionary<string, float>();

        public static void SetGlobalFloat(string name, float value) => globalFloats[name] = value;
        public static float GetGlobalFloat(string name) => globalFloats.TryGetValue(name, out float value) ? value : 0f;
    }
}

public static class ModManager
{
    public static bool MSC;
}

public class Player
{
    public object AI;
    public Room room;

    public void UpdateMSC() => On.Player.Invoke(self => { }, this);
}

public class Room
{
    public RainWorldGame game;
    public AbstractRoom abstractRoom;
    public World world;
    public float screenShake;

    public void Update() => On.Room.Invoke(self => self.screenShake = 0f, this);
    public void ScreenMovement(Vector2? pos, Vector2 bump, float shake) => screenShake = shake;
}

public class AbstractRoom
{
    public string name;
}

public class World
{
    public RainCycle rainCycle;
}

public class RainCycle
{
    public int timer;
    public int cycleLength;
}

public class RainWorldGame
{
    public ProcessManager manager;
}

public class ProcessManager
{
    public Music.MusicPlayer musicPlayer;
}

public class BackgroundScene
{
    public Vector2 sceneOrigo;
    public Vector2 convergencePoint;

    // The world is one room here.
    public Vector2 RoomToWorldPos(Vector2 inRoomPos) => inRoomPos;

    public class BackgroundSceneElement
    {
        public Room room;
        public BackgroundScene scene;
        public Vector2 pos;
        public float depth;

        public Vector2 DrawPos(Vector2 camPos, float hDisplace) => On.BackgroundScene.BackgroundSceneElement.Invoke((self, c, h) =>
            (self.pos + self.scene.sceneOrigo - self.scene.RoomToWorldPos(c) + new Vector2(h - 8f, 0f) - self.scene.convergencePoint) / self.depth + self.scene.convergencePoint, this, camPos, hDisplace);
    }
}

namespace Music
{
    public class MusicPlayer
    {
        public enum MusicContext
        {
            Arena,
            StoryMode
        }

        public MusicContext musicContext;
        public object song;

        public void RequestMSSirenSong() => song = song as MoreSlugcats.MSSirenSong ?? new MoreSlugcats.MSSirenSong();
    }
}

namespace MoreSlugcats
{
    public class MSSirenSong
    {
        public float? setVolume;
    }
}

namespace On
{
    public static class Player
    {
        public delegate void orig_UpdateMSC(global::Player self);
        public delegate void hook_UpdateMSC(orig_UpdateMSC orig, global::Player self);
        public static event hook_UpdateMSC UpdateMSC;

        /// <summary>
        /// When several hooks are added, this Invoke and the two below call each hook with the
        /// unhooked method and keep only the last result. MonoMod's generated events instead nest
        /// every hook around the one added before it. With no hook added, the original runs
        /// directly.
        /// </summary>
        internal static void Invoke(orig_UpdateMSC orig, global::Player self) => (UpdateMSC ?? ((o, s) => o(s)))(orig, self);
    }

    public static class Room
    {
        public delegate void orig_Update(global::Room self);
        public delegate void hook_Update(orig_Update orig, global::Room self);
        public static event hook_Update Update;

        internal static void Invoke(orig_Update orig, global::Room self) => (Update ?? ((o, s) => o(s)))(orig, self);
    }

    public static class BackgroundScene
    {
        public static class BackgroundSceneElement
        {
            public delegate Vector2 orig_DrawPos(Element self, Vector2 camPos, float hDisplace);
            public delegate Vector2 hook_DrawPos(orig_DrawPos orig, Element self, Vector2 camPos, float hDisplace);
            public static event hook_DrawPos DrawPos;

            internal static Vector2 Invoke(orig_DrawPos orig, Element self, Vector2 camPos, float hDisplace) => (DrawPos ?? ((o, s, c, h) => o(s, c, h)))(orig, self, camPos, hDisplace);
        }
    }
}
