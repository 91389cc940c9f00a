/*
 * Wires the core context: it binds shared signals and models across contexts, attaches mediators
 * to currency and bonus buttons, and maps signals to commands. The map-bindings and post-bindings
 * signals each run a fixed command sequence, the latter ending by loading the gameplay UI and then
 * gameplay. After bindings, it initialises the static HApi facade from this binder, so game code
 * reaches the same models and signals. Several model instances are bound under more than one
 * interface, so those interfaces share state.
 */
using CalsaLio.Ads.API.Models;
using CalsaLio.API;
using CalsaLio.AsyncLoader.Commands;
using CalsaLio.Audio;
using CalsaLio.Audio.API;
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Economy;
using CalsaLio.Economy.Bonuses;
using CalsaLio.Economy.Bonuses.Api;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Economy.Bonuses.Currency.Commands;
using CalsaLio.Economy.Bonuses.RetentionBonus;
using CalsaLio.Economy.Bonuses.RetentionBonus.Commands;
using CalsaLio.Economy.Currency;
using CalsaLio.Economy.Customization;
using CalsaLio.GameplayUI.BottomMenu;
using CalsaLio.Leaderboards.API.Models;
using CalsaLio.Loader;
using CalsaLio.Profile;
using CalsaLio.Profile.Avatars;
using CalsaLio.Profile.Nicknames;
using CalsaLio.Save;
using CalsaLio.Score;
using CalsaLio.Settings.ClearData;
using CalsaLio.Statistics;
using CalsaLio.Statistics.API;
using CalsaLio.Strange;
using CalsaLio.Strange.Audio;
using UnityEngine;

namespace CalsaLio.Core.Context
{
    public class CoreContext : HContext
    {
        public CoreContext(MonoBehaviour view) : base(view)
        {
        }

        protected override void mapBindings()
        {
            Debug.Log("[CoreContext] mapBindings()");

            BindSignals();
            BindModels();

            mediationBinder.BindView<SoftCurrencyIcon>().ToMediator<SoftCurrencyIconMediator>();
            // Each of these views gets two mediators: the bonus logic and a button sound.
            mediationBinder.BindView<CurrencyBonusButton>().ToMediator<CurrencyBonusMediator>()
                .ToMediator<HButtonSoundMediator>();
            mediationBinder.BindView<RetentionBonusButton>().ToMediator<RetentionBonusMediator>()
                .ToMediator<HButtonSoundMediator>();

            // InSequence runs these commands one after another, each starting only when the
            // previous one finishes.
            commandBinder.Bind<HMapContextBindingsSignal>()
                .To<BindAsyncLoaderCommand>()
                .To<BindScoreCommand>()
                .To<BindBottomBarCommand>()
                .InSequence();

            // Profile and economy are set up before the bonuses, and the gameplay UI is loaded
            // before gameplay.
            commandBinder.Bind<HPostContextBindingsSignal>()
                .To<InitProfileCommand>()
                .To<InitEconomyCommand>()
                .To<InitCurrencyBonusCommand>()
                .To<InitRetentionBonusCommand>()
                .To<LoadGameplayUICommand>()
                .To<LoadGameplayCommand>()
                .InSequence();

            commandBinder.Bind<GameStartSignal>().To<ResetCurrentScoreCommand>();
            // A restart reuses the gameplay-loading command from startup.
            commandBinder.Bind<GameRestartSignal>().To<LoadGameplayCommand>();
            // HApi.Gameplay.LoseGame and UpdateBestScore dispatch this signal.
            commandBinder.Bind<UpdateBestScoreSignal>().To<UpdateBestScoreCommand>();
            // Every rewarded ad, whatever its placement, runs the currency bonus reward command.
            commandBinder.Bind<AdRewardedSignal>().To<RewardCurrencyBonusCommand>();
            commandBinder.Bind<CollectCurrencyBonusSignal>().To<CollectCurrencyBonusCommand>();
            // One collection runs the claimed-count increment command and then the window command.
            commandBinder.Bind<RetentionBonusCollectedSignal>()
                .To<IncrementRetentionBonusClaimedCommand>()
                .To<ShowRetentionBonusWindowCommand>();
            // Clearing data sends the erasure request, then clears prefs, models and coroutines,
            // in that order.
            commandBinder.Bind<ClearDataSignal>()
                .To<SendErasureRequestCommand>()
                .To<ClearPrefsCommand>()
                .To<ClearModelsCommand>()
                .To<ClearCoroutinesCommand>()
                .InSequence();
        }

        protected override void postBindings()
        {
            // Base bindings finish before HApi.Init injects, so every binding it needs exists.
            base.postBindings();

            HApi.Init(injectionBinder);
        }

        /// <summary>
        /// ToSingleton with CrossContext makes each signal one instance shared by every context, so
        /// a dispatch in gameplay reaches listeners bound here.
        /// </summary>
        private void BindSignals()
        {
            injectionBinder.Bind<GameStartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GamePauseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameLoseSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameContinueSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameOverSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<GameRestartSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<UpdateBestScoreSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AdRewardedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnSoftCurrencySignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCustomizationUnlockedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCustomizationActivatedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCustomizationUnlockFailedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<NicknameChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<AvatarChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<CollectCurrencyBonusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<OnCurrencyBonusStatusSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusTimerUpdateSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusCollectedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<RetentionBonusChangedSignal>().ToSingleton().CrossContext();
            injectionBinder.Bind<ClearDataSignal>().ToSingleton().CrossContext();
        }

        private void BindModels()
        {
            injectionBinder.Bind<IConfigService>().To<ConfigService>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICustomSaveModel>().To<CustomSaveModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IAudioPlayerModel>().To<AudioPlayerModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IEconomyModel>().To<EconomyModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IProfileModel>().To<ProfileModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ILeaderboardModel>().To<LocalLeaderboardModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<IBonusesModel>().To<BonusesModel>().ToSingleton().CrossContext();
            injectionBinder.Bind<ICurrencyBonusModel>().To<CurrencyBonusModel>().ToSingleton().CrossContext();
            // Bound to the AvatarsFactory found in loaded scenes at the moment bindings are
            // mapped.
            injectionBinder.Bind<AvatarsFactory>().ToValue(Object.FindObjectOfType<AvatarsFactory>()).CrossContext();

            // One GameStatistics serves the gameplay, lifetime and economy statistics, so counts
            // written through one interface show through the others.
            GameStatistics statistics = new GameStatistics();
            injectionBinder.Bind<IGameplayStatistics>().ToValue(statistics).CrossContext();
            injectionBinder.Bind<ILifetimeStatistics>().ToValue(statistics).CrossContext();
            injectionBinder.Bind<IEconomyStatistics>().ToValue(statistics).CrossContext();

            // The same AdsModel answers both ad interfaces.
            AdsModel ads = new AdsModel();
            injectionBinder.Bind<IFullscreenAdsModel>().ToValue(ads).CrossContext();
            injectionBinder.Bind<IAdsEnabledModel>().ToValue(ads).CrossContext();

            // The retention bonus doubles as the bonus-item model that BonusesModel consults.
            RetentionBonusModel retentionBonus = new RetentionBonusModel();
            injectionBinder.Bind<IRetentionBonusModel>().ToValue(retentionBonus).CrossContext();
            injectionBinder.Bind<IBonusItemModel>().ToValue(retentionBonus).CrossContext();
        }
    }
}
