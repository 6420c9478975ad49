/*
 * Fills one row of the achievements list from an Achievement. The row shows the localized name and
 * a requirement sentence with the tier's threshold filled in. While tiers remain, it also shows a
 * progress bar and the tier's rewards. Once every tier is met, a stamp image replaces both. Init
 * is the only entry point.
 */
using UnityEngine;
using TMPro;
using System;
using System.Collections.Generic;

public class AchievementListItem : MonoBehaviour
{

    /// <summary>
    /// Sprite for the stamp that Init creates when no tier is left. It is shown at its native size.
    /// </summary>
    public Sprite stamp_spr;
    public TextMeshProUGUI name_txt;
    public TextMeshProUGUI requirements_txt;
    public ProgressBar progress_bar;
    public RewardsList rewards_list;

    public void Init(Achievement achievement, int idx = 0)
    {
        // REQUIREMENT is substituted into the localized requirement text by
        // ApplyLocalizationParams below.
        var requirement_args = new Dictionary<string, object>()
        {
            {"REQUIREMENT", achievement.GetCurrentLevel().requirement.ToString() },
        };

        name_txt.text = achievement.GetLocalizedName();
        
        // The lookup tries '<ID>_REQUIREMENTS' first. If that is empty, it tries a singular or
        // plural key chosen by the threshold, then the per-tier key '<ID>_REQUIREMENTS_<idx>'. For
        // example, a threshold of 1 picks the singular key.
        string req_string = I2.Loc.ScriptLocalization.Get(achievement.id.ToUpper() + "_REQUIREMENTS");

        if (string.IsNullOrEmpty(req_string))
        {
            if (achievement.GetCurrentLevel().requirement <= 1)
            {
                req_string = I2.Loc.ScriptLocalization.Get(achievement.id.ToUpper() + "_REQUIREMENTS_SINGULAR");
            }
            else
            {
                req_string = I2.Loc.ScriptLocalization.Get(achievement.id.ToUpper() + "_REQUIREMENTS_PLURAL");
            }

            if(string.IsNullOrEmpty(req_string)) req_string = I2.Loc.ScriptLocalization.Get(achievement.id.ToUpper() + "_REQUIREMENTS_" + achievement.GetCurrentLevelIdx());
        }

        I2.Loc.LocalizationManager.ApplyLocalizationParams(ref req_string, requirement_args);
        requirements_txt.text = req_string;
        

        // GetNextLevel is null when no tier's requirement exceeds the metric, meaning every tier
        // is met. The row then treats the current (last) tier as fulfilled.
        var rewards = achievement.GetNextLevel();
        bool rewards_fulfilled = false;
        if(rewards == null)
        {
            rewards = achievement.GetCurrentLevel();
            rewards_fulfilled = true;
        }

        if (achievement.is_incremental && !rewards_fulfilled)
        { 
            progress_bar.max_value = achievement.GetCurrentLevel().requirement;
            // At level 0 min_value stays at its prefab value. Otherwise the bar spans the current
            // tier, from the previous requirement to the current one, as GetProgress does.
            if(achievement.GetCurrentLevelIdx() > 0) progress_bar.min_value = achievement.GetPreviousLevel().requirement;
            progress_bar.SetProgress(achievement.GetProgress());
        }
        else
        {
            // Non-incremental achievements and finished ones show no bar at all.
            progress_bar.gameObject.SetActive(false);
        }

        if (!rewards_fulfilled)
        {
            // These are the current tier's rewards, the ones TestAchievements pays when that
            // tier's condition holds.
            var achievement_rewards = achievement.GetRewards();
            rewards_list.Init(achievement_rewards.gold, achievement_rewards.gunpowder, achievement_rewards.gems, achievement_rewards.card_def_id);
        }
        else
        {
            rewards_list.gameObject.SetActive(false);

            var achievement_stamp = new GameObject();
            var image = achievement_stamp.AddComponent<UnityEngine.UI.Image>();
            image.sprite = stamp_spr;
            image.SetNativeSize();

            var layout = achievement_stamp.AddComponent<UnityEngine.UI.LayoutElement>();
            // ignoreLayout stops the row's layout group from placing the stamp, so the fixed
            // anchoredPosition set below takes effect.
            layout.ignoreLayout = true;

            achievement_stamp.transform.SetParent(transform, false);
            achievement_stamp.GetComponent<RectTransform>().anchoredPosition = new Vector2(62, 0);
        }

        // idx is the row's position in the list. Odd rows get a clear background and even rows
        // keep the prefab colour, so rows alternate.
        if(idx % 2 == 1)
        {
            GetComponent<UnityEngine.UI.Image>().color = Color.clear;
        }
    }
}
