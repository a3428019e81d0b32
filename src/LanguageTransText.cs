using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sets a Text to its Korean or English string and updates it whenever the language changes.
/// </summary>
public class LanguageTransText
{
    Text transText;
    string text_k;
    string text_e;

    public LanguageTransText(Text _transText, string _text_k, string _text_e)
    {
        // The static event keeps this instance reachable, so the finalizer that unsubscribes it
        // does not run while the subscription stays; TranslateText drops it once the Text is gone.
        LanguageContainer.languageChangeEvent += TranslateText;
        transText = _transText;
        text_k = _text_k;
        text_e = _text_e;

        TranslateText(LanguageContainer.NowLanguage);
    }

    public void TranslateText(E_Language _e_Language)
    {
        if (transText == null)
        {
            // Its Text is destroyed, so it stops listening.
            LanguageContainer.languageChangeEvent -= TranslateText;
            return;
        }

        // Any other language leaves the text unchanged.
        switch (_e_Language)
        {
            case E_Language.Korea:
                transText.text = text_k;
                break;
            case E_Language.English:
                transText.text = text_e;
                break;
        }
    }

    ~LanguageTransText()
    {
        LanguageContainer.languageChangeEvent -= TranslateText;
    }
}
