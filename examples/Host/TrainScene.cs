/*
 * Builds the train gameplay scene from two new component objects, four controller and train
 * prefabs, and the quest popup.
 */
using ChooChoo;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class TrainScene
    {
        public static void Build()
        {
            new GameObject("GameController").AddComponent<GameController>();
            new GameObject("Score").AddComponent<Score>();
            Scenes.Spawn("ChooChoo/AudioController");
            Scenes.Spawn("ChooChoo/LevelController");
            Scenes.Spawn("ChooChoo/QuestController");
            Scenes.Spawn("ChooChoo/Train");

            GameObject popUp = Scenes.Spawn("ChooChoo/QuestPopUp");
            // Passing true includes inactive children, so the button and progress bar are found
            // even while hidden, and a click calls the bar's Hide.
            popUp.GetComponentInChildren<Button>(true).onClick.AddListener(popUp.GetComponentInChildren<QuestProgressBar>(true).Hide);
        }
    }
}
