// Stand-in for UnityEngine.Analytics: CustomEvent records each event (name and a copy of its data)
// in Analytics.sent_events and logs it; nothing leaves the machine.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics {
  public enum AnalyticsResult {
    Ok,
    NotInitialized,
    AnalyticsDisabled,
    TooManyItems,
    SizeLimitReached,
    TooManyRequests,
    InvalidData,
    UnsupportedPlatform,
  }

  public static class Analytics {
    // Most parameters one custom event may carry.
    const int max_parameters = 10;

    public class SentEvent {
      public string name;
      public Dictionary<string, object> data;
    }

    // Own record of every event accepted, oldest first; cleared by EngineLoop.Reset.
    public static readonly List<SentEvent> sent_events = new List<SentEvent>();

    static Analytics() {
      EngineLoop.on_reset += () => sent_events.Clear();
    }

    public static AnalyticsResult CustomEvent(string customEventName, IDictionary<string, object> eventData) {
      if (string.IsNullOrEmpty(customEventName)) {
        return AnalyticsResult.InvalidData;
      }
      if (eventData != null && eventData.Count > max_parameters) {
        Debug.LogWarning("Analytics: '" + customEventName + "' has " + eventData.Count + " parameters, at most " + max_parameters);
        return AnalyticsResult.TooManyItems;
      }
      Dictionary<string, object> data = eventData == null ? new Dictionary<string, object>() : new Dictionary<string, object>(eventData);
      sent_events.Add(new SentEvent { name = customEventName, data = data });
      Debug.Log("Analytics: " + customEventName + " {" + string.Join(", ", data.Select(pair => pair.Key + "=" + pair.Value)) + "}");
      return AnalyticsResult.Ok;
    }
  }
}
