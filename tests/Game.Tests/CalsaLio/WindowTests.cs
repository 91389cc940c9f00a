/*
 * Checks window stacking and closing. The shared WindowFade always sits directly below the top
 * window and fades to half alpha. Clicking the fade or a close button hides the top window, which
 * is destroyed once its 0.3 s hide animation ends, and the fade then drops below the next window.
 * A window that ignores fade clicks can still be hidden by type through IWindowModel, and a window
 * type without a prefab creates no instance.
 */
using CalsaLio.Settings;
using CalsaLio.Settings.About;
using CalsaLio.GameplayUI;
using CalsaLio.Windows;
using CalsaLio.Windows.Factory;
using CalsaLio.Windows.Windows;
using GameGroups;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class WindowTests
    {
        [Fact]
        public void Windows_StackOverTheFade_FadeClickAndCloseButtonHideThem_DestroyedAfterTheAnimation()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            SettingsWindow settings = FindObjectOfType<SettingsWindow>();
            Fixture.Click(settings.GetComponentInChildren<AboutButton>());
            AboutWindow about = FindObjectOfType<AboutWindow>();
            WindowFade fade = FindObjectOfType<WindowFade>();

            Assert.Same(fade.transform.parent, about.transform.parent);
            // The fade sits one sibling below the top window, here About.
            Assert.Equal(about.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());
            PlayerLoop.Run(0.3f);
            Assert.Equal(0.5f, fade.GetComponent<Image>().color.a, 3);
            Assert.Equal(1f, about.CanvasGroup.alpha, 3);

            Fixture.Click(fade);
            // A single step leaves the window alive while its hide animation runs. 0.3 s later it
            // is destroyed, and the fade moves under Settings.
            PlayerLoop.Step();
            Assert.True(about != null);
            PlayerLoop.Run(0.3f);
            Assert.True(about == null);
            Assert.Equal(settings.transform.GetSiblingIndex() - 1, fade.transform.GetSiblingIndex());

            Fixture.Click(settings.GetComponentInChildren<CloseWindowButton>());
            PlayerLoop.Run(0.35f);
            Assert.True(settings == null);
            // With no windows left, the fade image is disabled.
            Assert.False(fade.GetComponent<Image>().enabled);
        }

        [Fact]
        public void Windows_AWindowNotHiddenByTheFadeIsHiddenByType_AndAMissingPrefabOpensNothing()
        {
            Fixture.Boot(GameGroupGameType.Train);
            WindowFactory factory = FindObjectOfType<WindowFactory>();
            WindowFactoryData<InfoWindow> info = factory.CreateWindow<InfoWindow>();
            info.Show();
            // InfoWindow ignores the fade click and is still open 0.5 s later.
            Fixture.Click(FindObjectOfType<WindowFade>());
            PlayerLoop.Run(0.5f);
            Assert.True(info.Instance != null);

            Fixture.Get<IWindowModel>().Hide<InfoWindow>();
            PlayerLoop.Run(0.35f);
            Assert.True(info.Instance == null);

            // The base Window type has no prefab, so nothing is instantiated.
            Assert.Null(factory.CreateWindow<Window>().Instance);
        }
    }
}
