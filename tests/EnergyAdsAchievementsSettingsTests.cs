using System;
using System.Linq;
using System.Threading;
using Facebook.Unity;
using Host;
using Tapdaq;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using static HostTests;

/// <summary>
/// Energy and the out-of-energy dialog's ad, achievements, the settings panel and dialog, and
/// telemetry through the host's scenes and typed commands. Energy refills on the real clock, so
/// the profile's timestamps are set back rather than waited out.
/// </summary>
[Collection("engine")]
public class EnergyAdsAchievementsSettingsTests {
  static readonly double refill = WarProfileModel.time_between_energy_refills;

  // A returning player with no energy left, who has won the first battle once, on the campaign
  // map with the out-of-energy dialog up.
  static Game OutOfEnergy(DataDir dir, int ads_watched) {
    Game game = StartReturningPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    profile.CompleteCampaignNode(new BattleID(0, 0).Encode(), 0);
    profile.AddEnergy(-profile.data.energy);
    profile.data.pve_ads_watched_since_reset = ads_watched;
    profile.data.first_daily_pve_ad_watch_time = ads_watched > 0 ? Util.ToUnixEpoch(DateTime.Now) : -1;
    game.Run("tap campaign_button");
    WaitForScreen(game, "campaign", 5f);
    game.Run("wait 1");
    game.Run("tap node 1");
    game.Run("wait 1");
    game.Run("tap fight_button");
    game.Run("wait 1");
    Assert.Contains("out_of_energy_dialog", game.Run("look"));
    return game;
  }

  [Fact]
  public void WatchingAnAdRefillsEnergy() {
    using DataDir dir = new DataDir();
    using Game game = OutOfEnergy(dir, 0);
    WarProfileModel profile = WarUtil.GetProfile();
    string dialog = game.Run("look");
    Assert.Contains("watch_ad_button [button]", dialog);
    Assert.DoesNotContain("limit_text", dialog);
    // The countdown to the refill, four hours less the seconds since energy went down.
    TimeSpan countdown = TimeSpan.Parse(UnityEngine.Object.FindObjectOfType<OutOfEnergyDialog>().GetComponent<I2.Loc.LocalizationParamsManager>().GetParameterValue("TIME_REMAINING"));
    Assert.InRange(countdown, TimeSpan.FromSeconds(refill - 60), TimeSpan.FromSeconds(refill));

    game.Run("tap watch_ad_button");
    game.Run("wait 2");
    Assert.Equal(new[] { "out-of-energy-pve" }, AdManager.shown_ads);
    Assert.Contains(Analytics.sent_events, e => e.name == "watch_ad" && e.data["placement"].ToString() == "out-of-energy-pve");
    Assert.Equal(5, profile.data.energy);
    Assert.Equal(1, profile.data.pve_ads_watched_since_reset);
    Assert.DoesNotContain("out_of_energy_dialog", game.Run("look"));
    // The effects the ad muted while it played are back on.
    Assert.False(UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("sfx"));
  }

  [Fact]
  public void AtTheAdLimitOnlyTheBundleIsOfferedAndTheDialogGoesOnceEnergyIsBack() {
    using DataDir dir = new DataDir();
    using Game game = OutOfEnergy(dir, 2);
    WarProfileModel profile = WarUtil.GetProfile();
    string dialog = game.Run("look");
    Assert.DoesNotContain("watch_ad_button", dialog);
    Assert.Contains("limit_text", dialog);
    Assert.Contains("timer_text \"OUT_OF_ENERGY_CTA_LIMITED\"", dialog);

    game.Run("tap political_power_ad_button");
    game.Run("wait 1");
    Assert.Contains("bundle_description \"BUNDLE_1_CARDLESS_DESCRIPTION\"", game.Run("look"));
    Assert.Empty(AdManager.shown_ads);

    // Energy refilled on the clock: the dialog closes itself.
    profile.data.first_energy_decrement_time -= refill + 1;
    game.Run("wait 1");
    Assert.Equal(5, profile.data.energy);
    Assert.DoesNotContain("out_of_energy_dialog", game.Run("look"));
  }

  [Fact]
  public void ATierReachedGrantsItsRewardWithABannerAndTheListShowsProgress() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    profile.CompleteCampaignNode(new BattleID(0, 0).Encode(), 0);
    game.Run("wait 1");
    Assert.Equal(50, profile.data.gold);
    string shown = game.Run("look");
    Assert.Contains("title \"CAMPAIGN_HERO_NAME (1/6)\"", shown);
    Assert.Contains("system_message_line \"+50 GOLD\"", shown);
    Assert.Contains(Analytics.sent_events, e => e.name == "complete_achievement" && e.data["achievement_id_and_level"].ToString() == "campaign_hero_0");

    // The banner is dismissed once it has been up its time on the clock.
    Thread.Sleep(3100);
    game.Run("wait 1");
    Assert.DoesNotContain("achievement_banner", game.Run("look"));

    game.Run("tap achievements_button");
    game.Run("wait 1");
    string list = game.Run("look");
    Assert.Equal(8, list.Split('\n').Count(l => l.Trim() == "achievement_list_item"));
    Assert.Contains("name_txt \"CAMPAIGN_HERO_NAME (2/6)\"", list);
    Assert.Contains("value_text \"1/5\"", list);
    // The first opening explains the list in the teleprinter.
    Assert.Contains("text \"ACHIEVEMENTS_TUT_0\"", list);
    Assert.True(profile.data.has_opened_achievements_dialog);

    // Battles past two more tiers (5 and 10) are granted one tier per pass; a list opened before
    // then shows each row's bar against the tier the row names.
    game.Run("tap overlay");
    game.Run("wait 1");
    for (int i = 1; i < 10; i++) {
      profile.CompleteCampaignNode(new BattleID(i / 5, i % 5).Encode(), 0);
    }
    game.Run("tap achievements_button");
    Assert.Matches("CAMPAIGN_HERO_NAME \\(2/6\\)\"\\s+requirements_txt \"[^\"]*\"\\s+progress_bar\\s+value_text \"5/5\""
      + "|CAMPAIGN_HERO_NAME \\(3/6\\)\"\\s+requirements_txt \"[^\"]*\"\\s+progress_bar\\s+value_text \"10/10\"", game.Run("look"));
  }

  [Fact]
  public void SettingsMuteTheirChannelsAndAreSavedTheLanguageCyclesAndMoreGamesOpens() {
    using DataDir dir = new DataDir();
    using (Game game = StartReturningPlayer(dir)) {
      Assert.Contains(FB.logged_events, e => e.name == "fb_mobile_activate_app");
      game.Run("tap settings_button");
      game.Run("wait 1");
      Assert.Contains("lang_pager \"English\"", game.Run("look"));
      game.Run("tap sfx_toggle");
      Assert.True(UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("sfx"));
      Assert.False(UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("bgm"));

      game.Run("tap r_arrow");
      Assert.Equal("es", I2.Loc.LocalizationManager.CurrentLanguageCode);
      Assert.Contains("lang_pager \"Español\"", game.Run("look"));
      game.Run("tap r_arrow");
      Assert.Contains("lang_pager \"English\"", game.Run("look"));

      game.Run("tap more_games_button");
      Assert.StartsWith("https://", Application.last_opened_url);
      Assert.Contains(Analytics.sent_events, e => e.name == "view" && e.data["what"].ToString() == "more_games");
    }

    // The next start keeps the effects off.
    using Game again = Start(dir);
    WaitForScreen(again, "main_menu");
    again.Run("tap settings_button");
    again.Run("wait 1");
    Assert.Contains("sfx_toggle [toggle off]", again.Run("look"));
    Assert.True(UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("sfx"));
    Assert.False(UnityUtil.GetRoot().GetComponent<AudioPlayer>().IsChannelMute("bgm"));
  }

  [Fact]
  public void ResettingTheProfileFromTheSettingsDialogGivesANewPlayerOnTheNextStart() {
    using DataDir dir = new DataDir();
    using (Game game = StartReturningPlayer(dir)) {
      WarProfileModel profile = WarUtil.GetProfile();
      profile.AddGold(100);
      profile.AddCardToInventory(profile.CreateCardInstance(WarProfileModel.starting_deck_card_ids[0]).Encode(), WarProfileModel.AddCardReason.REWARD);
      int gold = profile.data.gold;
      int cards = profile.data.card_inventory.Count;
      game.Run("tap settings_button");
      game.Run("wait 1");
      game.Run("tap settings_dialog_button");
      game.Run("wait 1");
      Assert.Contains("reset_profile_button [button]", game.Run("look"));

      // The overlay closes the dialog and changes nothing.
      game.Run("tap overlay_button");
      game.Run("wait 1");
      Assert.DoesNotContain("reset_profile_button", game.Run("look"));
      Assert.Equal(gold, profile.data.gold);
      Assert.Equal(cards, profile.data.card_inventory.Count);
      Assert.True(profile.data.has_seen_intro);

      game.Run("tap settings_dialog_button");
      game.Run("wait 1");
      Assert.Contains("tapped reset_profile_button", game.Run("tap reset_profile_button"));
      game.Run("wait 1");
    }

    using Game again = Start(dir);
    WaitForScreen(again, "intro");
    WarProfileModel fresh = WarUtil.GetProfile();
    Assert.Equal(0, fresh.data.gold);
    Assert.Equal(WarProfileModel.starting_deck_card_ids, fresh.data.deck.Select(e => new CardInstance(e).def_id));
    Assert.Empty(fresh.data.card_inventory);
  }

  [Fact]
  public void TheFrameRateIsReported() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    game.Run("tap campaign_button");
    WaitForScreen(game, "campaign", 5f);
    // Half a minute after a change of screen the frame rate is reported.
    game.Run("wait 31");
    Assert.Contains(Analytics.sent_events, e => e.name == "fps" && e.data["scene"].ToString() == "campaign_scene");
  }
}
