/*
 * Checks by name, through SceneManager, whether a scene is currently loaded.
 */
using UnityEngine.SceneManagement;

namespace CalsaLio.Utils
{
    public static class SceneUtils
    {
        public static bool IsSceneLoaded(string sceneName)
        {
            return SceneManager.GetSceneByName(sceneName).isLoaded;
        }
    }
}
