/*
 * Runs the options panel. While it is enabled, it binds the music, sound-effect and language
 * toggles to their setters and makes each toggle show the stored setting. When onGame is set, it
 * pauses game time until the panel is disabled. The remaining buttons open external pages or
 * return to the Main scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Option : MonoBehaviour {

    [SerializeField]
    UI_Toggle musicToggle;
    [SerializeField]
    UI_Toggle soundEffectToggle;
    [SerializeField]
    UI_Toggle languageToggle;

    [SerializeField]
    bool onGame;

    [SerializeField]
    string moreGameIOSLink = "https://ios-store.example/developer/sample-studio";

    [SerializeField]
    string moreGameAOSLink = "https://android-store.example/dev/sample-studio";

    [SerializeField]
    string faceBookLink = "https://social.example/sample-studio";

    [SerializeField]
    string youtubeLink = "https://video.example/channel/sample-studio";


    public void OnEnable()
    {
        if(onGame)
        {
            // A time scale of 0 stops scaled time while the panel is open; OnDisable puts it back
            // to 1.
            Time.timeScale = 0;
        }
        Init();
    }

    public void OnDisable()
    {
        if (onGame)
        {
            Time.timeScale = 1;
        }
        musicToggle.ToggleEvent -= SoundControl.SetMusicMute;
        soundEffectToggle.ToggleEvent -= SoundControl.SetSoundEffectMute;
        languageToggle.ToggleEvent -= SetLanguage;
    }

    /// <summary>
    /// Handlers are added on every enable and removed on disable.
    /// </summary>
    public void Init()
    {
        musicToggle.ToggleEvent += SoundControl.SetMusicMute;
        soundEffectToggle.ToggleEvent += SoundControl.SetSoundEffectMute;
        languageToggle.ToggleEvent += SetLanguage;
        // On reads as not muted, so a toggle whose IsOn equals the mute flag shows the wrong state
        // and is flipped; the handlers are bound just above, before these flips.
        if (musicToggle.IsOn == SoundControl.GetMusicMute())
        {
            musicToggle.Toggle();
        }
        if (soundEffectToggle.IsOn == SoundControl.GetSoundEffectMute())
        {
            soundEffectToggle.Toggle();
        }
        // Likewise "on" reads as not English, so matching values mean it is out of sync.
        if(languageToggle.IsOn == (LanguageContainer.NowLanguage == E_Language.English))
        {
            languageToggle.Toggle();
        }
          
    }

    public void OpenMoreGame()
    {
        Application.OpenURL(moreGameAOSLink);
    }
    public void OpenFaceBook()
    {
        Application.OpenURL(faceBookLink);
    }
    public void OpenYoutube()
    {
        Application.OpenURL(youtubeLink);
    }

    public void ToHome()
    {
        SceneMove.SceneChange_s("Main");
    }
    /// <summary>
    /// Gets the toggle's event value, which is true while it is off: off means English, on means
    /// Korean.
    /// </summary>
    public void SetLanguage(bool _isEng)
    {
        if(_isEng)
        {
            LanguageContainer.SetLanguage(E_Language.English);
        }
        else
        {
            LanguageContainer.SetLanguage(E_Language.Korea);
        }
    }
}
