/*
 * Tests that the tracker's rich events go out once, and that the rewarded video view event adds a
 * three-views event on the third call. They count entries in AppsFlyer.Events by name and compare
 * against counts taken at the start of each test.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class TrackerTests
{
    public TrackerTests() { Host.Reset(); }

    static int Sent(string _name) { return AppsFlyer.Events.Count(e => e.Key == _name); }

    [Fact]
    public void TrackRichEventOnceSendsOnce()
    {
        // Counts are taken first, so events already recorded in the same process don't affect the
        // result.
        int before = Sent("EvneDor_STAGE7"), beforePair = Sent("EvneDor_a__b");
        AppsFlyerEvneDorTraker.TrackRichEventOnce("_STAGE7");
        AppsFlyerEvneDorTraker.TrackRichEventOnce("_STAGE7");
        // Two parts are appended to "EvneDor" in order, giving "EvneDor_a__b".
        AppsFlyerEvneDorTraker.TrackRichEventOnce("_a", "_b");
        AppsFlyerEvneDorTraker.TrackRichEventOnce("_a", "_b");
        Assert.Equal((before + 1, beforePair + 1), (Sent("EvneDor_STAGE7"), Sent("EvneDor_a__b")));
    }

    [Fact]
    public void ShowRVSendsThreeViewsEventFromTheThirdView()
    {
        int views = Sent("EvneDor_watchRV"), three = Sent("EvneDor_watchRV__3times");
        AppsFlyerEvneDorTraker.ShowRV();
        AppsFlyerEvneDorTraker.ShowRV();
        // Two views send no three-views event.
        Assert.Equal(three, Sent("EvneDor_watchRV__3times"));
        AppsFlyerEvneDorTraker.ShowRV();
        Assert.Equal(three + 1, Sent("EvneDor_watchRV__3times"));
        AppsFlyerEvneDorTraker.ShowRV();
        // After four calls there are four view events and still only one three-views event.
        Assert.Equal((views + 4, three + 1), (Sent("EvneDor_watchRV"), Sent("EvneDor_watchRV__3times")));
    }
}
