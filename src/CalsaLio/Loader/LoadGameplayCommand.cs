/*
 * Reloads the current game's gameplay scene while the async loader is shown. Any copy already
 * loaded is unloaded first, and the fresh scene is loaded additively and made the active scene.
 * The loader is then hidden.
 */
using System.Collections;
using CalsaLio.AsyncLoader;
using CalsaLio.Strange;
using CalsaLio.Utils;
using UnityEngine.SceneManagement;

namespace CalsaLio.Loader
{
    public class LoadGameplayCommand : HCommand
    {
        #region Fields

        [Inject]
        private IAsyncLoaderModel asyncLoader;

        #endregion
        
        
        #region Execution

        public override void Execute()
        {
            // Retain keeps the command alive while the coroutine runs past Execute, and the
            // Release at the end of ReloadGameplay lets it finish.
            Retain();
            
            CoroutineManager.StartCoroutine(ReloadGameplay());
        }

        private IEnumerator ReloadGameplay()
        {
            asyncLoader.TryShow(true);
            
            if (SceneUtils.IsSceneLoaded(SceneName.GAMEPLAY))
            {
                yield return SceneManager.UnloadSceneAsync(SceneName.GAMEPLAY);
            }
            
            yield return SceneManager.LoadSceneAsync(SceneName.GAMEPLAY, LoadSceneMode.Additive);
            
            SceneManager.SetActiveScene(SceneManager.GetSceneByName(SceneName.GAMEPLAY));
            
            asyncLoader.TryHide();
            
            Release();
        }

        #endregion
    }
}
