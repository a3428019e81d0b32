/*
 * Puts the kor or eng string into transText for the current LanguageContainer language, once in
 * Awake and again on each languageChangeEvent.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LanguageTransText : MonoBehaviour
{
    [SerializeField] Text transText;
    [SerializeField] [TextArea] string kor;
    [SerializeField] [TextArea] string eng;

    private void Awake()
    {
        LanguageContainer.languageChangeEvent += TranslateLanguage;
        TranslateLanguage(LanguageContainer.NowLanguage);
    }
    private void OnDestroy()
    {
        // The event is reached through the type, so this unsubscribe keeps a destroyed object from
        // being called.
        LanguageContainer.languageChangeEvent -= TranslateLanguage;
    }

    public void TranslateLanguage(E_Language _e_Language)
    {
        switch(_e_Language)
        {
            case E_Language.Korea:
                transText.text = kor;
                break;
            case E_Language.English:
                transText.text = eng;
                break;
        }
    }
}
