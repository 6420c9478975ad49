/*
 * Tells the player they have run out of PVE or PVP energy, counts down to the next scheduled
 * refill, and offers a rewarded ad or a bundle purchase. Start wires the buttons and opens the
 * dialog. Update then recomputes the countdown every frame and closes the dialog when the
 * countdown reaches zero or energy is above zero. A watched ad fills the matching energy to its
 * maximum and counts toward a limit of two ads since the last reset.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class OutOfEnergyDialog : MonoBehaviour
{
    public GameObject bundle_dialog_fab;
    public TextMeshProUGUI timer_text;
    public TextMeshProUGUI limit_text;
    public Button watch_ad_button;
    public PPButton political_power_ad_button;
    public Button overlay_button;
    /// <summary>
    /// Chooses the PVE or the PVP set of profile fields, ad placement and refill timer throughout.
    /// </summary>
    public OutOfEnergyDialogType type;
    public AudioClip out_of_energy_clip;

    private bool has_started_watching;
    
    private void Start()
    {
        watch_ad_button.onClick.AddListener(() =>
        {
            var modal_controller = GetComponent<Dialog>();
            modal_controller.SetBlocking(true);

            // Setting this stops Update, so the countdown cannot close the dialog while the ad
            // flow is running. An ad that fails to load clears it again.
            has_started_watching = true;

            var placement_name = type == OutOfEnergyDialogType.PVE ? "out-of-energy-pve" : "out-of-energy-pvp";
            UnityUtil.GetRoot().GetComponent<TapdaqAdHandler>().LoadRewardedAd(placement_name, (did_load) =>
            {
                if (did_load)
                {
                    PPAnalytics.WatchAd(placement_name);
                    UnityUtil.GetRoot().GetComponent<AdHandler>().ShowRewardedAd(placement_name, did_finish =>
                    {
                        // Checked against null because the dialog may already be destroyed when
                        // the ad finishes.
                        if (this != null) GetComponent<Dialog>().Close();
                    }, reward =>
                    {
                        var profile = WarUtil.GetProfile();

                        if (type == OutOfEnergyDialogType.PVE)
                        {
                            // Adding the gap between maximum and current leaves energy exactly at
                            // maximum. For example, with a maximum of 5 and 0 current, 5 is added.
                            profile.AddEnergy(profile.GetMaxPVEEnergy() - profile.data.energy);

                            // The first ad since the counter was reset records its time.
                            if (WarUtil.GetProfile().data.pve_ads_watched_since_reset == 0)
                            {
                                WarUtil.GetProfile().data.first_daily_pve_ad_watch_time = Util.ToUnixEpoch(DateTime.Now);
                            }
                        
                            WarUtil.GetProfile().data.pve_ads_watched_since_reset++;
                        }
                        else
                        {
                            profile.AddPVPEnergy(profile.GetMaxPVPEnergy() - profile.data.pvp_energy);

                            if (WarUtil.GetProfile().data.pvp_ads_watched_since_reset == 0)
                            {
                                WarUtil.GetProfile().data.first_daily_pvp_ad_watch_time = Util.ToUnixEpoch(DateTime.Now);
                            }
                        
                            WarUtil.GetProfile().data.pvp_ads_watched_since_reset++;
                        }
                    });
                }
                else
                {
                    // When the ad fails to load, the dialog is unblocked and an error dialog is
                    // shown.
                    modal_controller.SetBlocking(false);
                    has_started_watching = false;
                    ErrorDialog.Create(ErrorID.CANT_LOAD_AD);
                }
            });
        });

        political_power_ad_button.onClick.AddListener(() =>
        {
            var obj = Instantiate(bundle_dialog_fab);
            obj.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
            obj.GetComponent<IAPInterstitial>().Init(WarIAPHandler.bundle_1_id);
            obj.GetComponent<Dialog>().Open();
        });

        // The bundle button is hidden when the profile already has the energy doubler.
        if (WarUtil.GetProfile().data.has_energy_doubler)
            political_power_ad_button.gameObject.SetActive(false);

        overlay_button.onClick.AddListener(() =>
        {
            GetComponent<Dialog>().Close();
        });

        GetComponent<Dialog>().Open(new SlideInFlipAndUpScale(GetComponent<Dialog>()));
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(out_of_energy_clip, 1, "sfx");
    }

    private void Update()
    {
        if (has_started_watching)
            return;

        bool can_watch_ad = false;
        bool is_limit_reached = false;

        // The countdown is the refill interval minus the seconds since the first energy decrement.
        // For example, an interval of 3600 with 600 elapsed leaves 3000 s, shown as 00:50:00.
        int time_until_next_scheduled_refresh = (int)(WarProfileModel.time_between_energy_refills);
        
        if (type == OutOfEnergyDialogType.PVE)
        {
            time_until_next_scheduled_refresh -= (int) (Util.ToUnixEpoch(DateTime.Now) - WarUtil.GetProfile().data.first_energy_decrement_time);
            // Two ads since the last reset reach the limit.
            is_limit_reached = WarUtil.GetProfile().data.pve_ads_watched_since_reset >= 2;
            can_watch_ad = !is_limit_reached;
        }
        else
        {
            time_until_next_scheduled_refresh -= (int) (Util.ToUnixEpoch(DateTime.Now) - WarUtil.GetProfile().data.first_pvp_energy_decrement_time);
            is_limit_reached = WarUtil.GetProfile().data.pvp_ads_watched_since_reset >= 2;
            can_watch_ad = !is_limit_reached;
        }

        time_until_next_scheduled_refresh = Mathf.Max(time_until_next_scheduled_refresh, 0);

        // Closes once the timer runs out or energy is back above zero. Setting the flag stops
        // later frames from calling Close again.
        if (time_until_next_scheduled_refresh <= 0 || (
                (type == OutOfEnergyDialogType.PVE && WarUtil.GetProfile().data.energy > 0) ||
                (type == OutOfEnergyDialogType.PVP && WarUtil.GetProfile().data.pvp_energy > 0)))
        {
            GetComponent<Dialog>().Close();
            has_started_watching = true;
            return;
        }

        var ts = new TimeSpan(0, 0, time_until_next_scheduled_refresh);

        var text_key = is_limit_reached ? "OUT_OF_ENERGY_CTA_LIMITED" : "OUT_OF_ENERGY_CTA";
        var new_text = ScriptLocalization.Get(text_key);

        var params_manager = GetComponent<LocalizationParamsManager>();
        // TIME_REMAINING is set on the params manager, then substituted into the localized text.
        params_manager.SetParameterValue("TIME_REMAINING", ts.ToString(@"hh\:mm\:ss"));
        
        LocalizationManager.ApplyLocalizationParams(ref new_text, gameObject);

        timer_text.text = new_text;

        // Once the limit is reached, the ad button is replaced by the limit text. Nothing here
        // shows the button again.
        if (is_limit_reached)
        {
            watch_ad_button.gameObject.SetActive(false);
            limit_text.gameObject.SetActive(true);
        }
        
        watch_ad_button.interactable = can_watch_ad;
    }
}
