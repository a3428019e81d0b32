/*
 * Changes scenes through the loading scene after hiding the banner ad, then frees unused assets
 * and runs a garbage collection. Going to "Main" through the instance method first shows an
 * interstitial ad.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneMove : MonoBehaviour
{
    public void SceneChange(string _name)
    {
        if (_name == "Main")
        {
            MoPubAdManager.Instance.ShowInterstitialAd();
        }
        MoPubAdManager.Instance.HideBanner();
        LoadingScene.SceneLoad(_name);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }

    public static void SceneChange_s(string _name)
    {
        MoPubAdManager.Instance.HideBanner();
        LoadingScene.SceneLoad(_name);
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
    }
}
