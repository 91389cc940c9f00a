/*
 * Drives the bottom menu from game-flow signals, mapping each signal to one BottomMenuState on the
 * view. Listeners are added on register and removed on remove, and registration ends in the Main
 * state. A loss offers Continue at most once per run, and only when the Continue ad is ready.
 * Otherwise the menu goes straight to game over, which also refreshes the currency bonus status.
 */
using CalsaLio.Ads.API.Data;
using CalsaLio.Ads.API.Models;
using CalsaLio.Core.Signals;
using CalsaLio.Economy.Bonuses.Currency;
using CalsaLio.Strange;

namespace CalsaLio.GameplayUI.BottomMenu
{
    public class BottomMenuMediator : HMediator<BottomMenuView>
    {
        #region Fields

        [Inject] private GameStartSignal gameStart;
        [Inject] private GamePauseSignal gamePause;
        [Inject] private GameLoseSignal gameLose;
        [Inject] private GameContinueSignal gameContinue;
        [Inject] private GameOverSignal gameOver;
        [Inject] private GameRestartSignal gameRestart;

        [Inject] private IFullscreenAdsModel fullscreenAdsModel;
        [Inject] private ICurrencyBonusModel currencyBonus;

        /// <summary>
        /// Set to true after a continue. Only ShowMain clears it, which happens on register and on
        /// restart.
        /// </summary>
        private bool hasContinued;

        #endregion


        #region Callbacks

        public override void OnRegister()
        {
            gameStart.AddListener(OnGameStart);
            gamePause.AddListener(OnGamePause);
            gameLose.AddListener(OnGameLose);
            gameContinue.AddListener(OnGameContinue);
            gameOver.AddListener(ShowGameOver);
            gameRestart.AddListener(ShowMain);

            // Sets a known view state and clears hasContinued before any signal arrives.
            ShowMain();
        }

        public override void OnRemove()
        {
            gameStart.RemoveListener(OnGameStart);
            gamePause.RemoveListener(OnGamePause);
            gameLose.RemoveListener(OnGameLose);
            gameContinue.RemoveListener(OnGameContinue);
            gameOver.RemoveListener(ShowGameOver);
            gameRestart.RemoveListener(ShowMain);
        }

        #endregion


        #region Game flow

        private void ShowMain()
        {
            hasContinued = false;
            View.Show(BottomMenuState.Main);
        }

        private void OnGameStart()
        {
            View.Show(BottomMenuState.Gameplay);
        }

        private void OnGamePause(bool isPaused)
        {
            View.Show(isPaused ? BottomMenuState.Pause : BottomMenuState.Gameplay);
        }

        private void OnGameLose()
        {
            // Example: on the first loss with a ready ad, Continue is shown. After continuing, the
            // next loss finds hasContinued true and goes to game over.
            if (!hasContinued && fullscreenAdsModel.IsAdReady(AdPlacement.Continue))
            {
                View.Show(BottomMenuState.Continue);
            }
            else
            {
                ShowGameOver();
            }
        }

        private void OnGameContinue()
        {
            hasContinued = true;
            View.Show(BottomMenuState.Gameplay);
        }

        private void ShowGameOver()
        {
            View.Show(BottomMenuState.GameOver);
            // This runs on every game-over path: a direct GameOverSignal, a skipped continue, or a
            // loss with no continue offered.
            currencyBonus.RefreshStatus();
        }

        #endregion
    }
}
