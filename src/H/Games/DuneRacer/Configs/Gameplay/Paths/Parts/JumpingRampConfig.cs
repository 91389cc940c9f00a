/*
 * Jumping ramp part asset whose variants are JumpingRampData; group and weight come from the base.
 */
using H.Games.DuneRacer.Paths.Data.Parts;
using UnityEngine;

namespace H.Games.DuneRacer.Configs.Gameplay.Paths.Parts
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Paths/Parts/Jumping Ramp", fileName = "Jumping Ramp")]
    public class JumpingRampConfig : ExtendedPartConfig<JumpingRampData>
    {
    }
}
