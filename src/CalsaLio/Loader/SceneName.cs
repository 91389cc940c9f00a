/*
 * Holds the scene names used by the loader. GAMEPLAY is built on each read from the current game's
 * name, as "Gameplay_" followed by that name.
 */
namespace CalsaLio.Loader
{
    public static class SceneName
    {
        public const string SELECTGAME = "SelectGame";
        public const string SPLASH = "Splash";
        public const string CORE = "Core";
        public const string GAMEPLAY_UI = "GameplayUI";

        #region FLY HIGHER
        public const string FLYHIGHER_INIT = "Init_FlyHigher";
        public const string FLYHIGHER_GAME = "Game_FlyHigher";
        #endregion

        public static string GAMEPLAY
        {
            get
            {
                return "Gameplay_" + GameGroups.GameCtrl.instance.GetCurrentGameName();
            }
        }

        /// <summary>
        /// Builds a new array on each read, so its GAMEPLAY entry reflects the game that is current
        /// at that moment.
        /// </summary>
        public static string[] TargetOrder => new[]
        {
            SPLASH,
            CORE,
            GAMEPLAY_UI,
            GAMEPLAY,
        };
    }
}
