/*
 * Checks WarProfileModel's saving and economy rules against a real save file. The constructor
 * resets the engine, points the persistent data path at a new folder and builds the root with a
 * CardDefProvider and an AudioPlayer whose mixer exposes two volume names. StartHost adds a tagged
 * object with WarProfileHost, which loads the save or creates a new one. RestartHost replaces that
 * object so the profile is read back from disk. Tests change the profile through its methods or
 * data fields, then check the fields directly or after a reload.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The player's progress: the profile object tagged "profile" with WarProfileHost, saved under a
/// fresh persistent data path; the root carries the card database.
/// </summary>
[Collection("engine")]
public class ProfileTests {
  /// <summary>
  /// xUnit makes a new instance of the class for each test, so each test gets its own save folder.
  /// </summary>
  string data_dir = Path.Combine(Path.GetTempPath(), "war_profile_" + Guid.NewGuid().ToString("N"));

  public ProfileTests() {
    EngineLoop.Reset();
    Application.override_persistent_data_path(data_dir);
    var root = new GameObject("root");
    root.tag = "root";
    root.AddComponent<CardDefProvider>();
    var audio = root.AddComponent<AudioPlayer>();
    audio.mixer = UnityEngine.Audio.AudioMixer.create_blank("mixer");
    // Both volume names are exposed at 0 on a blank mixer, so the AudioPlayer finds them.
    audio.mixer.expose("bgm_volume", 0);
    audio.mixer.expose("sfx_volume", 0);
  }

  static WarProfileModel StartHost() {
    var go = new GameObject("profile");
    go.tag = "profile";
    go.AddComponent<WarProfileHost>();
    return WarUtil.GetProfile();
  }

  static void RestartHost() {
    // DestroyImmediate removes the old object at once, not at the end of a frame, so only the new
    // host carries the tag when GetProfile looks it up.
    UnityEngine.Object.DestroyImmediate(GameObject.FindGameObjectWithTag("profile"));
    StartHost();
  }

  [Fact]
  public void ANewProfileIsSavedAndLoadedBack() {
    WarProfileModel profile = StartHost();
    Assert.Equal(WarProfileModel.starting_deck_card_ids, profile.data.deck.Select(e => new CardInstance(e).def_id));
    // A new profile has 0 gold, gems and gunpowder and 5 of each kind of energy.
    Assert.Equal((0, 0, 0, 5, 5), (profile.data.gold, profile.data.gems, profile.data.gunpowder, profile.data.energy, profile.data.pvp_energy));

    profile.AddGold(120);
    profile.AddGems(7);
    profile.CompleteCampaignNode(new BattleID(0, 0).Encode(), 1);
    // The card instance is made from def 67 and stored as its encoded long.
    long reward = profile.CreateCardInstance(67).Encode();
    profile.AddCardToInventory(reward, WarProfileModel.AddCardReason.REWARD);
    RestartHost();

    WarProfileModel loaded = WarUtil.GetProfile();
    // A different object with the same values shows the profile really came from the file.
    Assert.NotSame(profile, loaded);
    Assert.Equal((120, 7), (loaded.data.gold, loaded.data.gems));
    // Completing battle (0, 0) with 1 comes back as the single entry 0 → 1.
    Assert.Equal(new Dictionary<int, int> { { 0, 1 } }, loaded.GetCampaignProgress());
    Assert.Equal(new List<long> { reward }, loaded.data.card_inventory);
    Assert.Equal(profile.data.deck, loaded.data.deck);
  }

  [Fact]
  public void ASaveEditedByHandIsNotTaken() {
    WarProfileModel profile = StartHost();
    profile.AddGold(50);
    // Only one file is expected in the folder: the save.
    string save = Directory.GetFiles(data_dir).Single();
    // Decrypted, edited and encrypted again the way the game writes it.
    var key = SHA256.HashData(Encoding.UTF8.GetBytes("encryption:DELETEME"));
    byte[] bytes = File.ReadAllBytes(save);
    using (var aes = Aes.Create()) {
      aes.Key = key;
      // The first 16 bytes of the file are the IV and the rest is the AES-CBC ciphertext.
      string json = Encoding.UTF8.GetString(aes.DecryptCbc(bytes.Skip(16).ToArray(), bytes.Take(16).ToArray()));
      Assert.Contains("\"gold\":50,", json);
      // The same key and IV are used again, so the edited file still decrypts; its rejection must
      // come from another check.
      byte[] edited = aes.EncryptCbc(Encoding.UTF8.GetBytes(json.Replace("\"gold\":50,", "\"gold\":5000,")), bytes.Take(16).ToArray());
      File.WriteAllBytes(save, bytes.Take(16).Concat(edited).ToArray());
    }
    RestartHost();
    // The edited save is dropped as a whole: gold is back to 0 and the 13-card starting deck is in
    // place.
    Assert.Equal(0, WarUtil.GetProfile().data.gold);
    Assert.Equal(13, WarUtil.GetProfile().data.deck.Count);
  }

  [Fact]
  public void EnergyRefillsAfterItsWaitAndAdCountersReset() {
    WarProfileModel profile = StartHost();
    profile.AddEnergy(-2);
    profile.AddPVPEnergy(-1);
    profile.AddEnergy(-1);
    profile.Step(0.1f);
    // Energy goes 5, 3, 2 and PvP energy 5 to 4; a tenth of a second is too short for any refill.
    Assert.Equal((2, 4), (profile.data.energy, profile.data.pvp_energy));

    // Moving the first spend back by more than one refill wait brings energy from 2 to the full 5
    // in one step; PvP energy keeps its own timer and stays at 4.
    profile.data.first_energy_decrement_time -= WarProfileModel.time_between_energy_refills + 1;
    profile.Step(0.1f);
    Assert.Equal((5, 4), (profile.data.energy, profile.data.pvp_energy));
    profile.data.first_pvp_energy_decrement_time -= WarProfileModel.time_between_energy_refills + 1;
    profile.Step(0.1f);
    Assert.Equal(5, profile.data.pvp_energy);

    double now = Util.ToUnixEpoch(DateTime.Now);
    profile.data.pve_ads_watched_since_reset = 3;
    // The PvE window began 60 s short of 8 hours ago and the PvP window 60 s past it; only the PvP
    // counter resets, and its start time becomes -1.0.
    profile.data.first_daily_pve_ad_watch_time = now - 8 * 3600 + 60;
    profile.data.pvp_ads_watched_since_reset = 2;
    profile.data.first_daily_pvp_ad_watch_time = now - 8 * 3600 - 60;
    profile.Step(0.1f);
    Assert.Equal((3, 0, -1.0), (profile.data.pve_ads_watched_since_reset, profile.data.pvp_ads_watched_since_reset, profile.data.first_daily_pvp_ad_watch_time));
  }

  [Fact]
  public void TheGoldDoublerDoublesGainsOnly() {
    WarProfileModel profile = StartHost();
    profile.UnlockGoldDoubler();
    profile.AddGold(10);
    profile.AddGold(-5);
    // The doubler turns +10 into +20 while the -5 is taken as it is: 20 - 5 = 15.
    Assert.Equal(15, profile.data.gold);
  }

  [Fact]
  public void ATopLevelCardCantBeUpgradedAndABurnGivesBackTheGunpowderPutIn() {
    WarProfileModel profile = StartHost();
    profile.AddGunpowder(30);
    long top = profile.CreateCardInstance(UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get("4B_SISTER_MERCY_4").id).Encode();
    // The def found by that key has no further level, so UpgradeCard gives null.
    Assert.Null(profile.UpgradeCard(top));

    long card = profile.CreateCardInstance(28).Encode();
    profile.AddCardToInventory(card, WarProfileModel.AddCardReason.REWARD);
    // UpgradeCard returns the new instance, and that one is burnt; its upgrade took 5 of the 30
    // gunpowder, leaving 25.
    profile.BurnCard(profile.UpgradeCard(card).Encode());
    // An uncommon burns for 3, plus the 5 invested in its first upgrade.
    Assert.Equal(25 + 8, profile.data.gunpowder);
  }

  [Fact]
  public void CampaignProgressMovesOnAndWinsPayTheirRewards() {
    WarProfileModel profile = StartHost();
    var deck = new List<string> { "2B_MCNALLYS_GRUNT_1", "3R_PRIVATE_LONGSHOT_1" };
    var map_0 = new Map(0, CardPersonality.MASTER_SERGEANT_MCNALLY);
    CampaignNode first = map_0.AddNode(deck);
    CampaignNode second = map_0.AddNode(deck);
    // Only the second node gets explicit rewards: 40 gold, 3 gunpowder and card def 67.
    second.SetRewards(0, 40, 3, 67);
    var map_1 = new Map(1, CardPersonality.SWAMP_RAT);
    CampaignNode third = map_1.AddNode(deck);
    var campaign = new CampaignModel(new List<Map> { map_0, map_1 });
    // With no progress, the first node of map 0 comes next.
    Assert.Same(first, campaign.GetNextCampaignNode());

    first.NoteOutcome(Outcome.WIN);
    second.NoteOutcome(Outcome.LOSS);
    // The 35 + 20 is the first node's win and the second node's loss counted together.
    Assert.Equal(35 + 20, profile.data.gold);
    second.NoteOutcome(Outcome.WIN);
    // The second node's win adds its set 40 gold and 3 gunpowder, and puts card 67 into the
    // inventory.
    Assert.Equal((35 + 20 + 40, 3), (profile.data.gold, profile.data.gunpowder));
    Assert.Equal(67, new CardInstance(profile.data.card_inventory.Single()).def_id);
    // Past the top mastery a win pays the flat default gold.
    first.SetMasteryAchieved(2);
    first.NoteOutcome(Outcome.WIN);
    Assert.Equal(35 + 20 + 40 + 35, profile.data.gold);

    var reloaded = new CampaignModel(new List<Map> { new Map(0, CardPersonality.NONE), new Map(1, CardPersonality.NONE) });
    reloaded.maps.ForEach(m => { m.AddNode(deck); m.AddNode(deck); });
    reloaded.SetProgress(profile.GetCampaignProgress());
    // A new campaign with the same shape, given the saved progress, continues at map 1 node 0,
    // since both nodes of map 0 were won.
    Assert.Equal((1, 0), (reloaded.GetNextCampaignNode().map_idx, reloaded.GetNextCampaignNode().node_idx));
    // The second node of map 0 was won once, so the mastery level it offers next is 1.
    Assert.Equal(1, reloaded.maps[0].nodes[1].GetNextMasteryLevel());
  }

  [Fact]
  public void MasteryDecksBoostSkillLevelsAndWidenSlayerRanks() {
    StartHost();
    var node = new Map(0, CardPersonality.NONE).AddNode(new List<string> { "2R_GRAVEDIGGER_GRADY_1", "3R_PRIVATE_LONGSHOT_1" });
    List<CardDef> boosted = node.GetMasteryDeck(2);
    // At mastery 2 the first card's skill is morbid at level 1 with ranks TWO to FIVE.
    Assert.Equal(("morbid", 1, "TWO,THREE,FOUR,FIVE"), (boosted[0].GetSkills()[0].name, boosted[0].GetSkills()[0].level, boosted[0].GetSkills()[0].extra));
    Assert.Equal("QUEEN,KING,ACE", boosted[1].GetSkills()[0].extra);
    // At mastery 0 the second card's skill covers ACE alone; at mastery 2 it covers QUEEN, KING
    // and ACE.
    Assert.Equal("ACE", node.GetMasteryDeck(0)[1].GetSkills()[0].extra);
  }
}
