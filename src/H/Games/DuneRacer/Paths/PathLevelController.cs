/*
 * ScriptableObject tracking the current level number and the x where the current level began. The
 * level is read from the game save on first access and then kept only in memory. Level length
 * comes from levelLengths for that level. CanStartNewLevel and GetLevelProgress measure an x
 * against levelStart using that length.
 */
using H.Games.DuneRacer.Configs.Gameplay.Paths;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Saves;
using CalsaLio.API;
using UnityEngine;

namespace H.Games.DuneRacer.Paths
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Paths/Path Level Controller", fileName = "Path Level Controller")]
    public class PathLevelController : ScriptableObject
    {
        [SerializeField]
        private ExtendedFloatRange levelLengths;

        /// <summary>
        /// Null until first read; changes here are not written back to the save.
        /// </summary>
        private int? level;
        private float levelStart;

        public int Level
        {
            get
            {
                TryInitializeLevel();
                return level.Value;
            }
            private set
            {
                // Loading first makes Level++ increment the saved value rather than read an empty
                // value.
                TryInitializeLevel();
                level = value;
            }
        }

        private void TryInitializeLevel()
        {
            if (!level.HasValue)
            {
                GameSave gameSave = HApi.Gameplay.GetCustomSave<GameSave>();
                level = gameSave.Level;
            }
        }

        public float LevelStart => levelStart;

        public float GetLevelLength()
        {
            return levelLengths.GetValue(Level);
        }

        public bool CanStartNewLevel(float x)
        {
            return x - levelStart >= GetLevelLength();
        }

        public void StartNextLevel(float x, bool increaseLevel)
        {
            levelStart = x;

            if (increaseLevel)
            {
                Level++;
            }
        }

        public float GetLevelProgress(float x)
        {
            // With levelStart 100, length 200 and x 150 the progress is 0.25; it goes above 1 past
            // the level end.
            return (x - levelStart) / GetLevelLength();
        }
    }
}
