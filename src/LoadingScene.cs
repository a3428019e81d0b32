/*
 * Routes scene changes through a scene named "Loading". SceneLoad stores the target name
 * statically and opens that scene. Start then loads the stored target asynchronously, fills a
 * progress image and shows a random tip in the current language.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class LoadingScene : MonoBehaviour
{
    [SerializeField]
    private Image loadingImage;

    [SerializeField, TextArea()]
    private string[] loadingTexts;
    [SerializeField, TextArea()]
    private string[] loadingTextEng;

    [SerializeField]
    private Text loadingText;

    /// <summary>
    /// Because the field is static it survives the scene switch; "DanceBattle" is used if SceneLoad
    /// was never called.
    /// </summary>
    private static string willGoScene = "DanceBattle";

    public static void SceneLoad(string _sceneName)
    {
        willGoScene = _sceneName;
        SceneManager.LoadScene("Loading");
    }

    public void Start()
    {
        StartCoroutine(SceneLoading());

        SetLoadingText();
    }

    public IEnumerator SceneLoading()
    {
        // Waits one frame so the loading scene is drawn before the asynchronous load begins.
        yield return null;

        AsyncOperation ao = SceneManager.LoadSceneAsync(willGoScene);

        while (!ao.isDone)
        {
            if (loadingImage != null)
            {
                loadingImage.fillAmount = ao.progress;
            }
            yield return null;
        }
    }

    public void SetLoadingText()
    {
        switch (LanguageContainer.NowLanguage)
        {
            case E_Language.Korea:
                // Integer Random.Range excludes the maximum, so every index can be picked; an
                // empty array gives index 0, and the indexing throws.
                loadingText.text = loadingTexts[Random.Range(0, loadingTexts.Length)];
                break;
            case E_Language.English:
                loadingText.text = loadingTextEng[Random.Range(0, loadingTextEng.Length)];
                break;
            default:
                break;
        }
    }
}
