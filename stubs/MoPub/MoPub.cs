// Stands in for the MoPub ad network SDK: no real ad is shown; an interstitial closes at once and every rewarded video is watched to its end.
using System;

public static class MoPub
{
    public static void ShowBanner(bool _shouldShow)
    {
    }

    public static void ShowInterstitialAd(Action _onClosed)
    {
        _onClosed();
    }

    public static void ShowRewardedVideo(Action _onWatched)
    {
        _onWatched();
    }
}
