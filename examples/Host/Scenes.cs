/*
 * Registers a builder method for each scene name, then boots by creating the game controller with
 * the chosen game and loading the splash scene. Builders fill scenes by instantiating Resources
 * prefabs through Spawn, which the game scene builders also call.
 */
using CalsaLio.Loader;
using GameGroups;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Host
{
    public static class Scenes
    {
        private static void Register()
        {
            SceneManager.RegisterBuilder(SceneName.SPLASH, Splash);
            SceneManager.RegisterBuilder(SceneName.CORE, Core);
            SceneManager.RegisterBuilder(SceneName.GAMEPLAY_UI, GameplayUI);

            SceneManager.RegisterBuilder("Gameplay_Train", TrainScene.Build);
            SceneManager.RegisterBuilder("Gameplay_Highway", HighwayScene.Build);
            SceneManager.RegisterBuilder("Gameplay_HillRacer", HillRacerScene.Build);
        }

        public static void Boot(GameGroupGameType game)
        {
            // Registration comes first so that every name, the splash included, already has a
            // builder when LoadSceneAsync runs.
            Register();
            // The game is passed on as the enum's underlying integer.
            new GameObject("GameCtrl").AddComponent<GameCtrl>().SelectGameNumber = (int)game;
            SceneManager.LoadSceneAsync(SceneName.SPLASH);
        }

        public static GameObject Spawn(string prefabPath)
        {
            GameObject prefab = Resources.Load<GameObject>(prefabPath);
            GameObject instance = Object.Instantiate(prefab);
            // Renaming drops the "(Clone)" suffix that Unity adds, so the instance carries the
            // prefab's name.
            instance.name = prefab.name;
            return instance;
        }

        private static void Splash()
        {
            new GameObject("LoadCalsaLio").AddComponent<LoadCalsaLio>();
        }

        private static void Core()
        {
            Spawn("Scenes/Loader");
            Spawn("Scenes/CoreContext");
            Spawn("Scenes/WindowContext");
        }

        private static void GameplayUI()
        {
            Spawn("Scenes/GameplayUI");
        }
    }
}
