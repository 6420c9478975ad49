// Stand-in for the Facebook SDK's Facebook.Unity.FB: Init succeeds and calls its callback at once;
// app events and purchases are recorded in FB.logged_events and logged, nothing is sent.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Facebook.Unity {
  public delegate void InitDelegate();
  public delegate void HideUnityDelegate(bool isUnityShown);

  public static class FB {
    public class LoggedEvent {
      public string name;
      public float? value_to_sum;
      public string currency;
      public Dictionary<string, object> parameters;
    }

    // Own record of every app event and purchase logged, oldest first; cleared by EngineLoop.Reset.
    public static readonly List<LoggedEvent> logged_events = new List<LoggedEvent>();

    static bool is_initialized;

    static FB() {
      EngineLoop.on_reset += () => {
        is_initialized = false;
        logged_events.Clear();
      };
    }

    public static bool IsInitialized {
      get { return is_initialized; }
    }

    /// <summary>
    /// onHideUnity is never called in this stub; the Facebook SDK calls it when the game is hidden
    /// or shown.
    /// </summary>
    public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null, string authResponse = null) {
      if (!is_initialized) {
        is_initialized = true;
        Debug.Log("FB: initialized");
      }
      if (onInitComplete != null) {
        onInitComplete();
      }
    }

    public static void ActivateApp() {
      Record("fb_mobile_activate_app", null, null, null);
    }

    public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null) {
      Record(logEvent, valueToSum, null, parameters);
    }

    public static void LogPurchase(float logPurchase, string currency = null, Dictionary<string, object> parameters = null) {
      Record("fb_mobile_purchase", logPurchase, string.IsNullOrEmpty(currency) ? "USD" : currency, parameters);
    }

    static void Record(string name, float? value_to_sum, string currency, Dictionary<string, object> parameters) {
      // Before Init this stub logs an error and drops the event; the Facebook SDK throws instead.
      if (!is_initialized) {
        Debug.LogError("FB: '" + name + "' dropped: FB.Init() has not been called");
        return;
      }
      Dictionary<string, object> copy = parameters == null ? new Dictionary<string, object>() : new Dictionary<string, object>(parameters);
      logged_events.Add(new LoggedEvent { name = name, value_to_sum = value_to_sum, currency = currency, parameters = copy });
      Debug.Log("FB: " + name + (value_to_sum.HasValue ? " " + value_to_sum.Value + (currency != null ? " " + currency : "") : "")
        + " {" + string.Join(", ", copy.Select(pair => pair.Key + "=" + pair.Value)) + "}");
    }
  }
}
