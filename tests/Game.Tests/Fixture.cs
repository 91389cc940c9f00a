/*
 * Boots a game type into the shared Unity scene after resetting the loop, the tweens and, unless
 * asked not to, PlayerPrefs. Gives tests access to injected models, simulated clicks and child
 * lookups by path.
 */
using CalsaLio.Loader;
using DG.Tweening;
using GameGroups;
using Host;
using strange.extensions.context.impl;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// All tests share one scene, PlayerLoop and PlayerPrefs, which is why the assembly attribute
    /// runs them one at a time.
    /// </summary>
    public static class Fixture
    {
        public static void Boot(GameGroupGameType game, bool keepPrefs = false)
        {
            PlayerLoop.Reset();
            Resources.UnloadUnusedAssets();
            DOTween.KillAll();
            if (!keepPrefs)
            {
                PlayerPrefs.DeleteAll();
            }

            Scenes.Boot(game);
            // Steps at most 60 times while the gameplay scene is not loaded, then fails the test
            // if it still is not.
            for (int i = 0; i < 60 && !SceneManager.GetSceneByName(SceneName.GAMEPLAY).isLoaded; i++)
            {
                PlayerLoop.Step();
            }
            Assert.True(SceneManager.GetSceneByName(SceneName.GAMEPLAY).isLoaded);
        }

        public static T Get<T>()
        {
            return Context.firstContext.injectionBinder.GetInstance<T>();
        }

        public static void Click(Component target)
        {
            foreach (IPointerClickHandler handler in target.GetComponents<IPointerClickHandler>())
            {
                // Calls every click handler on the object directly, with an event that has no
                // EventSystem.
                handler.OnPointerClick(new PointerEventData(null));
            }
        }

        public static string Text(Component root, string path)
        {
            return root.transform.Find(path).GetComponent<Text>().text;
        }

        public static string Sprite(Component root, string path)
        {
            return root.transform.Find(path).GetComponent<Image>().sprite.name;
        }

        public static bool Active(Component root, string path)
        {
            return root.transform.Find(path).gameObject.activeSelf;
        }
    }
}
