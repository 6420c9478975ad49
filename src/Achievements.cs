/*
 * Owns the registered achievements, aligns each with the saved profile, then polls them forever in
 * a coroutine. When an achievement's condition holds, the loop pays that tier's rewards to the
 * profile. Init must run first: it reads the profile, fills the map keyed by achievement id and
 * syncs tier indices. Only then does it start polling on the given MonoBehaviour, which has to
 * stay alive for polling to go on.
 */
using System.Collections;
using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;

public class Achievements
{
    /// <summary>
    /// Raised after an achievement's rewards are granted but before its tier advances, so listeners
    /// see the tier just met.
    /// </summary>
    public Action<Achievement> on_achieve;

    private WarProfileModel profile;
    private Dictionary<string, Achievement> active_achievements = new Dictionary<string, Achievement>();
    
    public void Init(MonoBehaviour coro_host)
    {
        profile = WarUtil.GetProfile();

        active_achievements["new_albion_patriot"] = new Patriot(CardColor.RED,  profile);
        active_achievements["albion_patriot"] = new Patriot(CardColor.BLUE,  profile);
        active_achievements["campaign_hero"] = new CampaignHero(profile);
        active_achievements["map_win"] = new MapWin(profile);
        active_achievements["masterful_hero"] = new MasterfulHero(profile);
        active_achievements["pvp_veteran"] = new PVPVeteran(profile);
        active_achievements["pvp_hero"] = new PVPHero(profile);
        active_achievements["rank_hero"] = new RankHero(profile);

        // Syncing first makes the first unmet tier the starting point. Tiers already satisfied by
        // saved metrics are therefore not paid out by the loop.
        SyncAchievements();
        coro_host.StartCoroutine(TestAchievements());
    }


    public List<Achievement> GetAchievements()
    {
        return active_achievements.Select(kv => kv.Value).ToList();
    }

    private IEnumerator TestAchievements()
    {
        while (true)
        {
            foreach (var achievement_pair in active_achievements)
            {
                if(!achievement_pair.Value.is_active) continue;
                var achievement = achievement_pair.Value;

                // Only one tier is paid per visit. If the metric has passed several thresholds,
                // the remaining tiers are paid on later passes.
                if (achievement.Condition())
                {
                    var rewards = achievement.GetRewards();
                    if(rewards.gold > 0) profile.AddGold(rewards.gold, SourcesAndSinks.ACHIEVEMENT);
                    if(rewards.gunpowder > 0) profile.AddGunpowder(rewards.gunpowder, SourcesAndSinks.ACHIEVEMENT);
                    if(rewards.gems > 0) profile.AddGems(rewards.gems, SourcesAndSinks.ACHIEVEMENT);
                    if (rewards.card_def_id >= 0) profile.AddCardToInventory(profile.CreateCardInstance(rewards.card_def_id).Encode(), WarProfileModel.AddCardReason.REWARD);
                    on_achieve?.Invoke(achievement);
                    achievement.IncrementLevel();
                }

                // One achievement is checked per frame. Inactive ones hit continue and skip this
                // yield, so a pass over eight active entries spans nine frames, counting the yield
                // after the foreach.
                yield return 0;
            }

            // This yield keeps the loop waiting a frame even when every achievement is inactive,
            // so it never spins within one frame.
            yield return 0;
        }
    }

    private void SyncAchievements()
    {
        foreach(var achievement_pair in active_achievements)
        {
            if(!achievement_pair.Value.is_active) continue;

            achievement_pair.Value.SyncCurrentLevel();
        }
    }
}
