/*
 * Shows the player's win rate, skill rating and leaderboard rank, with a sprite and text color for
 * the change in rank. A positive rank calls NoteRank on the profile and takes the change from
 * last_noted_rank. A rank of zero or less shows "--" with no change. The loading flag is only
 * stored.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using TMPro;

public class PlayerStatsModule : MonoBehaviour
{
    public TextMeshProUGUI rank_text;
    public TextMeshProUGUI rank_delta_text;
    public Image rank_delta_img;
    public Sprite rank_increased_spr;
    public Sprite rank_decreased_spr;
    public Sprite rank_unchanged_spr;
    public TextMeshProUGUI wr_text;
    public TextMeshProUGUI sr_text;

    bool is_loading;

    public void SetLoading(bool is_loading)
    {
        this.is_loading = is_loading;
    }

    public void Init(PlayerVitalsData vitals)
    {
        // The win-rate fraction is truncated: 0.666 shows "66%".
        wr_text.text = ((int)(vitals.winrate * 100)).ToString() + "%";
        sr_text.text = vitals.skill_rating.ToString();

        if(vitals.rank > 0)
        {
            rank_text.text = "#" + vitals.rank.ToString();

            WarProfileModel profile = WarUtil.GetProfile();
            profile.NoteRank((int)vitals.rank);
            // Example: if last_noted_rank reads 12 after NoteRank and the rank is 9, the delta is
            // 3.
            int rank_delta = profile.data.last_noted_rank - (int)vitals.rank;
            SetRankDelta(rank_delta);
        }
        else
        {
            rank_text.text = "--";
            SetRankDelta(0);
        }
    }

    public void SetRankDelta(int rank_delta)
    {
        // Each sign gets its own sprite and text color; the text shows the plain number, with a
        // minus sign only when negative.
        if(rank_delta > 0)
        {
            rank_delta_img.sprite = rank_increased_spr;
            rank_delta_text.color = new Color(0.59607846f, 0.7294118f, 0.13333334f);
        }
        else if(rank_delta < 0)
        {
            rank_delta_img.sprite = rank_decreased_spr;
            rank_delta_text.color = new Color(0.7411765f, 0.32941177f, 0.37254903f);
        }
        else
        {
            rank_delta_img.sprite = rank_unchanged_spr;
            rank_delta_text.color = new Color(0.6039216f, 0.6039216f, 0.69803923f);
        }
        rank_delta_text.text = rank_delta.ToString();
    }
}
