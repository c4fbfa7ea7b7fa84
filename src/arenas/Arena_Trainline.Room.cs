using UnityEngine;

namespace MoArenas.arenas
{
    public partial class Arena_Trainline
    {
        /// <summary>
        /// After the original update, the room named exactly "trainline" rumbles like a running train.
        /// </summary>
        private static void Room_Update(On.Room.orig_Update orig, Room self)
        {
            orig(self);
            if (self.abstractRoom.name == "trainline")
            {
                self.ScreenMovement(null, new Vector2(0f, 0f), 0.1f);
            }
        }
    }
}
