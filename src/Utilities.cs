/*
 * Stores booleans in Unity's int preferences. Any nonzero stored int reads as true, and Flush
 * writes the preferences to storage.
 */
namespace Utilities
{
    /// <summary>
    /// Booleans stored as UnityEngine.PlayerPrefs ints (1 true, 0 false).
    /// </summary>
    public static class PlayerPrefs
    {
        public static bool GetBool(string key, bool defaultValue)
        {
            return UnityEngine.PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) != 0;
        }

        public static void SetBool(string key, bool value)
        {
            UnityEngine.PlayerPrefs.SetInt(key, value ? 1 : 0);
        }

        public static void Flush()
        {
            UnityEngine.PlayerPrefs.Save();
        }
    }
}
