/*
 * Slides an indicator along its local x axis to show how far the player has travelled through the
 * current level. On each level start it caches the level's start x and its length from the path
 * controller. Every frame it divides the player's offset from that start by the length and maps
 * the fraction into positionRange.
 */
using H.Games.DuneRacer.Levels;
using H.Games.DuneRacer.Maths;
using H.Games.DuneRacer.Paths;
using UnityEngine;

namespace H.Games.DuneRacer.Output
{
    public class MapProgressIndicator : MonoBehaviour
    {
        #region Private methods

        private void OnEnable()
        {
            levelBeginController.OnLevelStarted += ProcessLevelStarted;
        }

        private void OnDisable()
        {
            if (levelBeginController != null)
            {
                levelBeginController.OnLevelStarted -= ProcessLevelStarted;
            }
        }

        private void ProcessLevelStarted()
        {
            levelStart = pathLevelController.LevelStart;
            // These are read only here, so the indicator uses the values from the most recent
            // OnLevelStarted. Before the first start both are zero, and the fraction stays 0.
            levelLength = pathLevelController.GetLevelLength();
        }

        private void Update()
        {
            float currentPosition = player.position.x - levelStart;

            Vector3 localPoint = indicator.transform.localPosition;
            // A zero or negative length gives a fraction of 0 instead of dividing. Example: start
            // 100, player x 150 and length 200 give 0.25, which is passed to positionRange.Lerp.
            localPoint.x = positionRange.Lerp(levelLength > 0 ? currentPosition / levelLength : 0);

            indicator.transform.localPosition = localPoint;
        }

        #endregion

        #region Inspector variables

        [Header("Settings")]
        [SerializeField] private FloatRange positionRange;

        [Header("Dependencies")]
        [SerializeField] private Transform indicator;

        [SerializeField] private Transform player;

        [SerializeField] private PathLevelController pathLevelController;

        [SerializeField] private LevelBeginController levelBeginController;

        #endregion

        #region Private variables

        private float levelStart;

        private float levelLength;

        #endregion
    }
}
