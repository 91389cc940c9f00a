using CalsaLio.Ads.API.Models;
using CalsaLio.API;
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.GameplayUI;
using CalsaLio.Quit;
using CalsaLio.Settings;
using CalsaLio.Settings.About;
using CalsaLio.Settings.ClearData;
using GameGroups;
using UnityEngine;
using Xunit;
using static UnityEngine.Object;

namespace Game.Tests.CalsaLio
{
    public class SettingsTests
    {
        [Fact]
        public void Settings_AboutOpens_SfxAndMusicTogglesAreSavedAndMuteTheAudioPlayer()
        {
            Fixture.Boot(GameGroupGameType.Train);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            Fixture.Click(FindObjectOfType<AboutButton>());
            Assert.NotNull(FindObjectOfType<AboutWindow>());

            Fixture.Click(FindObjectOfType<SfxToggle>());
            Fixture.Click(FindObjectOfType<MusicToggle>());

            Assert.True(HApi.Gameplay.PlaySfx(new AudioClip()).mute);
            Assert.True(HApi.Gameplay.PlayMusic(new AudioClip()).mute);
            Fixture.Boot(GameGroupGameType.Train, true);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            Assert.False(FindObjectOfType<SfxToggle>().MyToggle.isOn);
            Assert.False(FindObjectOfType<MusicToggle>().MyToggle.isOn);
        }

        [Fact]
        public void ClearData_ConfirmClearsThePrefsButTheAdsChoice_ReloadsTheConfigs_AndStopsTheCoroutines()
        {
            Fixture.Boot(GameGroupGameType.Train);
            HApi.Economy.AddSoftCurrency(40);
            Fixture.Get<IAdsEnabledModel>().EnableAds(false);
            int configsChanged = 0, timerUpdates = 0;
            Resources.Load<ClearDataConfig>("Configs/ClearDataConfig").OnChanged += config => configsChanged++;
            Fixture.Get<RetentionBonusTimerUpdateSignal>().AddListener(seconds => timerUpdates++);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            Fixture.Click(FindObjectOfType<ClearDataButton>());
            ConfirmClearDataButton confirm = FindObjectOfType<ConfirmClearDataButton>();

            Fixture.Click(confirm);

            Assert.False(PlayerPrefs.HasKey("CalsaLio.Game.SoftCurrency_Train"));
            Assert.False(Fixture.Get<IAdsEnabledModel>().AreAdsEnabled);
            Assert.Equal(1, configsChanged);
            Assert.False(confirm.MyButton.interactable);
            timerUpdates = 0;
            PlayerLoop.Run(1f);
            Assert.Equal(0, timerUpdates);
        }

        [Fact]
        public void ClearData_TheButtonHidesWhenUnavailable_AndTheWindowShowsItsOfflineText()
        {
            Fixture.Boot(GameGroupGameType.Highway);
            Application.internetReachability = NetworkReachability.NotReachable;
            ClearDataConfig config = Fixture.Get<IConfigService>().GetConfig<ClearDataConfig>();
            try
            {
                Fixture.Click(FindObjectOfType<SettingsButton>());
                Fixture.Click(FindObjectOfType<ClearDataButton>());
                ClearDataWindow window = FindObjectOfType<ClearDataWindow>();
                Assert.Equal("No internet connection", Fixture.Text(window, "Top"));
                Assert.Equal("Close", Fixture.Text(window, "Close/Label"));
                Assert.False(Fixture.Active(window, "Confirm"));

                JsonUtility.FromJsonOverwrite("{\"isAvailable\":false}", config);
                config.NotifyChanged();
                Assert.Null(FindObjectOfType<ClearDataButton>());
            }
            finally
            {
                Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
            }
        }

        [Fact]
        public void Quit_TheQuitWindowsButtonEndsTheApplication()
        {
            Fixture.Boot(GameGroupGameType.HillRacer);
            Fixture.Click(FindObjectOfType<QuitButton>());
            Fixture.Click(FindObjectOfType<QuitWindow>().GetComponentInChildren<CloseApplicationButton>());
            Assert.True(PlayerLoop.HasQuit);
        }
    }
}
