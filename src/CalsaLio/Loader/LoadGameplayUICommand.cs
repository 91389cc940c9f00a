/*
 * Unloads the Splash scene if it is loaded and loads GameplayUI additively. Neither operation is
 * awaited, so both run on after Execute returns.
 */
using CalsaLio.AsyncLoader;
using CalsaLio.Strange;
using CalsaLio.Utils;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
    public class LoadGameplayUICommand : HCommand
    {
        #region Execution

        public override void Execute()
        {
            if (SceneManager.GetSceneByName("Splash").isLoaded)
            {
                SceneManager.UnloadSceneAsync("Splash");
            }

            SceneManager.LoadSceneAsync("GameplayUI", LoadSceneMode.Additive);
        }

        #endregion
    }
}
