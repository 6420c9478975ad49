/*
 * Holds the player's persistent profile on top of ProfileModel: currencies, the PvE and PvP energy
 * pools, the deck, the card inventory, campaign progress and rank notes. Most mutators change
 * data, call SaveLocal and then raise the matching change delegate with the delta and the new
 * total. Step runs every tick: it refills energy and resets ad counters by wall-clock time, and it
 * applies the audio mutes that ActivateConfiguration deferred. Reset rebuilds a fresh profile with
 * a starting deck.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WarProfileModel : ProfileModel<WarProfileData> {
    public System.Action on_unlock_energy_doubler;
    public System.Action on_unlock_gold_doubler;
    /// <summary>
    /// Definition ids that Reset turns into new card instances, one per entry, for the starting
    /// deck.
    /// </summary>
    public static List<long> starting_deck_card_ids = new List<long>() { 28, 30, 33, 37, 125, 48, 465, 467, 469, 88, 115, 54, 471 };
    public static int base_max_energy = 5;
    public static int base_max_pvp_energy = 5;
    /// <summary>
    /// 4 * 3600 = 14400 seconds between a pool's first spend from full and its automatic refill.
    /// </summary>
    public static double time_between_energy_refills = 4 * 3600;

    public delegate void OnChangeEnergyFun(int delta, int energy);
    public delegate void OnChangeGemsFun(int delta, int gems);
    public delegate void OnChangeGoldFun(int delta, int gold);
    public delegate void OnChangeGunpowderFun(int delta, int gunpowder);
    /// <summary>
    /// The change delegates start as empty lambdas so they can be invoked without a null check;
    /// subscribers attach with +=. The unlock actions above start null, which is why they are
    /// called with ?.Invoke.
    /// </summary>
    public OnChangeEnergyFun on_change_energy = (a, b) => { };
    public OnChangeEnergyFun on_change_pvp_energy = (a, b) => { };
    public OnChangeGemsFun on_change_gems = (a, b) => { };
    public OnChangeGoldFun on_change_gold = (a, b) => { };
    public OnChangeGunpowderFun on_change_gunpowder = (a, b) => { };

    public enum AddCardReason {
            UNEQUIP,
            UPGRADE,
            REWARD,
            INITIAL,
        }
    public System.Action<long, AddCardReason> on_add_card_to_inventory = (a, b) => { };

    static private bool do_encryption = true;

    /// <summary>
    /// Set by ActivateConfiguration and cleared by Step only once the root object exists, so the
    /// mute settings get retried every tick until then.
    /// </summary>
    bool pending_activation;

    public WarProfileModel() : base("DELETEME", do_encryption) {
    }

    public override void Step(float dt) {
        base.Step(dt);

        var epoch = Util.ToUnixEpoch(System.DateTime.Now);
        // The refill is all at once, not gradual. With energy 2 of 5 and the first decrement at
        // t=1000, any Step after t=15400 calls AddEnergy(3) and the pool is back to 5.
        if (this.data.energy < GetMaxPVEEnergy() && data.first_energy_decrement_time + time_between_energy_refills < epoch) {
            AddEnergy(GetMaxPVEEnergy() - this.data.energy);
        }
        if (this.data.pvp_energy < GetMaxPVPEnergy() && data.first_pvp_energy_decrement_time + time_between_energy_refills < epoch) {
            AddPVPEnergy(GetMaxPVPEnergy() - this.data.pvp_energy);
        }

        // Handle daily ad watching
        if (data.first_daily_pve_ad_watch_time != -1 && data.first_daily_pve_ad_watch_time + 8 * 3600 < epoch) {
            data.first_daily_pve_ad_watch_time = -1;
            data.pve_ads_watched_since_reset = 0;
        }
        if (data.first_daily_pvp_ad_watch_time != -1 && data.first_daily_pvp_ad_watch_time + 8 * 3600 < epoch) {
            data.first_daily_pvp_ad_watch_time = -1;
            data.pvp_ads_watched_since_reset = 0;
        }
        if (pending_activation) {
            var root = UnityUtil.GetRoot();
            if (root != null) {
                // Muting needs the AudioPlayer on the root, which may not exist yet when
                // ActivateConfiguration runs, so it is applied here.
                root.GetComponent<AudioPlayer>().MuteChannel("bgm", !data.is_bg_music_enabled);
                root.GetComponent<AudioPlayer>().MuteChannel("sfx", !data.is_sfx_enabled);
                pending_activation = false;
            }
        }
    }

    protected override List<string> GetValidatableFieldValues() {
        // Only these six values are handed to the base for validation; gunpowder and campaign
        // progress are not among them.
        return new List<string>{
            Util.ListToString(data.deck),
            Util.ListToString(data.card_inventory),
            data.gems.ToString(),
            data.gold.ToString(),
            data.energy.ToString(),
            data.pvp_energy.ToString(),
        };
    }

    override public void
    ActivateConfiguration() {
        // The volume applies immediately, while the channel mutes wait for the next Step that
        // finds the root.
        AudioListener.volume = this.data.master_volume;
        pending_activation = true;
    }

    public void
    ClearDeck() {
        // ClearDeck does not save; Reset relies on its own later SaveLocal calls.
        this.data.deck.Clear();
    }

    public void
    AddCardToDeck(long card_id, bool persist = true) {
        this.data.deck.Add(card_id);
        if (persist) {
            this.SaveLocal();
        }
    }

    public void
    RemoveCardFromDeck(long card_id, bool persist = true) {
        // List.Remove drops only the first matching entry, so one call removes one copy when
        // duplicates exist.
        this.data.deck.Remove(card_id);
        if (persist) {
            this.SaveLocal();
        }
    }

    public void ClearInventory() {
        data.card_inventory.Clear();
    }

    public void AddCardToInventory(long card_id, AddCardReason reason, bool persist = true) {
        data.card_inventory.Add(card_id);
        if (persist) {
            this.SaveLocal();
        }
        if (reason == AddCardReason.REWARD) {
            // Only reward cards are marked unseen; upgrades and initial cards are not.
            CardManagement.unseen_cards.Add(card_id);
        }
        this.on_add_card_to_inventory(card_id, reason);
    }

    public void RemoveCardFromInventory(long card_id, bool persist = true) {
        data.card_inventory.Remove(card_id);
        if (persist) {
            this.SaveLocal();
        }
    }

    public int
    GetNumInInventory(long card_id) {
        // Counts every entry equal to card_id, so duplicates each add one.
        return this.data.card_inventory.FindAll(id => id == card_id).Count;
    }

    public CardInstance CreateCardInstance(long def_id, long history = 0) {
        // The post-increment hands out the current id and advances the counter. SaveLocal persists
        // the advanced counter.
        int new_id = this.data.last_created_instance_id++;
        var card_instance = new CardInstance(new_id, def_id, history);
        this.SaveLocal();
        return card_instance;
    }

    public CardInstance UpgradeCard(long encoded_instance, bool is_in_deck = false) {
        var instance = new CardInstance(encoded_instance);

        var from_card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(instance.def_id);
        var to_card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().GetNextLevel(from_card_def);

        // When there is no next level, the method returns null before anything is changed or
        // charged.
        if (to_card_def == null) {
            return null;
        }

        // The history is a bitmask that gains bit (level - 1) of the card being upgraded.
        // Upgrading from level 3 sets bit 2 (value 4), so a history of 1 becomes 5.
        var new_instance = CreateCardInstance(to_card_def.id, instance.history | (1u << (from_card_def.level - 1)));
        var new_encoded_instance = new_instance.Encode();

        // The old encoded instance is swapped for the new one in whichever list is_in_deck names.
        if (is_in_deck) {
            this.data.deck.Remove(encoded_instance);
            this.data.deck.Add(new_encoded_instance);
        } else {
            this.data.card_inventory.Remove(encoded_instance);
            this.data.card_inventory.Add(new_encoded_instance);
        }

        // The cost is charged through AddGunpowder as a negative delta, so the gunpowder event and
        // the analytics both fire.
        this.AddGunpowder(-from_card_def.upgrade_cost, SourcesAndSinks.UPGRADE);

        this.data.has_upgraded_card = true;
        this.SaveLocal();

        WarAnalytics.UpgradeCard(from_card_def);
        // Listeners receive the new encoded instance tagged UPGRADE, which keeps it out of the
        // unseen set.
        this.on_add_card_to_inventory(new_encoded_instance, AddCardReason.UPGRADE);

        return new_instance;
    }

    public void BurnCard(long encoded_instance) {
        var instance = new CardInstance(encoded_instance);
        var card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(instance.def_id);

        // Burning removes the card from the inventory only, then credits gunpowder worth the
        // instance's burn value.
        this.data.card_inventory.Remove(encoded_instance);
        this.AddGunpowder(instance.GetBurnValue(card_def), SourcesAndSinks.DECOMMISSION);

        this.SaveLocal();

        WarAnalytics.DecommissionCard(card_def);
    }

    public void AddEnergy(int delta) {
        // The refill timer starts only when spending from a full pool. Later spends before the
        // refill keep the first timestamp.
        if (this.data.energy == GetMaxPVEEnergy() && delta < 0) {
            this.data.first_energy_decrement_time = Util.ToUnixEpoch(System.DateTime.Now);
        }
        // Gains are capped at the maximum, but the event still gets the requested delta. With
        // energy 4 of 5 and +3, energy becomes 5 and listeners receive delta 3.
        this.data.energy = Mathf.Min(this.data.energy + delta, GetMaxPVEEnergy());
        this.SaveLocal();
        this.on_change_energy(delta, this.data.energy);
    }

    public void AddPVPEnergy(int delta) {
        if (this.data.pvp_energy == GetMaxPVPEnergy() && delta < 0) {
            this.data.first_pvp_energy_decrement_time = Util.ToUnixEpoch(System.DateTime.Now);
        }
        this.data.pvp_energy = Mathf.Min(this.data.pvp_energy + delta, GetMaxPVPEnergy());
        this.SaveLocal();
        this.on_change_pvp_energy(delta, this.data.pvp_energy);
    }

    public int GetMaxPVEEnergy() {
        // The doubler doubles the cap, so 5 becomes 10.
        return base_max_energy * (this.data.has_energy_doubler ? 2 : 1);
    }

    public int GetMaxPVPEnergy() {
        return base_max_pvp_energy * (this.data.has_energy_doubler ? 2 : 1);
    }

    public void UnlockEnergyDoubler() {
        this.data.has_energy_doubler = true;
        // Both pools are topped up to the new doubled cap right after unlocking; for example
        // energy 5 gets AddEnergy(5) and reaches 10.
        AddEnergy(this.GetMaxPVEEnergy() - this.data.energy);
        AddPVPEnergy(this.GetMaxPVPEnergy() - this.data.pvp_energy);
        this.SaveLocal();
        this.on_unlock_energy_doubler?.Invoke();
    }

    public void AddGold(int delta, SourcesAndSinks reason = SourcesAndSinks.NONE) {
        // Only gains are doubled, and spending is not. A reward of +50 becomes +100, and both the
        // analytics and the change event see 100.
        if (delta > 0 && this.data.has_gold_doubler) {
            delta = 2 * delta;
        }

        this.data.gold += delta;
        this.SaveLocal();
        WarAnalytics.CurrencyEvent(reason, CurrencyID.GOLD, delta);
        this.on_change_gold(delta, this.data.gold);
    }

    public void UnlockGoldDoubler() {
        this.data.has_gold_doubler = true;
        this.SaveLocal();
        this.on_unlock_gold_doubler?.Invoke();
    }

    public void AddGems(int delta, SourcesAndSinks reason = SourcesAndSinks.NONE) {
        this.data.gems += delta;
        this.SaveLocal();
        WarAnalytics.CurrencyEvent(reason, CurrencyID.GEMS, delta);
        this.on_change_gems(delta, this.data.gems);
    }

    public void AddGunpowder(int delta, SourcesAndSinks reason = SourcesAndSinks.NONE) {
        this.data.gunpowder += delta;
        this.SaveLocal();
        WarAnalytics.CurrencyEvent(reason, CurrencyID.GUNPOWDER, delta);
        this.on_change_gunpowder(delta, this.data.gunpowder);
    }

    public string GetLocalizedNBPTimeRemaining() {
        var time_remaining = GetNBPTimeRemaining();
        var params_dict = new Dictionary<string, object>() {
            {"NUM_DAYS", Mathf.CeilToInt((float)time_remaining / (24 * 3600)).ToString()},
            {"NUM_HOURS", Mathf.CeilToInt((float)time_remaining / 3600).ToString()},
        };
        
        string remaining_key = string.Empty;
        // From 86400 seconds up the text is in days; above 3600 seconds it is plural hours; at
        // 3600 seconds or less it is singular hours. The variable holds the localized text itself,
        // which then gets its parameters filled in.
        if (time_remaining >= 24 * 3600) {
            remaining_key = I2.Loc.ScriptLocalization.Get("IAP_DAYS_REMAINING_PLURAL");
        } else if (time_remaining > 3600) {
            remaining_key = I2.Loc.ScriptLocalization.Get("IAP_HOURS_REMAINING_PLURAL");
        } else {
            remaining_key = I2.Loc.ScriptLocalization.Get("IAP_HOURS_REMAINING_SINGULAR");
        }
        I2.Loc.LocalizationManager.ApplyLocalizationParams(ref remaining_key, params_dict);
        return remaining_key;
    }

    // returns expiration time in seconds
    public double
    GetNBPTimeRemaining() {
        // The window is four days (345600 seconds) from join_date, clamped at 0. A player who
        // joined 100000 seconds ago has 245600 seconds left.
        var expiration_time = 4 * 24 * 3600 - (Util.ToUnixEpoch(System.DateTime.Now) - this.data.join_date);
        return Math.Max(0, expiration_time);
    }

    public void
    CompleteCampaignNode(int battle_id, int mastery) {
        var pair = new ProgressPair(battle_id, mastery);
        // Keeps one entry per battle id. An existing entry is replaced even when the new mastery
        // is lower.
        var idx = this.data.campaign_progress.FindIndex(p => p.key == battle_id);
        if (idx == -1) {
            this.data.campaign_progress.Add(pair);
        } else {
            this.data.campaign_progress[idx] = pair;
        }
        this.SaveLocal();
    }
    public override void
    Reset() {
        base.Reset();

        this.data.gold = 0;
        this.data.gems = 0;
        this.data.gunpowder = 0;
        this.data.has_energy_doubler = false;
        this.data.has_gold_doubler = false;
        // Energy is reset to the base caps, which matches the cleared doubler flag.
        this.data.energy = base_max_energy;
        this.data.pvp_energy = base_max_pvp_energy;
        this.data.first_daily_pve_ad_watch_time = -1;
        this.data.first_daily_pvp_ad_watch_time = -1;
        this.ClearDeck();
        this.ClearInventory();

        // Every starting id gets a fresh instance id, and AddCardToDeck saves after each card
        // because persist defaults to true.
        foreach (var id in starting_deck_card_ids) {
            var encoded_instance = this.CreateCardInstance(id).Encode();
            this.AddCardToDeck(encoded_instance);
        }

        var other_starting_cards = new List<int>{
        };

        foreach (var def_id in other_starting_cards) {
            var inst1 = this.CreateCardInstance(def_id).Encode();
            this.AddCardToInventory(inst1, AddCardReason.INITIAL);
            if (UnityEngine.Random.value < 0.25f) {
                var inst2 = this.CreateCardInstance(def_id).Encode();
                this.AddCardToInventory(inst2, AddCardReason.INITIAL);
            }
        }

        this.data.campaign_progress.Clear();
        System.Action<int> set_first_node_completed = (map_idx) => {
            for (int i = 0; i < 5; ++i) {
                CompleteCampaignNode(new BattleID(map_idx, i).Encode(), 0);
            }
        };

        this.data.last_visited_map_idx = 0;
        this.data.save_version = 1;

        this.SaveLocal();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key; CompleteCampaignNode keeps battle ids unique.
    /// </summary>
    public Dictionary<int, int> GetCampaignProgress() {
        var d = new Dictionary<int, int>();
        for (int i = 0; i < this.data.campaign_progress.Count; ++i) {
            d.Add(this.data.campaign_progress[i].key, this.data.campaign_progress[i].value);
        }
        return d;
    }

    public void NoteRank(int rank) {
        bool save = false;
        // A lower number counts as the better rank, and a value of 0 or less means no rank has
        // been seen yet. With a best of 50, noting 30 stores 30.
        if (rank < data.highest_seen_rank || data.highest_seen_rank <= 0) {
            data.highest_seen_rank = rank;
            save = true;
        }
        // last_noted_rank is refreshed at most once every 0.5 * 24 * 3600 = 43200 seconds, and a
        // save happens only if something changed.
        if (Util.ToUnixEpoch(System.DateTime.Now) - data.last_noted_rank_time > 0.5f * 24 * 3600) {
            data.last_noted_rank = rank;
            data.last_noted_rank_time = Util.ToUnixEpoch(System.DateTime.Now);
            save = true;
        }

        if (save) {
            SaveLocal();
        }
    }

    public int NotePVPRetreat() {
        // Returns the count after incrementing it; ResetPVPRetreats sets it back to 0.
        ++data.num_retreats_since_last_battle;
        SaveLocal();
        return data.num_retreats_since_last_battle;
    }

    public void ResetPVPRetreats() {
        data.num_retreats_since_last_battle = 0;
        SaveLocal();
    }
}
