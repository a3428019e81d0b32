// Stands in for the publisher's cross-promotion ad SDK (Percent.CrossPromotion): the calls are recorded.
namespace Percent
{
    public static class CrossPromotion
    {
        public static int AdsQueued { get; private set; }
        public static bool? PrivacyWindowShown { get; private set; }

        public static void addShowAdsToQueue() { AdsQueued++; }
        public static void showPrivacyWindow(bool _show) { PrivacyWindowShown = _show; }
    }
}
