/*
 * Decides once, when the object starts, whether the skip-level button appears, and hides it again
 * when gameplay starts. Start shows it only if the skip-level controller allows skipping on death
 * and HApi reports a custom reward ad ready. It then sends a show_skip_button analytics event with
 * the st1 parameter and the current level; otherwise it hides the button. The OnGameStarted
 * handler, subscribed in OnEnable, hides it whatever that check decided.
 */
using CalsaLio.API;
using H.Games.DuneRacer.Core;
using H.Games.DuneRacer.Levels;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class SkipButtonController : MonoBehaviour
    {
        [SerializeField] private SkipLevelButton          skipLevelButton;
        [SerializeField] private SkipLevelControllerBehaviour skipLevelControllerBehaviour;
        [SerializeField] private GameplayController       gameplayController;
        [SerializeField] private LevelController levelController;

        private int gamesPlayed;

        private AnalyticsParamData st1Param;

        private void Awake()
        {
            // Built in Awake because Unity runs Awake before Start, so the parameter already
            // exists when InitButton sends the event.
            st1Param = new AnalyticsParamData("st1", "gameplay");
        }


        private void Start()
        {
            InitButton();
        }


        private void InitButton()
        {
            if (skipLevelControllerBehaviour.Item.CanSkipLevelOnDeath() && HApi.Utils.IsCustomRewardAdReady())
            {
                skipLevelButton.Show();
                AnalyticsParamData LevelParam = new AnalyticsParamData("value", levelController.Level);
                HApi.Utils.SendAnalyticsEvent("show_skip_button", new[] { st1Param, LevelParam });
            }
            else
            {
                skipLevelButton.Hide();
            }
        }

        private void OnEnable()
        {
            gameplayController.OnGameStarted += ProcessGameStarted;
        }

        private void OnDisable()
        {
            // Unity's overloaded null test also catches a controller that was destroyed first
            // during teardown.
            if (gameplayController != null)
            {
                gameplayController.OnGameStarted -= ProcessGameStarted;
            }
        }

        private void ProcessGameStarted()
        {
            skipLevelButton.Hide();
        }

    }
}
