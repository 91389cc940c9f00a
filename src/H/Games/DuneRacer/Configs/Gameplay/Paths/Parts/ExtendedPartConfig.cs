/*
 * An asset per part kind: variants of type T, a group and two weight curves.
 */
using H.Games.DuneRacer.Configs.Gameplay.Paths.Groups;
using H.Games.DuneRacer.Maths;
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Parts
{
    // Variants of a part, and its spawn weight: by level times by progress within the level (0..1).
    public abstract class ExtendedPartConfig<T> : ScriptableObject, IExtendedPartConfig<T>
    {
        [SerializeField] private T[] variants;
        [SerializeField] private GroupConfig groupConfig;
        [SerializeField] private ExtendedFloatRange levelProbability = new ExtendedFloatRange();
        [SerializeField] private ExtendedFloatRange progressProbability = new ExtendedFloatRange();

        public IGroupConfig GroupConfig => groupConfig;

        public T GetRandom()
        {
            // Integer Random.Range excludes the upper bound, so every index from 0 to Length - 1
            // can come out.
            return variants[Random.Range(0, variants.Length)];
        }

        public float GetProbability(int level, float progress)
        {
            // Example: 0.5 from the level curve and 0.4 from the progress curve give a weight of
            // 0.2.
            return levelProbability.GetValue(level) * progressProbability.GetValue(progress);
        }
    }
}
