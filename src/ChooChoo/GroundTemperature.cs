/*
 * Ground temperatures a block can carry: Default or one of three seasons.
 */
namespace ChooChoo
{
    public enum GroundTemperature
    {
        Default,
        Summer,
        Autumn,
        Winter
    }
}
