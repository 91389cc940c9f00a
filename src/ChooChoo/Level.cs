/*
 * A level asset that hands out block presets in order across its list of level presets, skipping a
 * tunnel preset that would directly follow another tunnel. The TunnelChecker must be set before
 * the first NextBlockPreset call, because the setter stores the checker and rewinds to before the
 * first preset. OnLevelChanged fires when the last block of the last preset is handed out.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

namespace ChooChoo
{
    [CreateAssetMenu(menuName = "Choo Choo/Level")]
    public class Level : ScriptableObject
    {
        public List<LevelPreset> LevelPresets;

        [SerializeField]
        private int highScoreThreshold;

        [SerializeField]
        private int baseScore;

        public UnityAction OnLevelChanged = () => { };

        private TunnelChecker tunnelChecker;
        private int presetIndex;
        private int blockIndex;

        public LevelPreset CurrentPreset { get; private set; }

        public TunnelChecker TunnelChecker
        {
            set
            {
                tunnelChecker = value;
                CurrentPreset = null;
                // Set to -1 so that the first increment in LoadNextPreset lands on index 0.
                presetIndex = -1;
            }
        }

        public bool HighScoreThresholdReached(int highScore)
        {
            return highScore >= highScoreThreshold;
        }

        /// <summary>
        /// Resets the shared Score singleton's current score to this level's base score.
        /// </summary>
        public void ActivateBaseScore()
        {
            Score.Instance.CurrentScore = baseScore;
        }

        public BlockPreset NextBlockPreset()
        {
            if (CurrentPreset == null || blockIndex >= CurrentPreset.BlockPresets.Count)
            {
                LoadNextPreset();
            }

            BlockPreset blockPreset = CurrentPreset.BlockPresets[blockIndex++];
            // Checked after the increment, so the event fires on the same call that returns the
            // final block, for example block 4 of 4 in the last preset.
            if (blockIndex >= CurrentPreset.BlockPresets.Count && presetIndex == LevelPresets.Count - 1)
            {
                OnLevelChanged();
            }

            return blockPreset;
        }

        private void LoadNextPreset()
        {
            // Advances at least once. A repeated tunnel is skipped unless it is the last preset,
            // which is kept anyway. Each check updates the checker's memory, so a run of several
            // tunnels is skipped past.
            do
            {
                presetIndex++;
                CurrentPreset = LevelPresets[presetIndex];
            }
            while (tunnelChecker.IsRepeatedTunnel(CurrentPreset) && presetIndex < LevelPresets.Count - 1);

            blockIndex = 0;
        }
    }
}
