// Stand-in for the Google Analytics V3 plugin component: keeps and logs each hit instead of sending it.
using System.Collections.Generic;
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour
{
    public readonly List<string> Hits = new List<string>();

    public void StartSession()
    {
        Record("session start");
    }

    public void LogScreen(string title)
    {
        Record("screen " + title);
    }

    public void LogEvent(string eventCategory, string eventAction, string eventLabel, long value)
    {
        Record("event " + eventCategory + " " + eventAction + " " + eventLabel + " " + value);
    }

    void Record(string hit)
    {
        Hits.Add(hit);
        Debug.Log("GoogleAnalytics: " + hit);
    }
}
