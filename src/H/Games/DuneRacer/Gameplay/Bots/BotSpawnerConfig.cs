/*
 * Spawn settings for one side of the player. The BotsController reads the offsets and the limit,
 * and FarBeforeBotSpawner reads the velocity and the distance.
 */
using UnityEngine;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Bots/Bot Spawner", fileName = "Bot Spawner")]
    public class BotSpawnerConfig : ScriptableObject
    {
        public float SpawnOffset = 0f;
        public float InactiveOffset = 0f;
        public int ActiveLimit = 0;
        public float BotVelocity = 0f;
        public float SpawnDistance = 0f;
    }
}
