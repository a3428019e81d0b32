// Stands in for the Anti-Cheat Toolkit's ObscuredPrefs (CodeStage.AntiCheat.ObscuredTypes): values kept plainly in PlayerPrefs under "ACTk_" keys.
using UnityEngine;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    public static class ObscuredPrefs
    {
        private const string Prefix = "ACTk_";

        public static int GetInt(string _key, int _default = 0) { return PlayerPrefs.GetInt(Prefix + _key, _default); }
        public static void SetInt(string _key, int _value) { PlayerPrefs.SetInt(Prefix + _key, _value); }
        public static bool GetBool(string _key, bool _default = false) { return PlayerPrefs.GetInt(Prefix + _key, _default ? 1 : 0) != 0; }
        public static void SetBool(string _key, bool _value) { PlayerPrefs.SetInt(Prefix + _key, _value ? 1 : 0); }
        public static string GetString(string _key, string _default = "") { return PlayerPrefs.GetString(Prefix + _key, _default); }
        public static void SetString(string _key, string _value) { PlayerPrefs.SetString(Prefix + _key, _value); }
        // Like the toolkit's, this clears every saved preference (ResetData wipes both kinds).
        public static void DeleteAll() { PlayerPrefs.DeleteAll(); }
        public static void Save() { PlayerPrefs.Save(); }
    }
}
