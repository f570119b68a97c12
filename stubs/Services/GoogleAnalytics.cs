// Stand-in for the analytics plug-in (no network here): tracking starts, and each event hit is
// kept and printed as one line.
using System.Collections.Generic;
using UnityEngine;

public static class GoogleAnalytics
{
    public static AnalyticsClient Client { get; } = new AnalyticsClient();

    public static void StartTracking()
    {
        Engine.Print("analytics: tracking started");
    }
}

public class AnalyticsHit
{
    public GoogleAnalyticsHitType type;
    public string category, action, label;
    public long value;
}

public class AnalyticsClient
{
    /// <summary>Every hit sent, oldest first.</summary>
    public readonly List<AnalyticsHit> Hits = new List<AnalyticsHit>();

    public void SendEventHit(string category, string action, string label, long value)
    {
        Hits.Add(new AnalyticsHit { type = GoogleAnalyticsHitType.EVENT, category = category, action = action, label = label, value = value });
        Engine.Print("analytics: " + GoogleAnalyticsHitType.EVENT + " " + category + " / " + action + " / " + label + " / " + value);
    }
}
