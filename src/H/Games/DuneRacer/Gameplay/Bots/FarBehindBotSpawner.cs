/*
 * Integrates, each frame, the gap between the configured bot speed and the player's horizontal
 * speed, floored at minus the spawn distance; a bot may spawn once the gap exceeds that distance,
 * and BotSpawnded zeroes it.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class FarBehindBotSpawner : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField]
        private BotSpawnerConfig config;

        [Header("Dependencies")]
        [SerializeField]
        private Rigidbody2D playerBody;

        private float distance;

        public bool CanSpawnBot()
        {
            return distance > config.SpawnDistance;
        }

        public void BotSpawnded()
        {
            distance = 0;
        }

        private void Update()
        {
            var diff = config.BotVelocity - playerBody.velocity.x;
            distance += diff * Time.deltaTime;
            distance = Mathf.Max(-config.SpawnDistance, distance);
        }
    }
}
