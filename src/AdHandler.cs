/*
 * Abstract base for ad providers. RegisterPlacement appends an AdPlacement to the list the
 * constructor creates, and registering the same name twice adds two entries. Subclasses implement
 * showing rewarded and interstitial ads by placement name, report results through the completion
 * and reward delegates, and answer availability checks.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class AdHandler : MonoBehaviour {

  public delegate void OnCompleteFun(bool did_finish);
  public delegate void OnRewardFun(int amount);

  protected AdHandler() {
    placements = new List<AdPlacement>();
  }

  public void RegisterPlacement(string name, AdPlacementType type, System.Func<bool> load_condition) {
    placements.Add(new AdPlacement() {
      name = name,
      load_condition = load_condition,
      type = type
    });
  }

  public abstract void ShowRewardedAd(string placement_name, OnCompleteFun on_complete, OnRewardFun on_reward);

  public abstract void ShowInterstitialAd(string placement_name, OnCompleteFun on_complete);

  public abstract bool IsRewardedAvailable(string placement_name);

  public abstract bool IsInterstitialAvailable(string placement_name);

  protected List<AdPlacement> placements;

}
