/*
 * Chooses the level and environment for each block the game spawns, and tracks the ground
 * temperature stamped onto those blocks. Awake builds a WeatherProvider from the saved "weather"
 * pref, sets the starting temperature, builds the environment and a forward level feed, and loads
 * the first level. Start then advances the feed past the first level when the tutorial is not
 * shown, and past levels whose high-score threshold is already reached. NextBlockPreset is called
 * per block; it switches the environment to the tunnel when a tunnel preset begins and rolls a new
 * temperature on the first block after it. Each loaded level advances the feed itself through its
 * OnLevelChanged event, which LoadNextLevel rewires on every load.
 */
using System.Collections.Generic;
using CalsaLio;
using CalsaLio.API;
using CalsaLio.Utils.PlayerPrefs;
using UnityEngine;
using UnityEngine.Events;

namespace ChooChoo
{
    public class LevelController : MonoBehaviour
    {
        [Header("Environment")]
        [SerializeField]
        public List<EnvironmentPreset> EnvironmentPresets;

        public bool RandomizedEnvironments = false;

        [Header("Intro")]
        public Level IntroLevel;

        [Header("Default Levels")]
        [SerializeField]
        public List<Level> Levels;

        [Header("Tunnel")]
        public EnvironmentPreset TunnelEnvironment;

        [Header("Temperatures")]
        [SerializeField]
        private List<GroundTemperature> temperatures = null;

        public GroundTemperature temperature { get; private set; }

        /// <summary>
        /// Starts as a no-op delegate, so GetRandomTemperature can invoke it before anything has
        /// subscribed without a null reference.
        /// </summary>
        public static UnityAction<GroundTemperature> OnWeatherChanged =
            new UnityAction<GroundTemperature>((GroundTemperature temperature) => { });

        private bool inTunnel = false;

        /// <summary>
        /// Set on entering a tunnel and cleared on the first non-tunnel block afterwards, so a
        /// tunnel causes one temperature change rather than one per block.
        /// </summary>
        private bool temperatureChange = false;
        private ListLooper<Level> levelFeed;
        private BlockPreset currentBlockPreset = null;

        private int currentLevelIndex = 0;

        public Level currentLevel { get; private set; }
        private Environment environment;
        private WeatherProvider weatherProvider;
        private TunnelChecker tunnelChecker;

        void Awake()
        {
            tunnelChecker = new TunnelChecker();
            // The saved value goes to WeatherProvider, which hands it back on the first
            // NextTemperature call if it is not Default, so a returning player resumes the last
            // weather.
            GroundTemperature previousTemperature = (GroundTemperature) HPlayerPrefs.GetInt("weather", (int) GroundTemperature.Default);
            weatherProvider = new WeatherProvider(temperatures, previousTemperature);
            try
            {
                // On the first game, Summer is set directly and saved without raising
                // OnWeatherChanged; if the games-played query throws, the catch falls back to the
                // provider.
                if (HApi.Utils.GetGamesPlayedCount() < 1)
                {
                    temperature = GroundTemperature.Summer;
                    HPlayerPrefs.SetInt("weather", (int) temperature);
                }
                else
                {
                    temperature = GetRandomTemperature();
                }
                
            }
            catch
            {
                temperature = GetRandomTemperature();
            }
            environment = new Environment(EnvironmentPresets, TunnelEnvironment, RandomizedEnvironments);
            levelFeed = new ListLooper<Level>(Levels, ListLooper<Level>.LoopType.OneWayForward);
            // Loading here makes currentLevel non-null before Start and before any NextBlockPreset
            // call.
            LoadNextLevel();
        }

        private void Start()
        {
            int levelsToSkip = 0;
            
            //load intro level and progress through it to the first spawnable level
            if (!Score.Instance.TutorialShouldBeShown())
            {
                // The skipped level counts toward levelsToSkip, so the loop below stops after
                // Levels.Count loads in total across both steps.
                LoadNextLevel();
                Debug.Log("Tutorial not shown");
                levelsToSkip++;
            }
            
            //go through levels until the first level that has high score we didnt reached
            for(; currentLevel.HighScoreThresholdReached(Score.Instance.HighScore) && Levels.Count > levelsToSkip; levelsToSkip++)
            {
                Debug.Log("High score threshold reached, loading next level");
                LoadNextLevel();
                currentLevel.ActivateBaseScore();
            }
        }

        public BlockPreset NextBlockPreset()
        {
            // Before the game starts, the first block of the intro level's first preset is
            // returned with the first environment block, and level, tunnel and temperature-change
            // state are left untouched.
            if (!GameController.Instance.IsGameStarted)
            {
                currentBlockPreset = IntroLevel.LevelPresets[0].BlockPresets[0];
                currentBlockPreset.EnvironmentBlock = EnvironmentPresets[0].EnvironmentBlocks[0];
            }
            else
            {
                currentBlockPreset = currentLevel.NextBlockPreset();

                // CurrentPreset is read after the level's NextBlockPreset, so it describes the
                // preset the returned block came from.
                if (currentLevel.CurrentPreset != null && currentLevel.CurrentPreset.IsTunnel)
                {
                    // The inTunnel guard makes ForceTunnel run once, on the first block of a run
                    // of tunnel blocks.
                    if (!inTunnel)
                    {
                        inTunnel = true;
                        temperatureChange = true;
                        environment.ForceTunnel();
                    }
                }
                else
                {
                    if (temperatureChange)
                    {
                        temperature = GetRandomTemperature();
                        temperatureChange = false;
                    }

                    inTunnel = false;
                }

                currentBlockPreset.EnvironmentBlock = environment.NextEnvironmentBlock();
            }

            // When the environment has no current preset, the spawn-row fields keep whatever
            // values the block preset already held.
            if (environment.CurrentPreset != null)
            {
                currentBlockPreset.SecondSpawnRow = environment.CurrentPreset.SecondSpawnRow;
                currentBlockPreset.ThirdSpawnRow = environment.CurrentPreset.ThirdSpawnRow;
                currentBlockPreset.SecondRowObjects = environment.CurrentPreset.SecondRowObjects;
            }

            currentBlockPreset.Temperature = temperature;
            return currentBlockPreset;
        }

        private void LoadNextLevel()
        {
            if (currentLevel != null)
            {
                // Unsubscribing the old level first means a later OnLevelChanged from it cannot
                // advance the feed again.
                currentLevel.OnLevelChanged -= LoadNextLevel;
            }
            currentLevel = levelFeed.Next();
            currentLevel.TunnelChecker = tunnelChecker;
            currentLevel.OnLevelChanged += LoadNextLevel;
        }

        private GroundTemperature GetRandomTemperature()
        {
            // Every temperature from the provider is broadcast and saved, so the next launch can
            // restore it.
            GroundTemperature finalTemperature = weatherProvider.NextTemperature(temperature);
            OnWeatherChanged(finalTemperature);
            
            HPlayerPrefs.SetInt("weather", (int)finalTemperature);
            
            return finalTemperature;
        }
    }
}
