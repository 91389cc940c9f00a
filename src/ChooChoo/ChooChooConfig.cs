/*
 * A ScriptableObject config, created from the Choo Choo asset menu, holding train speeds,
 * speed-raise intervals, the continue reset length and the tutorial score threshold.
 */
using CalsaLio.Config;
using UnityEngine;

namespace ChooChoo {
    [CreateAssetMenu (fileName = "ChooChooConfig", menuName = "Choo Choo")]
    public class ChooChooConfig : AbstractConfig {
        [SerializeField] public int BlocksToResetAfterContinue = 15;

        [SerializeField] public int RaiseSpeedEachBlocks = 50;

        [SerializeField] public int RaiseSpeedEachPoints = 20;

        [SerializeField] public float SpeedInterval = 2f;

        [SerializeField] public float TrainSpeed = 20;
        
        [SerializeField] public float TrainTopSpeed = 35;

        [SerializeField] public int TutorialShownUntilHighScore = 15;
    }
}
