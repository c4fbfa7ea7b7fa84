/*
 * BepInEx plugin entry point that, once enabled, shares its logger through a static property and
 * then installs the Trainline and Skybridge arena hooks.
 */
using BepInEx;
using BepInEx.Logging;
using MoArenas.arenas;

namespace MoArenas
{
    [BepInPlugin(PLUGIN_GUID, PLUGIN_NAME, PLUGIN_VERSION)]
    public class MoArenas : BaseUnityPlugin
    {
        public const string PLUGIN_GUID = "zalvovex.moarenas";
        public const string PLUGIN_NAME = "MoArenas";
        public const string PLUGIN_VERSION = "1.3.1";

        /// <summary>
        /// Static so the arena classes can log without a plugin instance; it stays null until
        /// OnEnable runs.
        /// </summary>
        public static new ManualLogSource Logger { get; private set; }

        public void Awake()
        {
        }

        public void OnEnable()
        {
            Logger = base.Logger;
            Logger.LogMessage("MoArenas Mod Initialized");
            Arena_Trainline.Initialize();
            Arena_Skybridge.Initialize();
        }
    }
}
