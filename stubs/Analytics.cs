// Stand-in for Unity Analytics (UnityEngine.Analytics): keeps and logs each custom event instead of sending it.
using System.Collections.Generic;

namespace UnityEngine.Analytics;

public enum AnalyticsResult { Ok }

public static class Analytics
{
    public static readonly List<string> Events = new List<string>();

    public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData)
    {
        List<string> parts = new List<string>();
        if (eventData != null)
        {
            foreach (KeyValuePair<string, object> pair in eventData)
            {
                parts.Add(pair.Key + ": " + pair.Value);
            }
        }
        string text = customEventName + " {" + string.Join(", ", parts) + "}";
        Events.Add(text);
        Debug.Log("Analytics: " + text);
        // This stub always returns Ok, but Unity's CustomEvent can also report errors, such as too
        // many requests.
        return AnalyticsResult.Ok;
    }
}
