// Stands in for the AppsFlyer tracking SDK: each rich event's name and values are recorded in Events.
using System.Collections.Generic;

public static class AppsFlyer
{
    public static readonly List<KeyValuePair<string, Dictionary<string, string>>> Events = new List<KeyValuePair<string, Dictionary<string, string>>>();

    public static void trackRichEvent(string _eventName, Dictionary<string, string> _eventValues)
    {
        Events.Add(new KeyValuePair<string, Dictionary<string, string>>(_eventName, _eventValues));
    }
}
