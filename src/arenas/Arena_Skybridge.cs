/*
 * Hooks the player's per-frame MSC update so that, late in the rain cycle in the room named
 * skybridge, the music switches to the siren song, whose volume is then pinned to half.
 */
using System;
using UnityEngine;
using static Music.MusicPlayer;
using MoreSlugcats;

namespace MoArenas.arenas
{
    public class Arena_Skybridge
    {
        public static void Initialize()
        {
            MoArenas.Logger.LogMessage("Initializing Skybridge arena code...");
            On.Player.UpdateMSC += Player_UpdateMSC;
        }

        private static void Player_UpdateMSC(On.Player.orig_UpdateMSC orig, Player self)
        {
            orig(self);
            // Only players without an AI object go on.
            if (self.AI == null)
            {
                if (self.room != null && self.room.game.manager.musicPlayer != null) //make sure we can actually play music (since setting combatTheme at the menu for example will fail)
                {
                    // Case-insensitive room match; with a cycleLength of 40000 this fires once
                    // timer passes 38000, and it repeats on every update after that.
                    if (string.Equals(self.room.abstractRoom.name, "skybridge", StringComparison.OrdinalIgnoreCase) && self.room.world.rainCycle.timer > self.room.world.rainCycle.cycleLength - 2000)
                    {
                        MoArenas.Logger.LogMessage("I NEED TO SIREN PEBBLES, SIREN!!!!");
                        self.room.game.manager.musicPlayer.musicContext = MusicContext.StoryMode;
                        self.room.game.manager.musicPlayer.RequestMSSirenSong();
                    }
                    // setVolume is only written while it has no value, so each siren song gets 0.5
                    // once and a value set elsewhere is kept.
                    if (self.room.game.manager.musicPlayer.song != null && self.room.game.manager.musicPlayer.song is MSSirenSong && !(self.room.game.manager.musicPlayer.song as MSSirenSong).setVolume.HasValue)
                    {
                        (self.room.game.manager.musicPlayer.song as MSSirenSong).setVolume = 0.5f;
                    }
                }
            }
        }
    }
}
