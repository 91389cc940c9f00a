/*
 * Builds inactive bot instances from a template under this object. It wires each instance's
 * position display to the level begin and finish controllers, the bots controller and a numeric
 * id, so the display can look the bot up later.
 */
using UnityEngine;

using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Output;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class BotFactory : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField] GameObject botTemplate = null;

        [Header("Dependencies")]
        [SerializeField] LevelBeginController levelBeginController = null;
        [SerializeField] LevelFinishController levelFinishController = null;

        public BotController Create(int id, BotsController botsController)
        {
            GameObject bot = Instantiate(botTemplate, transform);
            bot.SetActive(false);

            var positionDisplay = bot.GetComponent<BotPositionDisplay>();
            positionDisplay.LevelBeginController = levelBeginController;
            positionDisplay.LevelFinishController = levelFinishController;
            positionDisplay.BotsController = botsController;
            // BotsController.GetActiveBot finds bots by matching this id.
            positionDisplay.Id = id;
            positionDisplay.enabled = true;

            return bot.GetComponent<BotController>();
        }
    }
}
