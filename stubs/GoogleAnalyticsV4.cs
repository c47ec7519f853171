// Stand-in for the Google Analytics for Unity plug-in (GoogleAnalyticsV4, EventHitBuilder): a plain
// analytics service that prints each hit instead of sending it. No network; not Google's code.
using UnityEngine;

public class EventHitBuilder
{
    internal string category, action;
    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
}

public class GoogleAnalyticsV4 : MonoBehaviour
{
    public void LogScreen(string title) { print("Analytics screen: " + title); }
    public void LogEvent(EventHitBuilder builder) { print("Analytics event: " + builder.category + " / " + builder.action); }
}
