/*
 * Turns a LayerType into its layer number and a one-bit mask; for example, Road at 9 gives a mask
 * of 512.
 */
namespace Game.Code.Utilities
{
    public static class LayerConverter
    {
        public static int GetLayerId(LayerType type)
        {
            return (int)type;
        }

        public static int GetLayerMask(LayerType type)
        {
            return 1 << GetLayerId(type);
        }
    }
}
