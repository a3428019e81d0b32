/*
 * Sends AppsFlyer rich events whose names are "EvneDor" followed by the given parts, always with
 * an empty parameter dictionary. The "Once" variants record an ObscuredPrefs bool, keyed by the
 * unprefixed name, and send only while that flag is unset. ShowRV keeps a persisted call counter
 * and also attempts a one-time event from its third call onward. Every ShowRV and ShowIS call also
 * sends its plain event.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class AppsFlyerEvneDorTraker : MonoBehaviour
{
    /// <summary>
    /// The flag key is main plus sub, without the "EvneDor" prefix. It is set before sending, so a
    /// failed send is not retried.
    /// </summary>
    public static void TrackRichEventOnce(string _mainEvent, string _subEvent)
    {
        if (ObscuredPrefs.GetBool(_mainEvent + _subEvent) == false)
        {
            ObscuredPrefs.SetBool(_mainEvent + _subEvent, true);

            // For example, "_watchRV" and "_3times" send "EvneDor_watchRV__3times".
            AppsFlyer.trackRichEvent(string.Format("EvneDor{0}_{1}", _mainEvent, _subEvent), new Dictionary<string, string>());
        }
    }

    public static void TrackRichEventOnce(string _mainEvent)
    {
        // The key is the bare main name, so a one-argument call with "_a_b" shares its flag with a
        // two-argument call ("_a", "_b"), yet the two send different event names.
        if(ObscuredPrefs.GetBool(_mainEvent) == false)
        {
            ObscuredPrefs.SetBool(_mainEvent, true);

            AppsFlyer.trackRichEvent(string.Format("EvneDor{0}", _mainEvent), new Dictionary<string, string>());
        }
    }

    public static void TrackRichEvent(string _mainEvent, string _subEvent)
    {
        AppsFlyer.trackRichEvent(string.Format("EvneDor{0}_{1}", _mainEvent, _subEvent), new Dictionary<string, string>());
    }

    public static void TrackRichEvent(string _mainEvent)
    {
        AppsFlyer.trackRichEvent(string.Format("EvneDor{0}", _mainEvent), new Dictionary<string, string>());
    }

    public static void ShowRV()
    {
        int viewCount = ObscuredPrefs.GetInt("ShowRV_Tracking", 0);

        // Pre-increment means the stored and compared value is the new count, so the first call
        // stores 1.
        ObscuredPrefs.SetInt("ShowRV_Tracking", ++viewCount);

        // From the third call on, this is attempted every time, but the once-flag lets it send
        // only the first time.
        if (viewCount >= 3)
        {
            TrackRichEventOnce("_watchRV", "_3times");
        }
        

        // Sent on every call, whatever the count.
        TrackRichEvent("_watchRV");
    }

    public static void ShowIS()
    {
        TrackRichEvent("_watchIS");
    }

}
