/*
 * Serves rewarded video ads through Tapdaq and turns its global callbacks into the one-shot
 * callbacks passed by callers. Update reloads eligible placements at most every 20 seconds,
 * ShowRewardedAd mutes music and effects and stores the caller's callbacks, and the validated,
 * closed and error callbacks answer and clear them. Only one show and one load can be pending at a
 * time, since each new call overwrites the stored callbacks.
 */
using System.Linq;
using Tapdaq;
using UnityEngine;
using UnityEngine.UI;

public class TapdaqAdHandler : AdHandler
{
    /// <summary>
    /// Held from ShowRewardedAd until validation, close or error, whichever arrives first, then set
    /// back to null so each caller hears at most once.
    /// </summary>
    private OnCompleteFun pending_on_complete_rewarded = null;
    private OnRewardFun pending_on_reward = null;
    private OnCompleteFun pending_on_load_rewarded = null;
    private WarProfileModel profile;

    /// <summary>
    /// Mute state of each channel from before the last ShowRewardedAd, so closing restores only
    /// what that call muted.
    /// </summary>
    private bool was_bgm_mute;
    private bool was_sfx_mute;

    void Start()
    {
        AdManager.Init();
        profile = WarUtil.GetProfile();
        TDCallbacks.AdAvailable += OnAdAvailable;
        TDCallbacks.AdNotAvailable += OnAdNotAvailable;
        TDCallbacks.RewardVideoValidated += OnRewardVideoValidated;
        TDCallbacks.AdClosed += OnAdClosed;
        TDCallbacks.AdError += OnError;

        // Both placements have a load condition that is always false, so Update never loads them
        // and they load only through LoadRewardedAd.
        RegisterPlacement("out-of-energy-pve", AdPlacementType.REWARDED_VIDEO, () => { return false; });
        RegisterPlacement("out-of-energy-pvp", AdPlacementType.REWARDED_VIDEO, () => { return false; });
    }

    void Update()
    {
        foreach (AdPlacement placement in placements)
        {
            // Throttles reloads per placement: with last_load_time 100, the placement becomes
            // eligible again once real time passes 120 seconds.
            if (Time.realtimeSinceStartup > placement.last_load_time + 20f || placement.last_load_time == -1f) {
                if (placement.load_condition() && !placement.is_loading && 
                    placement.type == AdPlacementType.REWARDED_VIDEO) // rewarded
                {
                    if (!AdManager.IsRewardedVideoReady(placement.name))
                    {
                        AdManager.LoadRewardedVideo(placement.name);
                        // is_loading stays set until an availability callback carrying this
                        // placement's tag clears it.
                        placement.is_loading = true;
                        placement.last_load_time = Time.realtimeSinceStartup;
                    }
                }
            }
        }
    }

    // we need a separate way to load since we need a callback
    // and we are not sure if in the future the ad backend will block
    // from showing if not loaded
    public void LoadRewardedAd(string placement_name, OnCompleteFun on_complete)
    {
        // A second call before an answer replaces the first callback, which is then never called.
        pending_on_load_rewarded = on_complete;
        AdManager.LoadRewardedVideo(placement_name);
    }

    // on_complete can be null
    public override void ShowRewardedAd(string placement_name, OnCompleteFun on_complete,
                                        OnRewardFun on_reward)
    {
        // When no video is ready the caller learns of failure at once and no sound is muted.
        if (!AdManager.IsRewardedVideoReady(placement_name))
        {
            if (on_complete != null)
                on_complete(false);
            return;
        }

        was_bgm_mute = UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("bgm");
        if (!was_bgm_mute)
        {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("bgm", true);
        }

        was_sfx_mute = UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("sfx");
        if (!was_sfx_mute)
        {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("sfx", true);
        }

        // Callbacks are stored just before showing so the SDK callbacks can find them.
        pending_on_complete_rewarded = on_complete;
        pending_on_reward = on_reward;
        AdManager.ShowRewardVideo(placement_name);
    }

    // Interstitials are never available here (see IsInterstitialAvailable), so the caller learns
    // of failure at once.
    public override void ShowInterstitialAd(string placement_name, OnCompleteFun on_complete)
    {
        if (on_complete != null)
            on_complete(false);
    }

    public override bool IsRewardedAvailable(string placement_name)
    {
        return AdManager.IsRewardedVideoReady(placement_name);
    }

    public override bool IsInterstitialAvailable(string placement_name)
    {
        return false;
    }

    void OnAdAvailable(TDAdEvent e)
    {
        AdPlacement ap = placements.Find(p => p.name == e.tag);
        if (ap != null)
            ap.is_loading = false;
        
        // The pending load callback runs on the first availability event of any tag, then is
        // cleared.
        if (pending_on_load_rewarded != null)
            pending_on_load_rewarded(true);
        
        pending_on_load_rewarded = null;
    }

    void OnAdNotAvailable(TDAdEvent e)
    {
        AdPlacement ap = placements.Find(p => p.name == e.tag);
        if (ap != null)
            ap.is_loading = false;

        if (pending_on_load_rewarded != null)
            pending_on_load_rewarded(false);
        
        pending_on_load_rewarded = null;
    }

    void OnAdClosed(TDAdEvent e)
    {
        // If validation came first it already cleared the callbacks, so close adds nothing;
        // closing before validation reports false.
        if (e.GetTypeOfEvent() == TDAdType.TDAdTypeRewardVideo)
        {
            if (pending_on_complete_rewarded != null)
                pending_on_complete_rewarded(false);

            pending_on_complete_rewarded = null;
            pending_on_reward = null;
        }

        // Unmuting runs on any ad close and relies on the flags from the last ShowRewardedAd.
        if (!was_bgm_mute)
        {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("bgm", false);
        }
        
        if (!was_sfx_mute)
        {
            UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("sfx", false);
        }
    }

    void OnRewardVideoValidated(TDVideoReward reward)
    {
        // On validation the caller gets success first and then the reward amount.
        if (pending_on_complete_rewarded != null)
            pending_on_complete_rewarded(true);

        if (pending_on_reward != null)
            pending_on_reward(reward.RewardAmount);

        pending_on_complete_rewarded = null;
        pending_on_reward = null;
    }

    void OnError(TDAdEvent e)
    {
        // Errors report failure and clear the callbacks but leave the muted channels as they are.
        Debug.Log("TD error" + e.message);
        if (pending_on_complete_rewarded != null)
            pending_on_complete_rewarded(false);

        pending_on_complete_rewarded = null;
        pending_on_reward = null;
    }
}
