using System;
using System.IO;
using System.Reflection;
using Host;
using UnityEngine;
using Xunit;

/// <summary>
/// The start through the host's own scene building and commands: a new player's way through the
/// intro, a returning player's main menu and the screens its buttons lead to.
/// </summary>
[Collection("engine")]
public class HostTests {
  /// <summary>
  /// A fresh save folder, removed afterwards.
  /// </summary>
  internal sealed class DataDir : IDisposable {
    public readonly string path = Path.Combine(Path.GetTempPath(), "war_host_test_" + Guid.NewGuid().ToString("N"));

    public void Dispose() {
      if (Directory.Exists(path)) {
        Directory.Delete(path, true);
      }
    }
  }

  internal static Game Start(DataDir dir) {
    EngineLoop.Reset();
    // A start in this process is a new process to the game: the billing store an earlier start
    // kept is forgotten, so the new root's handler registers again.
    foreach (string field in new[] { "store_controller", "store_extension_provider" }) {
      typeof(IAPHandler).GetField(field, BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
    }
    Game game = new Game();
    game.Boot(dir.path);
    return game;
  }

  // Lets the game run until it shows that screen, for at most max_seconds.
  internal static void WaitForScreen(Game game, string screen, float max_seconds = 10f) {
    for (float t = 0f; t < max_seconds && game.CurrentScreen() != screen; t += 0.25f) {
      game.Run("wait 0.25");
    }
    Assert.Equal(screen, game.CurrentScreen());
  }

  // A player who has seen the intro: one who skipped it once.
  internal static Game StartReturningPlayer(DataDir dir) {
    using (Game first = Start(dir)) {
      WaitForScreen(first, "intro");
      first.Run("tap");
      first.Run("tap");
      WaitForScreen(first, "campaign");
    }
    Game game = Start(dir);
    WaitForScreen(game, "main_menu");
    game.Run("wait 1");
    return game;
  }

  [Fact]
  public void ANewPlayerSeesTheIntroAndSkippingItLeadsToTheCampaign() {
    using DataDir dir = new DataDir();
    using Game game = Start(dir);
    Assert.Contains("loading_screen", game.Run("look"));
    WaitForScreen(game, "intro");
    Assert.DoesNotContain("skip_text", game.Run("look"));

    game.Run("wait 6");
    Assert.Contains("text \"INTRO_0\"", game.Run("look"));
    game.Run("tap");
    Assert.Contains("skip_text", game.Run("look"));
    game.Run("tap");
    WaitForScreen(game, "campaign", 3f);
    Assert.Contains("node [button]", game.Run("look"));
  }

  [Fact]
  public void AReturningPlayerLandsOnTheMainMenuAndEachButtonReachesItsScreen() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);

    foreach (string screen in new[] { "campaign", "cards", "store" }) {
      Assert.Contains("tapped " + screen + "_button", game.Run("tap " + screen + "_button"));
      WaitForScreen(game, screen, 5f);
      game.Run("wait 1");
      Assert.Contains("tapped back_button", game.Run("tap back_button"));
      WaitForScreen(game, "main_menu", 5f);
      game.Run("wait 1");
    }
  }

  [Fact]
  public void TheSettingsPanelSlidesInAndBackAndPVPIsGated() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);

    game.Run("tap settings_button");
    game.Run("wait 1");
    string settings = game.Run("look");
    Assert.Contains("settings_back_button [button]", settings);
    Assert.DoesNotContain("campaign_button", settings);
    game.Run("tap settings_back_button");
    game.Run("wait 1");
    Assert.Contains("campaign_button [button]", game.Run("look"));

    game.Run("tap pvp_button");
    game.Run("wait 1");
    string gated = game.Run("look");
    Assert.Contains("pvp_button [button, off]", gated);
    Assert.Contains(I2.Loc.LocalizationManager.GetTranslation("PVP_GATE"), gated);
    Assert.Equal("main_menu", game.CurrentScreen());
  }

  [Fact]
  public void TheNextStartKeepsTheChosenLanguage() {
    using DataDir dir = new DataDir();
    using (Game game = StartReturningPlayer(dir)) {
      game.Run("tap settings_button");
      game.Run("wait 1");
      game.Run("tap r_arrow");
    }
    using Game again = Start(dir);
    WaitForScreen(again, "main_menu");
    again.Run("tap settings_button");
    again.Run("wait 1");
    Assert.Contains("lang_pager \"Español\"", again.Run("look"));
  }
}
