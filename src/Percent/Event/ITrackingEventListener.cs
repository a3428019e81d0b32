/*
 * Names the tracked event kinds and a listener that takes one generic event argument.
 */
using UnityEngine;

namespace Percent.Event
{
    public enum TrackerEventType
    {
        IN_APP_PURCHASE,
        SEE_ADS_INTERSTITIAL,
        SEE_ADS_REWARD
    }

    public interface ITrackingEventListener
    {
        void onTriggerTrackingEvent<T>(T arg);
    }
}
