using System;
using UnityEngine;

/// <summary>
/// The game's ads, shown through the ad network (MoPub). Instance is created on first use when no
/// manager has woken in the scene.
/// </summary>
public class MoPubAdManager : MonoBehaviour
{
    private static MoPubAdManager instance;

    public static MoPubAdManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("MoPubAdManager").AddComponent<MoPubAdManager>();
            }
            return instance;
        }
    }

    private void Awake()
    {
        instance = this;
    }

    public void ShowBanner()
    {
        MoPub.ShowBanner(true);
    }

    public void HideBanner()
    {
        MoPub.ShowBanner(false);
    }

    public void ShowInterstitialAd()
    {
        MoPub.ShowInterstitialAd(() => AppsFlyerEvneDorTraker.ShowIS());
    }

    /// <summary>
    /// The reward is given only after the video was watched to its end, after the view is tracked
    /// and counted for the Show_Ads quest.
    /// </summary>
    public void ShowRewardedVideo(Action _onReward)
    {
        MoPub.ShowRewardedVideo(() =>
        {
            AppsFlyerEvneDorTraker.ShowRV();
            QuestDataContainer.AddQuestCount(E_QuestType.Show_Ads);
            _onReward();
        });
    }
}
