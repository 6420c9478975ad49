/*
 * Drives player-versus-player flows through the host's scenes, reading each screen with "look" and
 * checking it against the records of the game server object the Game exposes: its players, games
 * and calls. Most tests start from a fresh save folder with a returning player who has battle (1,
 * 4) completed, then enter the lobby by taps and waits. Lobby data arrives on worker threads, so
 * frame waits ("wait") are mixed with real sleeps. Assertions compare the local profile's gold,
 * energy and ad counters with the server's records after each action.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Host;
using Stubs.GameServer;
using Tapdaq;
using UnityEngine;
using Xunit;
using static CampaignBattleTests;
using static HostTests;

/// <summary>
/// Player versus player through the host's scenes and the game server stand-in it starts: the
/// lobby, retreat, a fight, running out of PvP energy, the leaderboards and a server error.
/// </summary>
[Collection("engine")]
public class PVPTests {
  // A returning player who has won battle (1, 4), on the main menu that opens PvP to them.
  static Game StartPVPPlayer(DataDir dir) {
    Game game = StartReturningPlayer(dir);
    // The progress is written straight into the profile; the trip to the campaign screen and back
    // then brings up a main menu built after that change.
    WarUtil.GetProfile().CompleteCampaignNode(new BattleID(1, 4).Encode(), 0);
    game.Run("tap campaign_button");
    WaitForScreen(game, "campaign", 5f);
    game.Run("tap back_button");
    WaitForScreen(game, "main_menu", 5f);
    game.Run("wait 1");
    return game;
  }

  static void EnterLobby(Game game) {
    Assert.Contains("tapped pvp_button", game.Run("tap pvp_button"));
    WaitForScreen(game, "pvp", 5f);
    // "wait 3" only advances frames; the figures fetched on worker threads are waited for
    // separately below.
    game.Run("wait 3");
    WaitForLobby(game);
  }

  // The lobby's figures come from worker threads, on the clock and not on the frames': the lobby
  // is waited for until it lets go of its blocker.
  static void WaitForLobby(Game game) {
    DateTime until = DateTime.UtcNow.AddSeconds(10);
    // The loop stops once the blocker is gone or after 10 real seconds; it asserts nothing, so on
    // a timeout it is the caller's next checks that fail.
    while (game.Run("look").Contains("scene_blocker (blocking)") && DateTime.UtcNow < until) {
      // The sleep gives the worker threads real time; the short frame wait lets the main loop take
      // up what they delivered.
      Thread.Sleep(10);
      game.Run("wait 0.1");
    }
  }

  // The opponent the lobby offers, as it shows them; one of the server's players.
  static string Offered(Game game) {
    // Group 1 is the quoted text after opponent_name; with no match it is empty, and the check
    // below then fails.
    string name = Regex.Match(game.Run("look"), "opponent_name \"(.*)\"").Groups[1].Value;
    Assert.Contains(name, game.server.players().Where(p => p.user_id != Social.localUser.id).Select(p => p.name));
    return name;
  }

  static PlayerRecord Me(Game game) {
    // The local user's record is found on the server by the same id the device sign-in reports.
    return game.server.find_player(Social.localUser.id);
  }

  [Fact]
  public void SigningInShowsTheLobbyWithTheServersFigures() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    EnterLobby(game);

    string lobby = game.Run("look");
    // A first visit shows the tutorial, the server's rating for this player and full PvP energy, 5
    // of 5.
    Assert.Contains("PVP_TUTORIAL", lobby);
    Assert.Contains("sr_text \"" + Me(game).skill_rating + "\"", lobby);
    Offered(game);
    Assert.Contains("value_text \"5/5\"", lobby);
    // The deck sent to the server is the profile's deck as def ids, compared in order.
    Assert.Equal(WarUtil.GetProfile().data.deck.Select(e => new CardInstance(e).def_id), Me(game).deck);
  }

  [Fact]
  public void RetreatCostsTenGoldAndIsRefusedWithLess() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    // Adding 15 minus the current gold leaves exactly 15 whatever was held, e.g. 40 gold gives
    // AddGold(-25).
    profile.AddGold(15 - profile.data.gold);
    EnterLobby(game);
    game.Run("tap paper");
    string first = Offered(game);

    game.Run("tap retreat_button");
    game.Run("wait 2");
    // The first retreat draws a new opponent and takes 10 of the 15 gold, leaving 5.
    Assert.NotEqual(first, Offered(game));
    Assert.Equal(5, profile.data.gold);

    int calls = game.server.calls().Length;
    game.Run("tap retreat_button");
    game.Run("wait 2");
    // With only 5 gold the call count does not change, so the refusal happens before any request
    // goes out.
    Assert.Equal(calls, game.server.calls().Length);
    Assert.Equal(5, profile.data.gold);
  }

  [Fact]
  public void AFightToTheEndBringsTheNewRatingAndTheGold() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    EnterLobby(game);
    game.Run("tap paper");
    int gold = profile.data.gold;

    game.Run("tap fight_button");
    game.Run("wait 1");
    // Starting a fight takes one PvP energy, 5 to 4.
    Assert.Equal(4, profile.data.pvp_energy);
    GameRecord record = game.server.games().Last();
    LocalGameModel model = (LocalGameModel)Battle().game_view.model;
    // Both sides are sorted, so the order does not matter but each id must appear as often on
    // both.
    Assert.Equal(record.opponent_deck.OrderBy(id => id), model.player_1_deck.GetCards().Select(c => c.def.id).OrderBy(id => id));
    PlayOut(game);
    game.Run("wait 4");
    WaitForLobby(game);

    // The record is read again by its game_id for the values the finished game stored; Single also
    // requires exactly one match.
    record = game.server.games().Single(g => g.game_id == record.game_id);
    Assert.Equal(record.player_rating_after, Me(game).skill_rating);
    Assert.Contains("sr_text \"" + record.player_rating_after + "\"", game.Run("look"));
    // The check is a floor: the gain must be at least 17 gold.
    Assert.True(profile.data.gold >= gold + 17);
  }

  [Fact]
  public void OutOfPVPEnergyTheLobbysDialogAdRefillsPVPEnergy() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    WarProfileModel profile = WarUtil.GetProfile();
    // Adding minus the current value brings PvP energy to 0.
    profile.AddPVPEnergy(-profile.data.pvp_energy);
    EnterLobby(game);
    game.Run("tap paper");
    Assert.Contains("value_text \"0/5\"", game.Run("look"));
    int games = game.server.games().Length;

    // Campaign energy is full: the dialog is the lobby's own, about PvP energy.
    game.Run("tap fight_button");
    game.Run("wait 1");
    Assert.Contains("out_of_energy_dialog", game.Run("look"));
    // No game record is made while the dialog is up.
    Assert.Equal(games, game.server.games().Length);

    game.Run("tap watch_ad_button");
    game.Run("wait 2");
    // Exactly one ad was shown, under the PvP placement.
    Assert.Equal(new[] { "out-of-energy-pvp" }, AdManager.shown_ads);
    string shown = game.Run("look");
    Assert.Contains("system_message_line \"+5 AMMO\"", shown);
    Assert.Contains("value_text \"5/5\"", shown);
    Assert.DoesNotContain("out_of_energy_dialog", shown);
    // The ad fills PvP energy to 5 and counts toward the PvP ad counter only; the campaign counter
    // stays 0.
    Assert.Equal(5, profile.data.pvp_energy);
    Assert.Equal(1, profile.data.pvp_ads_watched_since_reset);
    Assert.Equal(0, profile.data.pve_ads_watched_since_reset);
  }

  [Fact]
  public void TheLeaderboardsPageAndListThePlayersOwnRow() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    EnterLobby(game);
    game.Run("tap paper");

    game.Run("tap leaderboards_button");
    // A page loads a second after it was picked, on the clock.
    Thread.Sleep(1100);
    game.Run("wait 1");
    string board = game.Run("look");
    Assert.Contains("title \"SR_ALL_TIME_TITLE\"", board);
    // The board must list the highest-rated server player and also the local player's own row.
    Assert.Contains("username \"" + game.server.players().OrderByDescending(p => p.skill_rating).First().name + "\"", board);
    Assert.Contains("username \"" + Me(game).name + "\"", board);

    game.Run("tap next_button");
    Thread.Sleep(1100);
    game.Run("wait 1");
    Assert.Contains("title \"SR_DELTA_WEEKLY_TITLE\"", game.Run("look"));
    // Each page shown costs one leaderboard call: the all-time page and the weekly page make two.
    Assert.Equal(2, game.server.calls().Count(c => c == "get_leaderboard"));
  }

  [Fact]
  public void AnAccountLoginLetsTheServerCallsThrough() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    // Signed in on the device, and logged in to the server with the account alone.
    Social.localUser.Authenticate((bool success) => { });
    HTTPDaddy daddy = UnityUtil.GetRoot().GetComponent<HTTPDaddy>();
    bool logged_in = false;
    // The login callbacks run on frames, which is why the result is read only after a frame wait.
    daddy.Login(() => logged_in = true, (ErrorID err) => { });
    game.Run("wait 1");
    Assert.True(logged_in);

    PlayerVitalsData vitals = null;
    ErrorID error = ErrorID.NONE;
    daddy.GetVitals((PlayerVitalsData data) => vitals = data, (ErrorID err) => error = err);
    game.Run("wait 1");
    Assert.Equal(ErrorID.NONE, error);
    // The record with platform "credentials" is the one the account login made; its rating must
    // come back in the vitals.
    Assert.Equal(game.server.players().Single(p => p.platform == "credentials").skill_rating, (int)vitals.skill_rating);
  }

  [Fact]
  public void AServerErrorShowsTheErrorDialogAndReturnsToTheMenu() {
    using DataDir dir = new DataDir();
    using Game game = StartPVPPlayer(dir);
    // With maintenance mode on, the lobby's first request fails before the PvP screen opens.
    game.server.maintenance_mode = true;

    game.Run("tap pvp_button");
    game.Run("wait 3");
    string shown = game.Run("look");
    Assert.Contains("error_dialog", shown);
    Assert.Contains("ERROR_" + ErrorID.MAINTENANCE_MODE, shown);
    Assert.Equal("main_menu", game.CurrentScreen());
    // Besides the dialog, one analytics event named error_dialog carries the error id as its text.
    Assert.Contains(UnityEngine.Analytics.Analytics.sent_events, e => e.name == "error_dialog" && e.data["error_id"].ToString() == "ERROR_MAINTENANCE_MODE");
    game.Run("tap error_dialog");
    game.Run("wait 1");
    Assert.DoesNotContain("error_dialog", game.Run("look"));
  }
}
