/*
 * Loop part asset whose variants are LoopData; group and weight come from the base.
 */
using H.Games.DuneRacer.Paths.Data.Parts;
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Parts
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Paths/Parts/Loop", fileName = "Loop")]
    public class LoopConfig : ExtendedPartConfig<LoopData>
    {
    }
}
