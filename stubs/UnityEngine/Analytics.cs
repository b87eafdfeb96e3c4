// Stand-in for the analytics service (UnityEngine.Analytics): it keeps the events instead of sending them.
using System.Collections.Generic;

namespace UnityEngine.Analytics;

public enum AnalyticsResult { Ok }

// Keeps the events instead of sending them.
public static class Analytics
{
    public static readonly List<string> events = new List<string>();

    public static AnalyticsResult CustomEvent(string customEventName)
    {
        events.Add(customEventName);
        return AnalyticsResult.Ok;
    }
}
