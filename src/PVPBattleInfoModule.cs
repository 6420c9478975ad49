/*
 * Fills an opponent card for a PvP match with the portrait, name, skill rating, win rate and gold
 * reward, and passes fight-button clicks to the replaceable on_click_fight_button delegate. Init
 * adds each portrait's offset to the position stored in Start, so it must run after Start. The
 * loading flag is only stored and read back.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class PVPBattleInfoModule : MonoBehaviour
{
    public GameObject normal_container;
    public Image opponent_portrait;
    public TextMeshProUGUI opponent_name;
    public TextMeshProUGUI opponent_sr;
    public TextMeshProUGUI opponent_wr;
    public TextMeshProUGUI gold_reward_text;
    public PPButton fight_button;

    /// <summary>
    /// Starts as a no-op, so a click before any handler is assigned does nothing.
    /// </summary>
    public System.Action on_click_fight_button = () => {};

    Vector2 og_portrait_pos;
    bool is_empty;
    bool is_loading;

    void Start()
    {
        // The lambda reads the field on each click, so a handler assigned after Start still takes
        // effect.
        fight_button.onClick.AddListener(() => {
            on_click_fight_button();
        });

        og_portrait_pos = opponent_portrait.GetComponent<RectTransform>().anchoredPosition;
    }

    public void Init(string player_name, CardPersonality personality, int skill_rating, float winrate, int gold_reward)
    {
        DialoguePortrait portrait = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find(personality.ToString().ToLower());
        if(portrait == null)
        {
            // Falls back to a fixed portrait when none matches the lowercased personality name.
            portrait = UnityUtil.GetRoot().GetComponent<DialoguePortraitProvider>().Find("master_sergeant_mcnally");
        }
        opponent_portrait.sprite = portrait.sprite;
        opponent_portrait.SetNativeSize();
        opponent_portrait.GetComponent<RectTransform>().anchoredPosition = og_portrait_pos + portrait.offset;
        opponent_name.text = player_name;
        opponent_sr.text = "SR " + skill_rating.ToString();
        // Truncates rather than rounds: 0.537 becomes "WR 53%".
        opponent_wr.text = "WR " + ((int)(winrate*100)).ToString() + "%";
        gold_reward_text.text = gold_reward.ToString();
    }

    public void SetLoading(bool is_loading)
    {
        this.is_loading = is_loading;
    }

    public bool IsLoading()
    {
        return is_loading;
    }

    public bool IsEmpty()
    {
        return is_empty;
    }

    void Update()
    {
    }
}
