/*
 * Exercises the settings window: About, the sound toggles, clearing data, the offline and
 * unavailable states, and quitting. The clear-data test starts a local erasure server on a free
 * port and points ClearDataConfig at it. It captures Console output to read the "answered N"
 * status lines, and waits through Wait, which steps the player loop while the request completes.
 * Reachability is forced offline in a try block, and the finally restores it so later tests stay
 * online.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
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

            // With both toggles switched off, clips played through the API come back muted.
            Assert.True(HApi.Gameplay.PlaySfx(new AudioClip()).mute);
            Assert.True(HApi.Gameplay.PlayMusic(new AudioClip()).mute);
            // The reboot reads the saved toggle states back as off.
            Fixture.Boot(GameGroupGameType.Train, true);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            Assert.False(FindObjectOfType<SfxToggle>().MyToggle.isOn);
            Assert.False(FindObjectOfType<MusicToggle>().MyToggle.isOn);
        }

        [Fact]
        public void ClearData_ConfirmPostsOneErasureRequest_ClearsThePrefsButTheAdsChoice_ReloadsTheConfigs_AndStopsTheCoroutines()
        {
            Fixture.Boot(GameGroupGameType.Train);
            // Binding to port 0 makes the OS pick a free port. The probe is stopped at once so the
            // server can bind it.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            // url is the JSON prefix up to the API key. Appending "dev" matches the key the server
            // was started with, and "wrong" later does not.
            string records = Path.GetTempFileName(), url = "{\"devEndPointConfig\":{\"url\":\"http://localhost:" + port + "\",\"xApiKey\":\"";
            HttpListener server = GdprServer.Program.Start(port, "dev", records);
            ClearDataConfig config = Resources.Load<ClearDataConfig>("Configs/ClearDataConfig");
            // FromJsonOverwrite changes the loaded config asset's fields in place, so the game
            // sees the local endpoint.
            JsonUtility.FromJsonOverwrite(url + "dev\"}}", config);
            StringWriter log = new StringWriter();
            TextWriter console = Console.Out;
            Console.SetOut(log);
            HApi.Economy.AddSoftCurrency(40);
            // Disabling ads sets the one choice that must survive clearing.
            Fixture.Get<IAdsEnabledModel>().EnableAds(false);
            int configsChanged = 0, timerUpdates = 0;
            config.OnChanged += c => configsChanged++;
            // Counts timer updates, to show later that the retention bonus stops ticking after the
            // clear.
            Fixture.Get<RetentionBonusTimerUpdateSignal>().AddListener(seconds => timerUpdates++);
            Fixture.Click(FindObjectOfType<SettingsButton>());
            Fixture.Click(FindObjectOfType<ClearDataButton>());
            ConfirmClearDataButton confirm = FindObjectOfType<ConfirmClearDataButton>();

            Fixture.Click(confirm);
            // The request runs asynchronously, so the test waits until the currency key is gone.
            Wait(() => !PlayerPrefs.HasKey("CalsaLio.Game.SoftCurrency_Train"));

            Assert.False(PlayerPrefs.HasKey("CalsaLio.Game.SoftCurrency_Train"));
            Assert.False(Fixture.Get<IAdsEnabledModel>().AreAdsEnabled);
            Assert.Equal(1, configsChanged);
            // The confirm button is disabled after the request.
            Assert.False(confirm.MyButton.interactable);
            Assert.Contains("answered 201", log.ToString());
            // Exactly one request reached the server, recorded as one line that holds the erasure
            // type, the device id and the project.
            string record = File.ReadAllLines(records).Single();
            Assert.Contains("\"subject_request_type\":\"erasure\"", record);
            Assert.Contains("\"hbi_user_id\":\"" + SystemInfo.deviceUniqueIdentifier + "\"", record);
            Assert.Contains("\"hbi_project\":\"CalsaLio\"", record);
            // The counter is reset after the clear. One simulated second with no updates shows the
            // coroutines were stopped.
            timerUpdates = 0;
            PlayerLoop.Run(1f);
            Assert.Equal(0, timerUpdates);

            JsonUtility.FromJsonOverwrite(url + "wrong\"}}", config);
            // Dispatching the signal directly sends another request, this time with the wrong key.
            Fixture.Get<ClearDataSignal>().Dispatch();
            Wait(() => log.ToString().Contains("answered 401"));
            // The console and the server are restored before the asserts, so a failing assert does
            // not leave them redirected or running.
            Console.SetOut(console);
            server.Stop();
            Assert.Contains("answered 401", log.ToString());
            // The 401 request adds no record, so the file still has one line.
            Assert.Single(File.ReadAllLines(records));
            File.Delete(records);
        }

        private static void Wait(Func<bool> done)
        {
            // At most 500 tries of 10 ms each, about 5 s. On timeout it returns quietly and leaves
            // the following assert to fail.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Thread.Sleep(10);
                PlayerLoop.Step();
            }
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

                // Marking the feature unavailable and notifying removes the ClearDataButton from
                // the open settings window.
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
            // The quit window's close-application button sets the player loop's quit flag.
            Assert.True(PlayerLoop.HasQuit);
        }
    }
}
