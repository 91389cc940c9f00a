/*
 * A static pass-through to Unity PlayerPrefs that adds long values. Because PlayerPrefs has no
 * long type, longs are stored as their decimal text through SetString and parsed back from
 * GetString.
 */
namespace CalsaLio.Utils.PlayerPrefs
{
    public static class HPlayerPrefs
    {
        public static int GetInt(string key, int defaultValue = 0)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue);
        }

        public static void SetInt(string key, int value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value);
        }

        public static long GetLong(string key, long defaultValue = 0L)
        {
            // A missing key, or text that is not a valid long such as "12a", returns defaultValue.
            return long.TryParse(GetString(key), out long value) ? value : defaultValue;
        }

        public static void SetLong(string key, long value)
        {
            // Writes the text form, so GetString on the same key returns the digits.
            SetString(key, value.ToString());
        }

        public static string GetString(string key, string defaultValue = "")
        {
            return UnityEngine.PlayerPrefs.GetString(key, defaultValue);
        }

        public static void SetString(string key, string value)
        {
            UnityEngine.PlayerPrefs.SetString(key, value);
        }

        public static bool HasKey(string key)
        {
            return UnityEngine.PlayerPrefs.HasKey(key);
        }

        public static void DeleteKey(string key)
        {
            UnityEngine.PlayerPrefs.DeleteKey(key);
        }

        public static void DeleteAll()
        {
            UnityEngine.PlayerPrefs.DeleteAll();
        }
    }
}
