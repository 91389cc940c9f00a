/*
 * Shows the text on OnLevelStarted and hides it on any level finish; while the text is active,
 * Update rewrites it each frame with BotsController's position for Id.
 */
using H.Games.DuneRacer.Gameplay.Bots;
using H.Games.DuneRacer.Levels;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    // Shows the bot's rank above it while the level runs. Disabled in the prefab: BotFactory sets its references and enables it.
    public class BotPositionDisplay : MonoBehaviour
    {
        /// <summary>
        /// These public fields must be set before the component is enabled, as OnEnable subscribes
        /// through them at once.
        /// </summary>
        public LevelBeginController LevelBeginController;
        public LevelFinishController LevelFinishController;
        public BotsController BotsController;
        public int Id;

        [SerializeField] private TextMesh text;

        private void OnEnable()
        {
            LevelBeginController.OnLevelStarted += Show;
            LevelFinishController.OnLevelFinished += ProcessLevelFinished;
        }

        private void OnDisable()
        {
            LevelBeginController.OnLevelStarted -= Show;
            LevelFinishController.OnLevelFinished -= ProcessLevelFinished;
        }

        private void ProcessLevelFinished(int level, bool success)
        {
            Hide();
        }

        private void Update()
        {
            // activeSelf reads the flag that Show and Hide set, even if a parent is inactive.
            if (text.gameObject.activeSelf)
            {
                text.text = BotsController.GetBotPosition(Id).ToString();
            }
        }

        public void Show()
        {
            text.gameObject.SetActive(true);
        }

        public void Hide()
        {
            text.gameObject.SetActive(false);
        }
    }
}
