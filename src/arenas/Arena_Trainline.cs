/*
 * Hooks background element drawing so that, in the room named trainline, each element drifts right
 * and wraps back past the left edge, while the shared _windDir shader value is set per room.
 * Initialize must run once to register the hooks.
 */
using System;
using UnityEngine;

namespace MoArenas.arenas
{
    public partial class Arena_Trainline
    {
        public static void Initialize()
        {
            MoArenas.Logger.LogMessage("Initializing Trainline arena code...");
            On.BackgroundScene.BackgroundSceneElement.DrawPos += BackgroundSceneElement_DrawPos;
            On.Room.Update += Room_Update;
        }

        private static Vector2 BackgroundSceneElement_DrawPos(On.BackgroundScene.BackgroundSceneElement.orig_DrawPos orig, BackgroundScene.BackgroundSceneElement self, Vector2 camPos, float hDisplace)
        {
            try
            {
                // Runs on every draw call of every background element, so this logs every frame.
                MoArenas.Logger.LogMessage(string.Format("DOING BACKGROUND SHIT IN ROOM {0} (is trainline?: {1}", self.room.abstractRoom.name, self.room.abstractRoom.name == "trainline"));
                if (self.room.abstractRoom.name == "trainline")
                {
                    Shader.SetGlobalFloat("_windDir", 1f);
                    // pos is stored on the element, so this 20-unit shift builds up across frames.
                    self.pos = new Vector2(self.pos.x + 20f, self.pos.y);
                    Vector2 screenPos = self.pos + self.scene.sceneOrigo - self.scene.RoomToWorldPos(camPos);
                    screenPos.x += hDisplace - 8f;
                    // Projects toward convergencePoint by depth; with depth 2 and convergence x
                    // 700, a screen x of 2600 gives 1650, past the 1600 limit.
                    if (((screenPos - self.scene.convergencePoint) / self.depth + self.scene.convergencePoint).x > 1600f)
                    {
                        // Inverse projection of screen x -100, just off the left edge: (-100 -
                        // 700) * 2 + 700 = -900, which the next lines map back to scene space.
                        Vector2 wrappedScreenPos = (new Vector2(-100f, 0f) - self.scene.convergencePoint) * self.depth + self.scene.convergencePoint;
                        wrappedScreenPos.x -= hDisplace - 8f;
                        self.pos.x = (wrappedScreenPos - self.scene.sceneOrigo + self.scene.RoomToWorldPos(camPos)).x;
                    }
                    return orig(self, camPos, hDisplace);
                }
                // Other rooms get -1 with MSC enabled and 1 otherwise, undoing the value trainline
                // sets.
                Shader.SetGlobalFloat("_windDir", ModManager.MSC ? -1f : 1f);
                return orig(self, camPos, hDisplace);
            }
            catch (Exception ex)
            {
                // Errors are logged, and the original draw position is still returned.
                MoArenas.Logger.LogMessage("Uh oh, something went wrong in drawpos: " + ex.Message);
                return orig(self, camPos, hDisplace);
            }
        }
    }
}
