/*
 * Decides whether the end-of-game currency bonus is available and how much it grants, for the game
 * type selected in GameCtrl. Init must run first to load one config per game type; until then
 * Amount is 0 and the bonus is not ready. RefreshStatus dispatches the readiness flag to listeners
 * such as the button mediator. Collect dispatches the granted amount on OnCollect and stores the
 * lifetime game count in a player-prefs value, which starts the cooldown counted by
 * gameplaysBetweenBonus.
 */
using CalsaLio.Config;
using CalsaLio.Core.Signals;
using CalsaLio.Statistics.API;
using CalsaLio.Utils.PlayerPrefs;
using CalsaLio.Strange;
using JetBrains.Annotations;
using GameGroups;

namespace CalsaLio.Economy.Bonuses.Currency
{
	[UsedImplicitly]
	public class CurrencyBonusModel : ICurrencyBonusModel
	{
		[Inject]
		private IConfigService configService;
		[Inject]
		private ILifetimeStatistics lifetimeStatistics;
		[Inject]
		private IGameplayStatistics gameplayStatistics;

		[Inject]
		public CollectCurrencyBonusSignal OnCollect { get; private set; }
		[Inject]
		public OnCurrencyBonusStatusSignal OnStatusChanged { get; private set; }


        //Config train
		private Train.CurrencyBonusConfig config_train;

        //Highway---
        private Highway.CurrencyBonusConfig config_highway;

        //HillRacer~~~
        private HillRacer.CurrencyBonusConfig config_hillracer;

        //AirTraffic+++
        private AirTraffic.CurrencyBonusConfig config_airtraffic;

		/// <summary>
		/// Lifetime game count at the last collect, kept in player prefs under this key with 0 as
		/// the default, so it survives restarts.
		/// </summary>
		private readonly IntPP lastBonusGamesPlayed = new IntPP("CalsaLio.Game.LastBonusGamesPlayed", 0);

		public int LastBonusGamesPlayed
		{
			get => lastBonusGamesPlayed;

			set => lastBonusGamesPlayed.Value = value;
		}

        /// <summary>
        /// Configured amount for the selected game, or 0 when its config is not loaded or the
        /// selection is none of the four handled types.
        /// </summary>
        public int Amount
        {
            get
            {

                switch(GameCtrl.instance.SelectGameNumber)
                {
                    case (int)GameGroupGameType.Train:
                        return config_train == null ? 0 : config_train.amount;
                    case (int)GameGroupGameType.Highway:
                        return config_highway == null ? 0 : config_highway.amount;
                    case (int)GameGroupGameType.HillRacer:
                        return config_hillracer == null ? 0 : config_hillracer.amount;
                    case (int)GameGroupGameType.AirTraffic:
                        return config_airtraffic == null ? 0 : config_airtraffic.amount;
                }

                return 0;
            }
		}

		/// <summary>
		/// Ready needs the selected game's config loaded and enabled, a positive Amount, strictly
		/// more than gameplaysBetweenBonus games since the last collect, and a last game at least
		/// minGameplayDuration long. Example: with the last collect at 10 games and 2 between
		/// bonuses, the bonus is ready from game 13 on, because 12 &gt; 12 fails.
		/// </summary>
		private bool IsReady
		{
			get
			{

                switch(GameCtrl.instance.SelectGameNumber)
                {
                    case (int)GameGroupGameType.Train:
                        return config_train != null && config_train.isEnabled && Amount > 0 && lifetimeStatistics.GamesPlayed > LastBonusGamesPlayed + config_train.gameplaysBetweenBonus && gameplayStatistics.LastGameDuration >= config_train.minGameplayDuration;
                    case (int)GameGroupGameType.Highway:
                        return config_highway != null && config_highway.isEnabled && Amount > 0 && lifetimeStatistics.GamesPlayed > LastBonusGamesPlayed + config_highway.gameplaysBetweenBonus && gameplayStatistics.LastGameDuration >= config_highway.minGameplayDuration;
                    case (int)GameGroupGameType.HillRacer:
                        return config_hillracer != null && config_hillracer.isEnabled && Amount > 0 && lifetimeStatistics.GamesPlayed > LastBonusGamesPlayed + config_hillracer.gameplaysBetweenBonus && gameplayStatistics.LastGameDuration >= config_hillracer.minGameplayDuration;
                    case (int)GameGroupGameType.AirTraffic:
                        return config_airtraffic != null && config_airtraffic.isEnabled && Amount > 0 && lifetimeStatistics.GamesPlayed > LastBonusGamesPlayed + config_airtraffic.gameplaysBetweenBonus && gameplayStatistics.LastGameDuration >= config_airtraffic.minGameplayDuration;    
                }

                return false;

			}
		}

		/// <summary>
		/// Loads all four configs regardless of the selected game, so a later game switch finds its
		/// config already cached.
		/// </summary>
		public void Init()
		{
			config_train = configService.GetConfig<Train.CurrencyBonusConfig>();
            config_highway = configService.GetConfig<Highway.CurrencyBonusConfig>();
            config_hillracer = configService.GetConfig<HillRacer.CurrencyBonusConfig>();
            config_airtraffic = configService.GetConfig<AirTraffic.CurrencyBonusConfig>();
        }

		/// <summary>
		/// Pushes the current readiness to OnStatusChanged; the button mediator shows or hides
		/// itself from it.
		/// </summary>
		public void RefreshStatus()
		{
			OnStatusChanged.Dispatch(IsReady);
		}

		public void Collect()
		{
			// Nothing happens when not ready; with a non-negative gameplaysBetweenBonus a second
			// call right after collecting dispatches nothing.
			if (IsReady)
			{
                switch(GameCtrl.instance.SelectGameNumber)
                {
                    case (int)GameGroupGameType.Train:
                        // Double mode pays the currency earned this gameplay only when it beats
                        // the configured amount: amount 50 with 80 earned dispatches 80, and 40
                        // earned dispatches 50.
                        if (config_train.IsDoubleModeEnabled && gameplayStatistics.AddedGameplayCurrency > Amount)
                        {
                            OnCollect.Dispatch(gameplayStatistics.AddedGameplayCurrency);
                        }
                        else
                        {
                            OnCollect.Dispatch(Amount);
                        }
                        // Storing the current game count here restarts the cooldown that IsReady
                        // checks.
                        LastBonusGamesPlayed = lifetimeStatistics.GamesPlayed;
                        break;
                    case (int)GameGroupGameType.Highway:
                        if (config_highway.IsDoubleModeEnabled && gameplayStatistics.AddedGameplayCurrency > Amount)
                        {
                            OnCollect.Dispatch(gameplayStatistics.AddedGameplayCurrency);
                        }
                        else
                        {
                            OnCollect.Dispatch(Amount);
                        }
                        LastBonusGamesPlayed = lifetimeStatistics.GamesPlayed;
                        break;
                    case (int)GameGroupGameType.HillRacer:
                        if (config_hillracer.IsDoubleModeEnabled && gameplayStatistics.AddedGameplayCurrency > Amount)
                        {
                            OnCollect.Dispatch(gameplayStatistics.AddedGameplayCurrency);
                        }
                        else
                        {
                            OnCollect.Dispatch(Amount);
                        }
                        LastBonusGamesPlayed = lifetimeStatistics.GamesPlayed;
                        break;
                    case (int)GameGroupGameType.AirTraffic:
                        if (config_airtraffic.IsDoubleModeEnabled && gameplayStatistics.AddedGameplayCurrency > Amount)
                        {
                            OnCollect.Dispatch(gameplayStatistics.AddedGameplayCurrency);
                        }
                        else
                        {
                            OnCollect.Dispatch(Amount);
                        }
                        LastBonusGamesPlayed = lifetimeStatistics.GamesPlayed;
                        break;
                }

			}
		}
	}
}
