/*
 * Syncs the sound toggles with the profile: each toggle starts from the saved setting, and each
 * change is saved and mutes or unmutes the matching audio channel. The more-games button logs an
 * analytics view and opens a store page.
 */
using UnityEngine;

public class SettingsModule : MonoBehaviour {

  public PPToggle bgm_toggle;
  public PPToggle sfx_toggle;
  public PPButton more_games_button;
  public GameObject lang_pager;

  void Start () {
    WarProfileModel profile = WarUtil.GetProfile();
    sfx_toggle.isOn = profile.IsSFXEnabled();
    bgm_toggle.isOn = profile.IsBGMusicEnabled();

    sfx_toggle.onValueChanged += (bool value) => {
      profile.SetSFXEnabled(value, true);
      // The channel is muted when the toggle is off, hence the negation.
      UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("sfx", !value);
    };

    bgm_toggle.onValueChanged += (bool value) => {
      profile.SetBGMusicEnabled(value, true);
      UnityUtil.GetRoot().GetComponent<AudioPlayer>().MuteChannel("bgm", !value);
    };

    more_games_button.onClick.AddListener(() => {
      PPAnalytics.View("more_games");
      string url = "https://play.google.com/store/apps/developer?id=Sample+Studio";
      Application.OpenURL(url);
    });
  }
}
