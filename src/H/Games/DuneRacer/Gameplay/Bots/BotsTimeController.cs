/*
 * Makes up four finish times around the player's own time. Each slot after the player's place adds
 * a random gap from botsTimeDifference to the previous time, and each slot before it subtracts
 * one.
 */
using UnityEngine;

using H.Games.DuneRacer.Gameplay.Player;
using H.Games.DuneRacer.Maths;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class BotsTimeController : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField] FloatRange botsTimeDifference = new FloatRange(0.9f, 1.1f);

        [Header("Dependencies")]
        [SerializeField] PlayerTimeController playerTimeController = null;
        [SerializeField] BotsController botsController = null;

        public float[] CalculateTimes()
        {
            float[] times = new float[4];
            float playerTime = playerTimeController.CalculateLevelDuration();
            // Zero-based slot of the player; for example, 2nd place is slot 1. With a player time
            // of 60 and gaps of 1, slots 0 to 3 read 59, 60, 61 and 62.
            int playerPosition = botsController.GetCurrentPosition() - 1;

            // Calculate for worse positions
            float botTime = playerTime;
            for (int i = playerPosition + 1; i < times.Length; ++i)
            {
                botTime += botsTimeDifference.GetRandom();
                times[i] = botTime;
            }

            // Calculate for better positions
            botTime = playerTime;
            for (int i = playerPosition - 1; i >= 0; --i)
            {
                botTime -= botsTimeDifference.GetRandom();

                // For places below 4th, the slots that are not written still subtract their gaps,
                // so the times shown sit further below the player's time.
                if (i < times.Length)
                {
                    times[i] = botTime;
                }
            }

            // Player's own slot (or the last slot) gets his actual finish time
            times[Mathf.Min(playerPosition, times.Length - 1)] = playerTime;

            return times;
        }
    }
}
