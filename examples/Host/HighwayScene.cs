/*
 * Fills the highway gameplay scene by spawning its gameplay, UI and player prefabs, in that order.
 */
namespace Host
{
    public static class HighwayScene
    {
        public static void Build()
        {
            Scenes.Spawn("Highway/Scenes/Gameplay");
            Scenes.Spawn("Highway/Scenes/UI");
            Scenes.Spawn("Highway/Scenes/Player");
        }
    }
}
