// Stand-in for Google Analytics (GoogleAnalyticsV3): an event hit is written to the log.
using UnityEngine;

public class GoogleAnalyticsV3 : MonoBehaviour {
    public void LogEvent(EventHitBuilder builder) {
        Debug.Log("Analytics event " + builder.category + " / " + builder.action + " / " + builder.label);
    }
}

public class EventHitBuilder {
    internal string category, action, label;

    public EventHitBuilder SetEventCategory(string eventCategory) { category = eventCategory; return this; }
    public EventHitBuilder SetEventAction(string eventAction) { action = eventAction; return this; }
    public EventHitBuilder SetEventLabel(string eventLabel) { label = eventLabel; return this; }
}
