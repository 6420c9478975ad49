using System;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using System.Linq;
using System.Security.Cryptography;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;

[System.Serializable]
public class WarProfileData : CoreProfileData {
	public int gold; // war currency
	public int energy;
	public int pvp_energy;
	public int gems; // buyable currency
	public int gunpowder; // unlock wildcard cards

	/// <summary>
	/// The time fields are doubles, and some are noted as UTC-based.
	/// </summary>
	public double first_energy_decrement_time;
	/// <summary>
	/// Ad counters are meant to reset at UTC midnight, measured from the first watch time.
	/// </summary>
	public int pve_ads_watched_since_reset; // ads watched today (UTC midnight = reset)
	public double first_daily_pve_ad_watch_time; // (UTC midnight = reset)

	public double first_pvp_energy_decrement_time;
	public int pvp_ads_watched_since_reset; // ads watched today (UTC midnight = reset)
	public double first_daily_pvp_ad_watch_time; // (UTC midnight = reset)

    public int last_noted_rank; // measured at start of pvp decl_war_battle
    public double last_noted_rank_time; // UTC
    public int num_retreats_since_last_battle; // whenever you retreat from a battle and keep your deck, this gets set to 0

	/// <summary>
	/// The deck and inventory hold cards encoded as longs.
	/// </summary>
	public List<long> deck = new List<long>();
	public List<long> card_inventory = new List<long>();
	public List<ProgressPair> campaign_progress = new List<ProgressPair>();
	/// <summary>
	/// New card instances are numbered from this value, which should only increase.
	/// </summary>
	public int last_created_instance_id;

	public int last_visited_map_idx;

    // tutorial things
    public bool has_completed_gameplay_tut;
    public bool has_completed_bf_conditions_tut;
    public bool has_upgraded_card;
    public bool has_completed_pvp_tut;
    public bool has_completed_packs_and_powder_tut;
    public bool has_seen_intro;
	public bool has_gold_doubler; // you are charged 1/2 as much gold for leveling cards
    public bool has_energy_doubler;
    /// <summary>
    /// This flag gates the one-time crate bonus pack in WarIAPHandler.
    /// </summary>
    public bool has_purchased_crate;
	public int num_packs_purchased;

	public double last_nbp_interstitial_view_time;

	public bool has_opened_achievements_dialog;

	public int num_albion_cards_played;
	public int num_new_albion_cards_played;

	public int num_pvp_battles_won;
	public int num_pvp_battles_played;

	public int highest_seen_rank;

	public string core_version;

}

public class WarProfileHost : ProfileHost<WarProfileModel, WarProfileData> {
}
