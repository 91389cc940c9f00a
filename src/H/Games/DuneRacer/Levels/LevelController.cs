/*
 * Keeps the current level number, which Awake loads from the custom save. NextLevel increments it
 * and writes it back with the stored path cleared. It also reports the level as the current score,
 * updates the best score and saves, and only then notifies listeners.
 */
using H.Games.DuneRacer.Inputs;
using H.Games.DuneRacer.Saves;
using CalsaLio.API;
using UnityEngine;
using UnityEngine.Events;

namespace H.Games.DuneRacer.Levels
{
    public class LevelController : MonoBehaviour
    {
        public UnityAction<int> OnLevelUpdated;

        private int level;

        #region Properties

        public int Level => level;

        #endregion

        private void Awake()
        {
            var save = HApi.Gameplay.GetCustomSave<GameSave>();
            level = save.Level;
        }

        public void NextLevel()
        {
            var save = HApi.Gameplay.GetCustomSave<GameSave>();
            level++;
            save.Level = level;
            save.StoredPath.Clear();
            HApi.Gameplay.SetCurrentScore(level);
            HApi.Gameplay.UpdateBestScore();
            // All save fields are changed before this one write, so they are stored together.
            HApi.Gameplay.SetCustomSave(save);

            OnLevelUpdated?.Invoke(level);
        }
    }
}
