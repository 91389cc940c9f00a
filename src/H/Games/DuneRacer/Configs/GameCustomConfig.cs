/*
 * Config asset with three ExtendedFloatRange curves, named for time scale and for crash damage
 * from angle and from velocity, all starting empty.
 */
using CalsaLio.Config;
using H.Games.DuneRacer.Maths;
using UnityEngine;

namespace H.Games.DuneRacer.Configs
{
    [CreateAssetMenu(menuName = "Dorrania/Config/Game Custom Config", fileName = "GameCustomConfig")]
    public class GameCustomConfig : AbstractConfig
    {
        public ExtendedFloatRange TimeScale = new ExtendedFloatRange();
        public ExtendedFloatRange CrashAngleToDamage = new ExtendedFloatRange();
        public ExtendedFloatRange CrashVelocityToDamage = new ExtendedFloatRange();
    }
}
