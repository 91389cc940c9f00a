/*
 * Remembers whether the last checked preset was a tunnel, and flags a tunnel that immediately
 * follows another.
 */
namespace ChooChoo
{
    public class TunnelChecker
    {
        private bool previousWasTunnel;

        public bool IsRepeatedTunnel(LevelPreset preset)
        {
            bool repeated = preset.IsTunnel && previousWasTunnel;
            previousWasTunnel = preset.IsTunnel;
            return repeated;
        }
    }
}
