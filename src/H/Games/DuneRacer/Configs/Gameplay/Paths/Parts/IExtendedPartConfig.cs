/*
 * A part config's group rules, a random variant and its spawn weight.
 */
using H.Games.DuneRacer.Configs.Gameplay.Paths.Groups;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Parts
{
    public interface IExtendedPartConfig<T>
    {
        IGroupConfig GroupConfig { get; }

        T GetRandom();

        float GetProbability(int level, float progress);
    }
}
