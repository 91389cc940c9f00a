/*
 * Tuning for BotsController: where bots appear relative to the path, separate spawn settings for
 * bots ahead and behind, and the level-based total and starting bot counts.
 */
using UnityEngine;

using H.Games.DuneRacer.Maths;

namespace H.Games.DuneRacer.Gameplay.Bots
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Bots/Bots Controller", fileName = "Bots Controller")]
    public class BotsControllerConfig : ScriptableObject
    {
        [Header("Settings")]
        public Vector3 BotSpawnOffset = default;
        public float BotStartSpawnOffset = 0f;
        public BotSpawnerConfig FarBehind = null;
        public BotSpawnerConfig FarBefore = null;

        [Header("Num of Bots")]
        public ExtendedFloatRange NumOfBots = default;
        public ExtendedFloatRange NumOfStartingBots = default;
    }
}
