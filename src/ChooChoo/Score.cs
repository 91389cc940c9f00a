/*
 * Keeps the current score in a static singleton and pushes each change to HApi's gameplay API. The
 * best score is read from that same API.
 */
using CalsaLio.API;
using UnityEngine;

namespace ChooChoo
{
    public class Score : MonoBehaviour
    {
        public static Score Instance;

        private int currentScore;

        public int HighScore => HApi.Gameplay.GetBestScore();

        public int CurrentScore
        {
            get => currentScore;
            set
            {
                currentScore = value;
                HApi.Gameplay.SetCurrentScore(value);
            }
        }

        private void Awake()
        {
            Instance = this;
        }

        public bool TutorialShouldBeShown()
        {
            // The tutorial shows while the best score is strictly below the config threshold, for
            // example a best of 40 against a threshold of 50.
            return HighScore < HApi.Utils.GetConfig<ChooChooConfig>().TutorialShownUntilHighScore;
        }
    }
}
