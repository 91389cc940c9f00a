/*
 * Asset holding the speed thresholds and real-time delays, in seconds, that the tutorial
 * controller checks the player's speed against.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Output.Tutorial
{
    [CreateAssetMenu(menuName = "Dorrania/Output/Tutorial/Tutorial Controller Config")]
    public class TutorialControllerConfig : ScriptableObject
    {
        public float ShowTutorialVelocity;
        public float ShowTutorialDelay;
        public float HideTutorialVelocity;
        public float HideTutorialDelay;
    }
}
