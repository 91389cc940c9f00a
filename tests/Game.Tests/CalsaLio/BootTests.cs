/*
 * Boots the Hill Racer game and checks that the Splash, Core, GameplayUI and Gameplay_HillRacer
 * scenes load in that order, that the async loader fully covers the switch, and that the economy
 * starts with skin "0". A sceneLoaded handler records each scene name and samples the loader's
 * alpha when the gameplay scene arrives. After 1.5 simulated seconds the splash screen must be
 * gone and the loader faded out.
 */
using System.Collections.Generic;
using CalsaLio.API;
using CalsaLio.AsyncLoader;
using CalsaLio.Loader;
using GameGroups;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests.CalsaLio
{
    public class BootTests
    {
        [Fact]
        public void Boot_LoadsTheScenesInOrderUnderTheLoaderAndInitsTheModels()
        {
            List<string> loaded = new List<string>();
            float loaderAlpha = 0;
            UnityAction<Scene, LoadSceneMode> record = (scene, mode) =>
            {
                loaded.Add(scene.name);
                if (scene.name == "Gameplay_HillRacer")
                {
                    // Sampling the alpha at the moment the gameplay scene loads proves the loader
                    // is opaque, at 1, while that scene appears.
                    loaderAlpha = Object.FindObjectOfType<AsyncLoaderView>().GetComponent<CanvasGroup>().alpha;
                }
            };
            SceneManager.sceneLoaded += record;
            Fixture.Boot(GameGroupGameType.HillRacer);
            // The handler is removed right after booting, so the later player-loop run records
            // nothing.
            SceneManager.sceneLoaded -= record;

            Assert.Equal(new[] { "Splash", "Core", "GameplayUI", "Gameplay_HillRacer" }, loaded);
            Assert.Equal(1, loaderAlpha);
            Assert.False(SceneManager.GetSceneByName("Splash").isLoaded);
            Assert.Equal("0", HApi.Economy.GetActiveCustomizationItemID("Skins"));
            Assert.NotNull(Object.FindObjectOfType<SplashScreen>());

            PlayerLoop.Run(1.5f);

            Assert.Null(Object.FindObjectOfType<SplashScreen>());
            Assert.Equal(0, Object.FindObjectOfType<AsyncLoaderView>().GetComponent<CanvasGroup>().alpha);
        }
    }
}
