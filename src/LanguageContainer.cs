/*
 * Stores the chosen UI language in ObscuredPrefs and announces changes through a static event.
 * Reading NowLanguage reloads the value from storage each time, and the first load seeds a default
 * from the device's system language.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LanguageContainer
{
    /// <summary>
    /// Holds the last value loaded or set; SaveLanguage writes this field, not whatever storage
    /// currently holds.
    /// </summary>
    private static E_Language e_Language;

    public static E_Language NowLanguage
    {
        get
        {
            return LoadLanguage();
        }
    }

    /// <summary>
    /// This event is static, so a subscriber stays referenced until it unsubscribes itself.
    /// </summary>
    public static event System.Action<E_Language> languageChangeEvent;

    /// <summary>
    /// The value is saved before listeners run, so a handler that reads NowLanguage sees the new
    /// value.
    /// </summary>
    public static void SetLanguage(E_Language _e_Language)
    {
        e_Language = _e_Language;
        SaveLanguage();

        if (languageChangeEvent != null)
        {
            languageChangeEvent(e_Language);
        }

        Debug.Log("Translate To " + e_Language);
    }

    public static void SaveLanguage()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("Language", e_Language.ToString());
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
    }

    public static E_Language LoadLanguage()
    {
        // Runs once per install: Korean devices default to Korea and all others to English, and
        // the flag stops later loads from overwriting a chosen language.
        if (!CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetBool("HadSetDefault", false))
        {
            if (Application.systemLanguage == SystemLanguage.Korean)
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("Language", E_Language.Korea.ToString());
            }
            else
            {
                CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetString("Language", E_Language.English.ToString());
            }
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetBool("HadSetDefault", true);
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.Save();
        }

        // Enum.Parse throws if the stored text is not an E_Language member name; "Korea" is used
        // only when no value is stored.
        e_Language = (E_Language)System.Enum.Parse(typeof(E_Language), CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetString("Language", E_Language.Korea.ToString()));
        return e_Language;
    }

    public static bool IsNowKorea()
    {
        return NowLanguage == E_Language.Korea;
    }
}
