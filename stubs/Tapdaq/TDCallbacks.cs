// Stand-in for the Tapdaq SDK's event types: TDCallbacks (the events the game listens to, plus
// config-loaded and display events), TDAdEvent, TDAdType and TDVideoReward.
using System;

namespace Tapdaq {
  public enum TDAdType {
    TDAdTypeNone,
    TDAdTypeBanner,
    TDAdTypeInterstitial,
    TDAdTypeVideo,
    TDAdTypeRewardVideo,
  }

  public class TDAdEvent {
    public readonly string adType;
    public readonly string tag;
    public readonly string message;

    public TDAdEvent(string adType, string tag, string message) {
      this.adType = adType;
      this.tag = tag;
      this.message = message;
    }

    public TDAdType GetTypeOfEvent() {
      switch (adType) {
        case "BANNER":
          return TDAdType.TDAdTypeBanner;
        case "INTERSTITIAL":
          return TDAdType.TDAdTypeInterstitial;
        case "VIDEO":
          return TDAdType.TDAdTypeVideo;
        case "REWARD_AD":
          return TDAdType.TDAdTypeRewardVideo;
        default:
          return TDAdType.TDAdTypeNone;
      }
    }
  }

  public class TDVideoReward {
    public TDVideoReward(string tag, string reward_name, int reward_amount, bool reward_valid) {
      Tag = tag;
      RewardName = reward_name;
      RewardAmount = reward_amount;
      RewardValid = reward_valid;
    }

    public string Tag { get; private set; }
    public string RewardName { get; private set; }
    public int RewardAmount { get; private set; }
    public bool RewardValid { get; private set; }
  }

  public static class TDCallbacks {
    public static event Action TapdaqConfigLoaded;
    public static event Action<TDAdEvent> AdAvailable;
    public static event Action<TDAdEvent> AdNotAvailable;
    public static event Action<TDAdEvent> AdWillDisplay;
    public static event Action<TDAdEvent> AdDidDisplay;
    public static event Action<TDAdEvent> AdClosed;
    public static event Action<TDAdEvent> AdError;
    public static event Action<TDVideoReward> RewardVideoValidated;

    internal static void raise_config_loaded() {
      if (TapdaqConfigLoaded != null) {
        TapdaqConfigLoaded();
      }
    }

    internal static void raise_available(TDAdEvent e) {
      Raise(AdAvailable, e);
    }

    internal static void raise_not_available(TDAdEvent e) {
      Raise(AdNotAvailable, e);
    }

    internal static void raise_will_display(TDAdEvent e) {
      Raise(AdWillDisplay, e);
    }

    internal static void raise_did_display(TDAdEvent e) {
      Raise(AdDidDisplay, e);
    }

    internal static void raise_closed(TDAdEvent e) {
      Raise(AdClosed, e);
    }

    internal static void raise_error(TDAdEvent e) {
      Raise(AdError, e);
    }

    internal static void raise_reward_validated(TDVideoReward reward) {
      if (RewardVideoValidated != null) {
        RewardVideoValidated(reward);
      }
    }

    // Drops every listener (the loop's objects are gone after EngineLoop.Reset).
    internal static void clear_listeners() {
      TapdaqConfigLoaded = null;
      AdAvailable = null;
      AdNotAvailable = null;
      AdWillDisplay = null;
      AdDidDisplay = null;
      AdClosed = null;
      AdError = null;
      RewardVideoValidated = null;
    }

    static void Raise(Action<TDAdEvent> handlers, TDAdEvent e) {
      if (handlers != null) {
        handlers(e);
      }
    }
  }
}
