using Host;
using Xunit;
using static HostTests;

/// <summary>
/// Dialogs as the game joins them to the root's key events: the back key (Escape) closes the top
/// one.
/// </summary>
[Collection("engine")]
public class DialogTests {
  [Fact]
  public void EscapeClosesOnlyTheTopDialog() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    profile.CompleteCampaignNode(new BattleID(0, 0).Encode(), 0);
    profile.AddEnergy(-profile.data.energy);
    game.Run("tap campaign_button");
    WaitForScreen(game, "campaign", 5f);
    game.Run("wait 1");
    game.Run("tap node");
    game.Run("wait 1");
    game.Run("tap fight_button");
    game.Run("wait 1");
    Assert.Contains("out_of_energy_dialog", game.Run("look"));

    game.Run("key escape");
    game.Run("wait 1");
    string shown = game.Run("look");
    Assert.DoesNotContain("out_of_energy_dialog", shown);
    Assert.Contains("fight_button", shown);
    game.Run("key escape");
    game.Run("wait 1");
    Assert.DoesNotContain("fight_button", game.Run("look"));
  }
}
