/*
 * Static helpers that turn game events into Unity Analytics custom events, each built as a
 * string-keyed dictionary in which ids, levels and enums are sent as strings and durations,
 * ratings and scores as numbers. PVE wins, finished tutorials and purchases are also logged to the
 * Facebook SDK, but only when FB is initialized and WarUtil.is_debug is false. Battle scores are
 * attached only when both are known and the battle was not forfeited.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using Facebook.Unity;

public class WarAnalytics : PPAnalytics {
    public static void EndPVEBattle(BattleID id, int mastery_level, Outcome outcome, float duration, int? player_0_score = null, int? player_1_score = null) {
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "map_idx", id.map_idx.ToString() },
            { "node_idx", id.node_idx.ToString() },
            { "mastery_level", mastery_level.ToString() },
            { "outcome", outcome.ToString() },
            { "duration", duration }
        };
        // E.g. scores 120 and 90 add score_delta 30; with either score null or on a forfeit, none
        // of the three score keys is sent.
        if(outcome != Outcome.FORFEIT && player_0_score != null && player_1_score != null) {
            dict.Add("player_0_score", (int)player_0_score);
            dict.Add("player_1_score", (int)player_1_score);
            dict.Add("score_delta", (int)(player_0_score - player_1_score));
        }
        Analytics.CustomEvent("end_pve_battle", dict);
        //facebook
        if(FB.IsInitialized && outcome == Outcome.WIN && !WarUtil.is_debug){
            // Only wins reach Facebook, with the level written as "(map_idx, node_idx)", e.g. map
            // 2 node 5 gives "(2, 5)".
            FB.LogAppEvent("fb_mobile_level_achieved",  parameters: new Dictionary<string, object>()
                { {"fb_level", "(" + id.map_idx.ToString() + ", " + id.node_idx.ToString() +")" } } );             
        }
    }

    public static void EndPVPBattle(Outcome outcome, float duration, int player_0_sr, int player_1_sr, int? player_0_score = null, int? player_1_score = null) {
        // Player 0's rating is sent as is and the opponent's only as a difference, e.g. 1500
        // against 1420 gives sr_delta 80.
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "outcome", outcome.ToString() },
            { "duration", duration },
            { "player_0_sr", player_0_sr },
            { "sr_delta", player_0_sr - player_1_sr }
        };
        if(outcome != Outcome.FORFEIT && player_0_score != null && player_1_score != null) {
            dict.Add("player_0_score", (int)player_0_score);
            dict.Add("player_1_score", (int)player_1_score);
            dict.Add("score_delta", (int)(player_0_score - player_1_score));
        }
        Analytics.CustomEvent("end_pvp_battle", dict);
    }

    public static void RefreshPVPOpponent(int player_0_sr, int player_1_sr) {
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "player_0_sr", player_0_sr },
            { "sr_delta", player_0_sr - player_1_sr }
        };
        Analytics.CustomEvent("refresh_pvp_opponent", dict );
    }

    /// <summary>
    /// UpgradeCard and DecommissionCard send the same three card fields and differ only in the
    /// event name.
    /// </summary>
    public static void UpgradeCard(CardDef def) {
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "pretty_id", def.GetPrettyID() },
            { "level", def.level.ToString() },
            { "rarity", def.rarity.ToString() },
        };
        Analytics.CustomEvent("upgrade_card", dict);
    }
    public static void DecommissionCard(CardDef def) {
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "pretty_id", def.GetPrettyID() },
            { "level", def.level.ToString() },
            { "rarity", def.rarity.ToString() },
        };
        Analytics.CustomEvent("decommission_card", dict);
    }
    public static void OpenPack(CardPackDef def) {
        Dictionary<string, object> dict = new Dictionary<string, object>() {
            { "what", def.id },
        };
        Analytics.CustomEvent("open_pack", dict);
    }
    public static void StartTutorial(TutorialName what) {
        Analytics.CustomEvent("start_tutorial", new Dictionary<string, object>() { { "what", what.ToString() } });
    }
    public static void FinishTutorialStep(GameplayTutorialStep step) {
        Analytics.CustomEvent("reach_gameplay_tutorial_step", new Dictionary<string, object>() { { "what", step.ToString() } });
    }
    public static void FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep step) {
        Analytics.CustomEvent("reach_packs_and_powder_tutorial_step", new Dictionary<string, object>() { { "what", step.ToString() } });
    }
    public static void FinishTutorial(TutorialName what) {
        Analytics.CustomEvent("finish_tutorial", new Dictionary<string, object>() { { "what", what.ToString() } });
        //facebook
        if(FB.IsInitialized && !WarUtil.is_debug){
            // Unlike the PVE battle log, this Facebook event fires for any finished tutorial, with
            // the tutorial's name as the description.
            FB.LogAppEvent("fb_mobile_tutorial_completion",  parameters: new Dictionary<string, object>()
                { {"fb_description", what.ToString() } } );             
        }
    }
    public static void IAP(string what, decimal price, string currency_code) {
        // The single-argument overload comes from PPAnalytics; Facebook then gets the price
        // converted from decimal to float, with its currency code.
        IAP (what);
        //facebook
        if(FB.IsInitialized && !WarUtil.is_debug){
            FB.LogPurchase((float)price, currency_code, new Dictionary<string, object>()
                { {"fb_content_id", what } } );             
        }
    }

    public static void CompleteAchievement(Achievement achievement) {
        // The combined key joins the id and current level index with an underscore, e.g. id X at
        // level index 2 gives X_2.
        Analytics.CustomEvent("complete_achievement", new Dictionary<string, object>() { 
            { "achievement_id", achievement.id },
            { "achievement_id_and_level", achievement.id + "_" + achievement.GetCurrentLevelIdx() },
        });
    }

    public static void CurrencyEvent(SourcesAndSinks source_or_sink, CurrencyID currency_id, int amount) {
        // Currency changes from purchases produce no earn or spend event here.
        if(source_or_sink == SourcesAndSinks.IAP)
            return;
        // Construct the proper event name
        string event_name = (amount > 0) ? "earn_" : "spend_";
        // Positive amounts become earn_, zero or negative become spend_, then the lowercased
        // currency name is appended; e.g. currency X with -30 gives spend_x with amount 30, since
        // the sign lives only in the name.
        event_name += currency_id.ToString().ToLower();
        Analytics.CustomEvent(event_name, new Dictionary<string, object>() {
            { "why", source_or_sink.ToString() },
            { "amount", System.Math.Abs(amount) }
        });
    }
}
