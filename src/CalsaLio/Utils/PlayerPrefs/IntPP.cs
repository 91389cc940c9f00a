/*
 * Wraps one integer stored through HPlayerPrefs under a fixed key. Reads fall back to the given
 * default, and the value converts implicitly to int.
 */
namespace CalsaLio.Utils.PlayerPrefs
{
    public class IntPP
    {
        private readonly string key;
        private readonly int defaultValue;

        public IntPP(string key, int defaultValue)
        {
            this.key = key;
            this.defaultValue = defaultValue;
        }

        public int Value
        {
            get => HPlayerPrefs.GetInt(key, defaultValue);
            set => HPlayerPrefs.SetInt(key, value);
        }

        public static implicit operator int(IntPP pp)
        {
            return pp.Value;
        }
    }
}
