// Stands in for the publisher's cross-promotion ad SDK (Percent.CrossPromotion): the calls do nothing.
namespace Percent
{
    public static class CrossPromotion
    {
        public static void addShowAdsToQueue() { }
        public static void showPrivacyWindow(bool _show) { }
    }
}
