/*
 * Lets a bot reappear ahead of the player once the player has gained enough on a virtual bot
 * moving at BotVelocity along x.
 */
using UnityEngine;

using H.Games.DuneRacer.Configs;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    public class FarBeforeBotSpawner : MonoBehaviour
    {
        [Header("Settings")]
        [SerializeField] BotSpawnerConfig config = null;

        [Header("Dependencies")]
        [SerializeField] Rigidbody2D playerBody = null;

        float distance = 0f;

        public bool CanSpawnBot()
        {
            return distance > config.SpawnDistance;
        }

        public void BotSpawnded()
        {
            distance = 0f;
        }

        void Update()
        {
            float deltaVelocity = playerBody.velocity.x - config.BotVelocity;
            distance += deltaVelocity * Time.deltaTime;
            // The floor means falling behind builds only a limited deficit. For example, gaining 2
            // units a second with SpawnDistance 10 allows a spawn after just over 5 seconds.
            distance = Mathf.Max(-config.SpawnDistance, distance);
        }
    }
}
