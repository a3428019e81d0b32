/*
 * Tests how the current language is chosen and switched. The first read takes the device language
 * and keeps it. The language toggle in the options screen switches the texts bound through
 * UI_LanguageTransText and LanguageTransText, and it saves the choice. Listeners are notified
 * after the language has changed.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class LanguageTests
{
    public LanguageTests() { Host.Reset(); }

    [Fact]
    public void FirstReadFollowsTheDeviceAndThenStays()
    {
        Assert.Equal(E_Language.English, LanguageContainer.NowLanguage);
        // After the reset, the next read takes the device language again. Once read, it stays the
        // same even if the device setting changes.
        Host.Reset();
        Application.systemLanguage = SystemLanguage.Korean;
        Assert.Equal(E_Language.Korea, LanguageContainer.NowLanguage);
        Application.systemLanguage = SystemLanguage.English;
        Assert.Equal(E_Language.Korea, LanguageContainer.NowLanguage);
    }

    [Fact]
    public void OptionToggleSwitchesTextsAndSaves()
    {
        UI_Toggle language = null;
        UI_Option option = null;
        Text label = null, made = null;
        Host.Scene(() =>
        {
            UI_Toggle[] toggles = new UI_Toggle[3];
            for (int i = 0; i < 3; i++)
            {
                toggles[i] = new GameObject().AddComponent<UI_Toggle>();
                // Every toggle starts on, and English is the language while the language toggle is
                // on.
                Host.Set(toggles[i], "isOn", true);
            }
            language = toggles[2];
            option = new GameObject().AddComponent<UI_Option>();
            Host.Set(option, "musicToggle", toggles[0]);
            Host.Set(option, "soundEffectToggle", toggles[1]);
            Host.Set(option, "languageToggle", language);
            UI_LanguageTransText trans = new GameObject().AddComponent<UI_LanguageTransText>();
            label = trans.gameObject.AddComponent<Text>();
            Host.Set(trans, "transText", label);
            Host.Set(trans, "kor", "시작");
            Host.Set(trans, "eng", "Start");
            made = new GameObject().AddComponent<Text>();
        });
        // A LanguageTransText created in code binds a Text that is not a scene component, with its
        // Korean and English strings.
        new LanguageTransText(made, "춤", "Dance");
        Host.Frame();
        Assert.Equal(("Start", "Dance"), (label.text, made.text));

        // A listener that reads the language during the change sees the new one, and it stays saved.
        E_Language seen = E_Language.English;
        System.Action<E_Language> read = _ => seen = LanguageContainer.NowLanguage;
        LanguageContainer.languageChangeEvent += read;
        language.Toggle();
        LanguageContainer.languageChangeEvent -= read;
        Assert.Equal(("시작", "춤"), (label.text, made.text));
        Assert.Equal((E_Language.Korea, E_Language.Korea), (seen, LanguageContainer.NowLanguage));

        // Toggling a second time switches back to English texts.
        language.Toggle();
        Assert.Equal(("Start", "Dance"), (label.text, made.text));
        Assert.Equal(E_Language.English, LanguageContainer.NowLanguage);

        // Reopening the options screen keeps the language.
        option.gameObject.SetActive(false);
        option.gameObject.SetActive(true);
        Assert.Equal(("Start", E_Language.English), (label.text, LanguageContainer.NowLanguage));
    }
}
