/*
 * Runs a timed reward chain. The next bonus is the first locked customization item in the active
 * game's config, or that config's soft currency bonus once every listed item is unlocked. A bonus
 * becomes collectable when a persisted countdown runs out. Which of four config types is used
 * follows the game type read from GameCtrl, so Init must run first to load and subscribe to the
 * matching config. The bonus ID, its configured wait and the absolute claim time are kept in
 * HPlayerPrefs, so progress survives restarts, and a coroutine reports the remaining seconds each
 * frame through OnTimerUpdate. CollectItem applies the bonus's strategy, dispatches OnCollect and
 * calls Refresh, which picks the next bonus, restarts the wait and dispatches OnChangeBonus.
 */
using CalsaLio.Config;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.RetentionBonus.Data;
using CalsaLio.Utils;
using CalsaLio.Utils.PlayerPrefs;
using JetBrains.Annotations;
using System;
using System.Linq;
using UnityEngine;

namespace CalsaLio.Economy.Bonuses.RetentionBonus
{
    using System.Collections;
    using CalsaLio.API;
    using Train;
    [UsedImplicitly]
    public class RetentionBonusModel : IRetentionBonusModel, IBonusItemModel
    {
        [Inject]
        public RetentionBonusTimerUpdateSignal OnTimerUpdate { get; private set; }

        [Inject]
        public RetentionBonusCollectedSignal OnCollect { get; private set; }

        [Inject]
        public RetentionBonusChangedSignal OnChangeBonus { get; private set; }

        [Inject]
        private IConfigService config;

        [Inject]
        private IEconomyModel economy;

        #region Cached data

        /// <summary>
        /// These three keys hold all persisted state. HasNextBonusInitialized treats the ID key and
        /// the timestamp key as the sign that a bonus is set up.
        /// </summary>
        private const string CACHED_BONUS_ID_KEY = "CalsaLio.Game.RetentionBonusId";
        private const string CACHED_BONUS_SECONDS_KEY = "CalsaLio.Game.RetentionBonusSecondsToCollect";
        private const string COLLECTING_TIMESTAMP_KEY = "CalsaLio.Game.RetentionBonusCollectingTime";

        /// <summary>
        /// Cached bonus item ID
        /// </summary>
        private static string CachedNextBonusId
        {
            get
            {
                return HPlayerPrefs.GetString(CACHED_BONUS_ID_KEY, string.Empty);
            }
            set
            {
                HPlayerPrefs.SetString(CACHED_BONUS_ID_KEY, value);
            }
        }

        /// <summary>
        /// Cached seconds to collect from the latest collected item
        /// </summary>
        private static int CachedCollectSeconds
        {
            get
            {
                // Holds the wait that the current claim time was based on. Refresh and
                // OnChangeConfig subtract it from a new wait to carry progress over.
                return HPlayerPrefs.GetInt(CACHED_BONUS_SECONDS_KEY, 0);
            }
            set
            {
                HPlayerPrefs.SetInt(CACHED_BONUS_SECONDS_KEY, value);
            }
        }
        #endregion

        /// <summary>
        /// Remaining time is derived from the stored absolute claim time minus now, taken as
        /// seconds and clamped at zero. For example, a claim time of now+90 yields 90, and a time
        /// already passed yields 0.
        /// </summary>
        public int SecondsToCollect
        {
            get
            {
                var timestamp = HPlayerPrefs.GetLong(COLLECTING_TIMESTAMP_KEY, 0L);
                var left = (int)(timestamp - DateTimeUtils.ToTimestamp(DateTime.Now));

                if (left < 0)
                {
                    return 0;
                }

                return left;
            }
            // Stores now plus the value as an absolute claim time and restarts the countdown
            // coroutine. This means every assignment, including += and negative values, also
            // restarts the ticking.
            private set
            {
                var timeToClaim = DateTime.Now.AddSeconds(value);
                HPlayerPrefs.SetLong(COLLECTING_TIMESTAMP_KEY, DateTimeUtils.ToTimestamp(timeToClaim));
                StartTimer();
            }
        }

        /// <summary>
        /// Init assigns only the field that matches the selected game type. The others stay null,
        /// and later switches read the same field.
        /// </summary>
        private RetentionBonusConfig               retentionBonusConfig_train;
        private CalsaLio.Economy.Bonuses.RetentionBonus.Highway.RetentionBonusConfig               retentionBonusConfig_highway;
        private CalsaLio.Economy.Bonuses.RetentionBonus.HillRacer.RetentionBonusConfig               retentionBonusConfig_hillracer;
        private CalsaLio.Economy.Bonuses.RetentionBonus.AirTraffic.RetentionBonusConfig               retentionBonusConfig_airtraffic;
        
        /// <summary>
        /// Model initializing
        /// </summary>
        public void Init()
        {
            Debug.Log("[RetentionBonusModel] Initializing...");
            // A game type outside these four cases loads no config, so no timer starts and the
            // config-dependent methods find nothing to use.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    this.retentionBonusConfig_train = this.config.GetConfig<RetentionBonusConfig>();
                    if (retentionBonusConfig_train != null)
                    {
                        retentionBonusConfig_train.OnChanged += OnChangeConfig;

                        // If a bonus ID and claim time are already persisted, they are kept and
                        // only the countdown resumes. Otherwise Refresh picks the first bonus and
                        // sets its full wait.
                        if (!HasNextBonusInitialized())
                        {
                            // this first refresh is needed to initialize data
                            Refresh();
                        }
                        else
                        {
                            StartTimer();
                        }
                    }
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    this.retentionBonusConfig_highway = this.config.GetConfig<CalsaLio.Economy.Bonuses.RetentionBonus.Highway.RetentionBonusConfig>();
                    if (retentionBonusConfig_highway != null)
                    {
                        retentionBonusConfig_highway.OnChanged += OnChangeConfig;

                        if (!HasNextBonusInitialized())
                        {
                            // this first refresh is needed to initialize data
                            Refresh();
                        }
                        else
                        {
                            StartTimer();
                        }
                    }
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    this.retentionBonusConfig_hillracer = this.config.GetConfig<CalsaLio.Economy.Bonuses.RetentionBonus.HillRacer.RetentionBonusConfig>();
                    if (retentionBonusConfig_hillracer != null)
                    {
                        retentionBonusConfig_hillracer.OnChanged += OnChangeConfig;

                        if (!HasNextBonusInitialized())
                        {
                            // this first refresh is needed to initialize data
                            Refresh();
                        }
                        else
                        {
                            StartTimer();
                        }
                    }
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    this.retentionBonusConfig_airtraffic = this.config.GetConfig<CalsaLio.Economy.Bonuses.RetentionBonus.AirTraffic.RetentionBonusConfig>();
                    if (retentionBonusConfig_airtraffic != null)
                    {
                        retentionBonusConfig_airtraffic.OnChanged += OnChangeConfig;

                        if (!HasNextBonusInitialized())
                        {
                            // this first refresh is needed to initialize data
                            Refresh();
                        }
                        else
                        {
                            StartTimer();
                        }
                    }
                    break;
            }

            
        }

        /// <summary>
        /// Triggered on config changed
        /// </summary>
        /// <param name="newConfig">New config</param>
        private void OnChangeConfig(AbstractConfig newConfig)
        {
            // Reacts to a config edit at runtime by re-picking the bonus without losing the time
            // already waited.
            var bonusData = GetBonusData();
            if (bonusData == null)
            {
                // Deleting the keys makes HasNextBonusInitialized false, so CollectItem refuses
                // until a later Refresh sets a bonus.
                ResetNextBonus();
                return;
            }

            // if the bonus item or its waiting time was edited in the config
            if (bonusData.ID != CachedNextBonusId
                || bonusData.SecondsToClaim != CachedCollectSeconds)
            {
                CachedNextBonusId = bonusData.ID;
                // The remaining time shifts by the change in the configured wait. For example,
                // with a cached wait of 3600 and 1000 s left, a new wait of 1800 gives 1000 +
                // (1800 - 3600) = -800, which reads back as 0, so the bonus is ready. This line
                // must read CachedCollectSeconds before the next line overwrites it, or the shift
                // would always be zero.
                SecondsToCollect += bonusData.SecondsToClaim - CachedCollectSeconds;
                CachedCollectSeconds = bonusData.SecondsToClaim;
            }
        }

        /// <summary>
        /// The cached-wait key is not part of this check.
        /// </summary>
        private static bool HasNextBonusInitialized()
        {
            return HPlayerPrefs.HasKey(CACHED_BONUS_ID_KEY) &&
                HPlayerPrefs.HasKey(COLLECTING_TIMESTAMP_KEY);
        }

        private static void ResetNextBonus()
        {
            HPlayerPrefs.DeleteKey(CACHED_BONUS_ID_KEY);
            HPlayerPrefs.DeleteKey(COLLECTING_TIMESTAMP_KEY);
        }

        public void Refresh(bool keepProgress = false)
        {
            // The config for the current game type must already be loaded by Init, otherwise
            // nothing changes and no signal fires.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    if (retentionBonusConfig_train == null)
                    {
                        return;
                    }
                    break;
                case GameGroups.GameGroupGameType.Highway:
                    if (retentionBonusConfig_highway == null)
                    {
                        return;
                    }
                    break;
                case GameGroups.GameGroupGameType.HillRacer:
                    if (retentionBonusConfig_hillracer == null)
                    {
                        return;
                    }
                    break;
                case GameGroups.GameGroupGameType.AirTraffic:
                    if (retentionBonusConfig_airtraffic == null)
                    {
                        return;
                    }
                    break;
            }

            var bonusData = GetBonusData();
            if (bonusData == null)
            {
                // no bonus items left
                ResetNextBonus();
            }
            else
            {
                CachedNextBonusId = bonusData.ID;
                // With keepProgress, the time already waited is subtracted from the new wait. For
                // example, a new wait of 600, a cached wait of 900 and 300 left means 600 s have
                // passed, so 600 - 600 = 0 and the bonus is ready at once. The cached wait must
                // still hold the old value here, which is why it is updated afterwards.
                SecondsToCollect = keepProgress
                    ? bonusData.SecondsToClaim - (CachedCollectSeconds - SecondsToCollect)
                    : bonusData.SecondsToClaim;
                CachedCollectSeconds = bonusData.SecondsToClaim;
            }

            // This is dispatched even when bonusData is null, so listeners can hide their views.
            OnChangeBonus.Dispatch(bonusData);
        }

        public IBonusData GetBonusData()
        {
            IBonusData bonusData = null;

            // Without any customization items, the method returns null, which callers treat as no
            // bonus at all.
            if (economy.HasCustomizationItems())
            {
                switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
                {
                    // The list is searched in order, so the config order is the order in which
                    // items are granted. The soft currency bonus is used only when its Amount is
                    // positive, otherwise the result stays null.
                    case GameGroups.GameGroupGameType.Train:
                        // find first locked customization item
                        bonusData = retentionBonusConfig_train.itemsBonuses.FirstOrDefault(q =>
                            !economy.IsCustomizationItemUnlocked(q.customizationID));
                        // if all items are unlocked - use soft currency bonus
                        if (bonusData == null && retentionBonusConfig_train.softCurrencyBonus.Amount > 0)
                        {
                            bonusData = retentionBonusConfig_train.softCurrencyBonus;
                        }
                        break;
                    case GameGroups.GameGroupGameType.Highway:
                        // find first locked customization item
                        bonusData = retentionBonusConfig_highway.itemsBonuses.FirstOrDefault(q =>
                            !economy.IsCustomizationItemUnlocked(q.customizationID));
                        // if all items are unlocked - use soft currency bonus
                        if (bonusData == null && retentionBonusConfig_highway.softCurrencyBonus.Amount > 0)
                        {
                            bonusData = retentionBonusConfig_highway.softCurrencyBonus;
                        }
                        break;
                    case GameGroups.GameGroupGameType.HillRacer:
                        // find first locked customization item
                        bonusData = retentionBonusConfig_hillracer.itemsBonuses.FirstOrDefault(q =>
                            !economy.IsCustomizationItemUnlocked(q.customizationID));
                        // if all items are unlocked - use soft currency bonus
                        if (bonusData == null && retentionBonusConfig_hillracer.softCurrencyBonus.Amount > 0)
                        {
                            bonusData = retentionBonusConfig_hillracer.softCurrencyBonus;
                        }
                        break;
                    case GameGroups.GameGroupGameType.AirTraffic:
                        // find first locked customization item
                        bonusData = retentionBonusConfig_airtraffic.itemsBonuses.FirstOrDefault(q =>
                            !economy.IsCustomizationItemUnlocked(q.customizationID));
                        // if all items are unlocked - use soft currency bonus
                        if (bonusData == null && retentionBonusConfig_airtraffic.softCurrencyBonus.Amount > 0)
                        {
                            bonusData = retentionBonusConfig_airtraffic.softCurrencyBonus;
                        }
                        break;
                }

                
            }
            
            return bonusData;
        }

        /// <summary>
        /// Keeps a handle to the running countdown so StartTimer can stop it before starting
        /// another one.
        /// </summary>
        private Coroutine timerCoroutine;

        private void StartTimer()
        {
            ResetTimer();
            // Stopping first and then starting keeps a single countdown dispatching, even though
            // the claim time is rewritten many times.
            timerCoroutine = CoroutineManager.StartCoroutine(CountTime());
        }

        private void ResetTimer()
        {
            if (timerCoroutine != null)
            {
                CoroutineManager.StopCoroutine(timerCoroutine);
            }
        }

        private IEnumerator CountTime()
        {
            // Takes one snapshot of the remaining seconds, then subtracts the real time between
            // frames, which is unaffected by Time.timeScale. For example, 2.3 left dispatches 3,
            // and after a 0.5 s frame 1.8 dispatches 2.
            float timeLeft = SecondsToCollect;
            float lastCheckTime = Time.realtimeSinceStartup;
            while (timeLeft > 0)
            {
                OnTimerUpdate.Dispatch(Mathf.CeilToInt(timeLeft));
                yield return null;
                timeLeft -= Time.realtimeSinceStartup - lastCheckTime;
                lastCheckTime = Time.realtimeSinceStartup;
            }
            // The final 0 switches the button to its ready state and hides the standalone timer
            // view.
            OnTimerUpdate.Dispatch(0);
        }

        /// <summary>
        /// Try to claim current available bonus item
        /// </summary>
        public void CollectItem()
        {
            // A click ignored here covers both a bonus that was never set up and a wait that has
            // not yet elapsed.
            if (!IsReadyToCollect())
            {
                return;
            }

            IBonusData data = GetBonusData();
            Strategies.ICollectBonus strategy = data.CollectingStrategy;

            // Refresh overwrites this with the next bonus's wait. It stays 0 when no bonus
            // remains.
            CachedCollectSeconds = 0;

            // The bonus data chooses its own strategy, which either unlocks an item or adds
            // currency.
            strategy.Collect(data, economy);
            OnCollect.Dispatch(data);
            // The collected item is now unlocked, so GetBonusData moves on to the next locked item
            // and the full wait starts again, because keepProgress is false.
            Refresh();
        }

        private bool IsReadyToCollect()
        {
            return HasNextBonusInitialized() &&
                    SecondsToCollect <= 0;
        }

        /// <summary>
        /// Does the bonuses contains the customization item?
        /// </summary>
        public bool IsItemInBonus(CustomizationID id)
        {
            // Checks the whole item list, whether or not an item is unlocked. Unknown game types
            // answer false.
            switch ((GameGroups.GameGroupGameType)GameGroups.GameCtrl.instance.SelectGameNumber)
            {
                case GameGroups.GameGroupGameType.Train:
                    return retentionBonusConfig_train.itemsBonuses.Any(q => q.customizationID.Equals(id));
                case GameGroups.GameGroupGameType.Highway:
                    return retentionBonusConfig_highway.itemsBonuses.Any(q => q.customizationID.Equals(id));
                case GameGroups.GameGroupGameType.HillRacer:
                    return retentionBonusConfig_hillracer.itemsBonuses.Any(q => q.customizationID.Equals(id));
                case GameGroups.GameGroupGameType.AirTraffic:
                    return retentionBonusConfig_airtraffic.itemsBonuses.Any(q => q.customizationID.Equals(id));
                default:
                    return false;
            }
        }
    }
}
