using System.Collections.Generic;
using System.Linq;
using Host;
using UnityEngine;
using UnityEngine.Analytics;
using Xunit;
using static HostTests;

/// <summary>
/// Campaign battles through the host's scenes and typed commands: the map, the battle dialog, the
/// battle against the AI and what it leaves in the profile.
/// </summary>
[Collection("engine")]
public class CampaignBattleTests {
  internal static PlayScene Battle() {
    return Object.FindObjectOfType<PlayScene>();
  }

  // A returning player with these battles of the first map won, on the campaign map.
  static Game StartWithWins(DataDir dir, int won) {
    Game game = StartReturningPlayer(dir);
    for (int i = 0; i < won; i++) {
      WarUtil.GetProfile().CompleteCampaignNode(new BattleID(0, i).Encode(), 0);
    }
    OpenCampaign(game);
    return game;
  }

  static void OpenCampaign(Game game) {
    game.Run("tap campaign_button");
    WaitForScreen(game, "campaign", 5f);
    game.Run("wait 1");
  }

  // Opens the node's battle dialog from the campaign map (once the map takes taps) and fights.
  static void Fight(Game game, int node) {
    for (int i = 0; i < 10 && !game.Run("tap node " + node).Contains("tapped node"); i++) {
      game.Run("wait 1");
    }
    game.Run("wait 1");
    Assert.Contains("tapped fight_button", game.Run("tap fight_button"));
    game.Run("wait 1");
  }

  // Plays the battle on screen to its end: the dialogue is dismissed as it comes, and on the
  // player's turn the highest drawn card is tapped (cards are numbered by slot).
  internal static void PlayOut(Game game) {
    for (int i = 0; i < 600 && Battle() != null; i++) {
      game.Run("tap paper");
      PlayScene scene = Battle();
      GameView view = scene != null ? scene.game_view : null;
      if (view != null && view.model.current_player_idx == 0 && view.model.player_0_drawn.GetNumCards() > 0) {
        List<CardView> drawn = new[] { view.drawn_view.slot_0, view.drawn_view.slot_1, view.drawn_view.slot_2 }
          .Where(slot => slot.childCount > 0).Select(slot => slot.GetChild(0).GetComponent<CardView>()).ToList();
        int best = drawn.IndexOf(drawn.OrderByDescending(c => c.model.def.rank).First());
        game.Run("tap card " + (best + 1));
      }
      game.Run("wait 0.5");
    }
    Assert.Null(Battle());
  }

  [Fact]
  public void AWonBattleSavesItsMasteryAndRewardsAndTheMapShowsThem() {
    using DataDir dir = new DataDir();
    using Game game = Start(dir);
    WaitForScreen(game, "intro");
    game.Run("tap");
    game.Run("tap");
    WaitForScreen(game, "campaign", 3f);
    game.Run("wait 2");
    WarProfileModel profile = WarUtil.GetProfile();

    // The first battle: the starting deck against McNally's fixed deck; a loss pays half the
    // gold and leaves the node open, so it is fought until won.
    int gold = 0;
    for (int tries = 0; tries < 8 && !profile.GetCampaignProgress().ContainsKey(0); tries++) {
      Fight(game, 1);
      LocalGameModel model = (LocalGameModel)Battle().game_view.model;
      Assert.Equal(WarProfileModel.starting_deck_card_ids.OrderBy(id => id), model.player_0_deck.GetCards().Select(c => c.def.id).OrderBy(id => id));
      Assert.All(model.player_1_deck.GetCards(), c => Assert.Equal(CardColor.BLUE, c.def.color));
      if (tries == 0) {
        // The tutorial's first message, tapped while its paper still slides in, gives way to the
        // next once the paper stops.
        for (int i = 0; i < 100 && !game.Run("look").Contains("FIRST_GAMEPLAY_TUT_DICE"); i++) {
          game.Run("wait 0.1");
        }
        Assert.Contains("tapped paper", game.Run("tap paper"));
        game.Run("wait 2");
        Assert.Contains("FIRST_GAMEPLAY_TUT_PLAY_CARD", game.Run("look"));
      }
      PlayOut(game);
      game.Run("wait 2");
      if (!profile.GetCampaignProgress().ContainsKey(0)) {
        gold += 35 / 2;
        // A tier of an achievement (25 cards of a colour played) pays its own gold besides.
        int achieved = Analytics.sent_events.Where(e => e.name == "earn_gold" && e.data["why"].ToString() == "ACHIEVEMENT").Sum(e => int.Parse(e.data["amount"].ToString()));
        Assert.Equal(gold + achieved, profile.data.gold);
      }
    }

    Assert.Equal(0, profile.GetCampaignProgress()[0]);
    Assert.Contains(Analytics.sent_events, e => e.name == "earn_gold" && e.data["why"].ToString() == "PVE_WIN" && e.data["amount"].ToString() == "35");
    // The first battle ran the gameplay tutorial, and the win completed it whether or not a war
    // came; none of its messages stays.
    Assert.Contains(Analytics.sent_events, e => e.name == "reach_gameplay_tutorial_step" && e.data["what"].ToString() == "PLAY_CARD");
    Assert.Contains(Analytics.sent_events, e => e.name == "finish_tutorial" && e.data["what"].ToString() == "GAMEPLAY");
    Assert.True(profile.data.has_completed_gameplay_tut);
    string map = game.Run("look");
    Assert.Contains("map 1 of 10: 1 *, 2 open, 3 locked", map);
    Assert.DoesNotContain("FIRST_GAMEPLAY_TUT", map);
  }

  [Fact]
  public void FightIsRefusedForWantOfEnergyAndTheBackKeyClosesTheTopDialog() {
    using DataDir dir = new DataDir();
    using Game game = StartReturningPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    profile.CompleteCampaignNode(new BattleID(0, 0).Encode(), 0);
    profile.AddEnergy(-profile.data.energy);
    OpenCampaign(game);

    // A won battle costs energy the second time.
    Fight(game, 1);
    Assert.Null(Battle());
    Assert.Contains("out_of_energy_dialog", game.Run("look"));
    Assert.Equal(0, profile.data.energy);

    // The back key closes the top dialog only, then the battle dialog under it.
    game.Run("key escape");
    game.Run("wait 1");
    string shown = game.Run("look");
    Assert.DoesNotContain("out_of_energy_dialog", shown);
    Assert.Contains("fight_button", shown);
    game.Run("key escape");
    game.Run("wait 1");
    Assert.DoesNotContain("fight_button", game.Run("look"));
  }

  [Fact]
  public void HoldingADrawnCardShowsItAndForfeitingLeavesTheBattleUnwon() {
    using DataDir dir = new DataDir();
    using Game game = StartWithWins(dir, 1);
    WarProfileModel profile = WarUtil.GetProfile();

    // A later battle: the profile's deck against the node's mastery deck.
    CampaignNode node = Object.FindObjectOfType<CampaignView>().campaign_model.maps[0].nodes[1];
    Fight(game, 2);
    LocalGameModel model = (LocalGameModel)Battle().game_view.model;
    Assert.Equal(profile.data.deck.Select(e => new CardInstance(e).def_id).OrderBy(id => id), model.player_0_deck.GetCards().Select(c => c.def.id).OrderBy(id => id));
    Assert.Equal(node.GetMasteryDeck(0).Select(d => d.id).OrderBy(id => id), model.player_1_deck.GetCards().Select(c => c.def.id).OrderBy(id => id));

    game.Run("wait 8");
    // Holding a drawn card shows that card's details, and no other card's.
    CardView first = new[] { Battle().game_view.drawn_view.slot_0, Battle().game_view.drawn_view.slot_1, Battle().game_view.drawn_view.slot_2 }
      .First(slot => slot.childCount > 0).GetChild(0).GetComponent<CardView>();
    game.Run("hold card 1");
    Assert.Contains("card_name \"" + first.model.def.personality + "_NAME\"", game.Run("look"));
    Assert.Single(Object.FindObjectsOfType<CardDetailDialog>());
    game.Run("tap overlay_button");
    game.Run("wait 1");
    game.Run("tap exit_button");
    game.Run("wait 1");
    Assert.Equal(0f, Time.timeScale);
    game.Run("tap forfeit_button");
    game.Run("wait 4");

    Assert.Null(Battle());
    Assert.Equal(1f, Time.timeScale);
    Assert.False(profile.GetCampaignProgress().ContainsKey(new BattleID(0, 1).Encode()));
    Assert.Contains(Analytics.sent_events, e => e.name == "end_pve_battle" && e.data["outcome"].ToString() == "FORFEIT");
    Assert.Contains("map 1 of 10: 1 *, 2 open", game.Run("look"));
  }

  [Fact]
  public void ABattleEndingLevelAnnouncesADraw() {
    using DataDir dir = new DataDir();
    using Game game = StartWithWins(dir, 1);
    Fight(game, 2);
    game.Run("wait 8");
    // The battle ends with the scores level (no round won yet): the announcement shows the draw,
    // as the end dialog does.
    IGameModel model = Battle().game_view.model;
    Assert.Equal(model.GetScore(0), model.GetScore(1));
    model.EndGame();
    game.Run("wait 0.5");
    string end = game.Run("look");
    Assert.Contains("draw", end);
    Assert.DoesNotContain("defeat", end);
  }

  [Fact]
  public void ABattleWithAConditionRunsItsTutorialOnce() {
    using DataDir dir = new DataDir();
    using Game game = StartWithWins(dir, 3);
    WarProfileModel profile = WarUtil.GetProfile();

    // The fourth battle is muddy: the tutorial explains it in the dialog, then in the battle it
    // holds play until the player has looked at the battle info; its message can't be tapped away.
    game.Run("tap node 4");
    game.Run("wait 2");
    Assert.Contains("BATTLEFIELD_CONDS_TUT_0", game.Run("look"));
    game.Run("tap fight_button");
    game.Run("wait 8");
    game.Run("tap paper");
    game.Run("wait 2");
    Assert.Contains("BATTLEFIELD_CONDS_TUT_1", game.Run("look"));
    game.Run("tap battle_info_zone_button");
    game.Run("wait 1");
    game.Run("tap overlay");
    game.Run("wait 2");
    Assert.Contains("BATTLEFIELD_CONDS_TUT_2", game.Run("look"));
    // Holding a card pauses the game and shows the card; the tutorial then takes its message away.
    game.Run("hold card 1");
    game.Run("wait 1");
    string held = game.Run("look");
    Assert.Equal(0f, Time.timeScale);
    Assert.Contains("card_name", held);
    Assert.DoesNotContain("BATTLEFIELD_CONDS_TUT_2", held);
    game.Run("tap overlay_button");
    game.Run("wait 1");
    Assert.True(profile.data.has_completed_bf_conditions_tut);
    Assert.Contains(Analytics.sent_events, e => e.name == "finish_tutorial" && e.data["what"].ToString() == "BATTLEFIELD_CONDITIONS");
    Assert.False(Battle().game_view.model.prevent_play);
    Assert.Equal(1f, ((LocalGameModel)Battle().game_view.model).timer_scale);

    game.Run("tap exit_button");
    game.Run("wait 1");
    game.Run("tap forfeit_button");
    game.Run("wait 4");
    game.Run("tap node 4");
    game.Run("wait 2");
    string again = game.Run("look");
    Assert.Contains("battle_dialog", again);
    Assert.DoesNotContain("BATTLEFIELD_CONDS_TUT", again);
  }

  [Fact]
  public void TheCompassLeadsOnOnlyOnceTheMapsLastBattleIsWon() {
    using DataDir dir = new DataDir();
    using Game game = StartWithWins(dir, 4);
    WarProfileModel profile = WarUtil.GetProfile();
    Assert.Contains("n_button [button, off]", game.Run("look"));
    game.Run("tap back_button");
    WaitForScreen(game, "main_menu", 5f);

    profile.CompleteCampaignNode(new BattleID(0, 4).Encode(), 0);
    OpenCampaign(game);
    Assert.Contains("tapped n_button", game.Run("tap n_button"));
    game.Run("wait 3");
    string map_2 = game.Run("look");
    Assert.Contains("map 2 of 10: 1 open, 2 locked", map_2);
    Assert.Contains("n_button [button, off]", map_2);
    Assert.Contains("s_button [button]", map_2);
  }
}
