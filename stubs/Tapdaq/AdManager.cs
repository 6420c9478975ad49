// Stand-in for the Tapdaq SDK's AdManager, rewarded videos only: Init loads the config, a load
// makes the tag's video ready, and showing plays it: will-display and did-display, then a valid
// reward, then closed, each step on a later frame of the player loop. Shown tags are logged and
// kept in AdManager.shown_ads.
using System.Collections.Generic;
using Stubs.Services;
using UnityEngine;

namespace Tapdaq {
  public static class AdManager {
    const string reward_ad_type = "REWARD_AD";

    // Own settings: the reward each watched video grants.
    public static string reward_name = "reward";
    public static int reward_amount = 1;

    // Own record of the tags of the rewarded videos shown, oldest first; cleared by EngineLoop.Reset.
    public static readonly List<string> shown_ads = new List<string>();

    static bool is_initialized;
    static readonly HashSet<string> ready_tags = new HashSet<string>();

    static AdManager() {
      EngineLoop.on_reset += () => {
        is_initialized = false;
        ready_tags.Clear();
        shown_ads.Clear();
        TDCallbacks.clear_listeners();
      };
    }

    public static void Init() {
      ServiceQueue.Post(() => {
        if (is_initialized) {
          return;
        }
        is_initialized = true;
        Debug.Log("Tapdaq: config loaded");
        TDCallbacks.raise_config_loaded();
      });
    }

    public static void LoadRewardedVideo(string tag) {
      ServiceQueue.Post(() => {
        if (!is_initialized) {
          TDCallbacks.raise_not_available(new TDAdEvent(reward_ad_type, tag, "Tapdaq is not initialised"));
          return;
        }
        ready_tags.Add(tag);
        TDCallbacks.raise_available(new TDAdEvent(reward_ad_type, tag, null));
      });
    }

    public static bool IsRewardedVideoReady(string tag) {
      return ready_tags.Contains(tag);
    }

    public static void ShowRewardVideo(string tag) {
      if (!ready_tags.Remove(tag)) {
        ServiceQueue.Post(() => TDCallbacks.raise_error(new TDAdEvent(reward_ad_type, tag, "No rewarded video loaded for tag '" + tag + "'")));
        return;
      }
      shown_ads.Add(tag);
      Debug.Log("Tapdaq: showing rewarded video '" + tag + "'");
      TDAdEvent shown = new TDAdEvent(reward_ad_type, tag, null);
      ServiceQueue.Post(() => {
        TDCallbacks.raise_will_display(shown);
        TDCallbacks.raise_did_display(shown);
        ServiceQueue.Post(() => {
          TDCallbacks.raise_reward_validated(new TDVideoReward(tag, reward_name, reward_amount, true));
          ServiceQueue.Post(() => {
            Debug.Log("Tapdaq: rewarded video '" + tag + "' closed");
            TDCallbacks.raise_closed(shown);
          });
        });
      });
    }
  }
}
