/*
 * Shows a pageable leaderboard dialog that steps through four boards with the prev and next
 * buttons and fills a scroll list with pooled rows. Paging or Init calls QueueLoad, which right
 * away shows placeholder loading rows and the new title and records a timestamp. Update sends the
 * request only once that stamp is more than a second old, so rapid paging sends a single request
 * for the board shown when the clicks stop. The response callback drops results for boards no
 * longer shown, then reuses rows by position, spawns extra rows and despawns leftovers. Closing
 * the dialog returns every row to the pool.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class LeaderboardDialog : MonoBehaviour
{
    public GameObject entry_view_fab;
    public Image overlay;
    public PPButton prev_button;
    public PPButton next_button;
    public TextMeshProUGUI title;
    public TextMeshProUGUI subtitle;
    public RectTransform row_container;
    public RectTransform player_entry_row;

    /// <summary>
    /// Index into ordered_leaderboards; it is changed only through SetLeaderboardIdx, so
    /// is_relative stays in step with it.
    /// </summary>
    int current_leaderboard_idx;
    /// <summary>
    /// True only while SR_DELTA_WEEKLY is shown; it makes SyncEntryView put a "+" before positive
    /// values.
    /// </summary>
    bool is_relative;

    /// <summary>
    /// Page order for the prev and next buttons.
    /// </summary>
    List<LeaderboardID> ordered_leaderboards = new List<LeaderboardID>()
    {
        LeaderboardID.SR_ALL_TIME,
        LeaderboardID.SR_DELTA_WEEKLY,
        LeaderboardID.WINS_ALL_TIME,
        LeaderboardID.WINS_WEEKLY
    };

    /// <summary>
    /// Unix-epoch seconds of the last queued load, or -1 when nothing is pending; Update checks it
    /// each frame.
    /// </summary>
    double last_queued_load_time = -1;

    private void Start()
    {
        overlay.GetComponent<Button>().onClick.AddListener(() => {
            this.GetComponent<Dialog>().Close();
        });

        prev_button.onClick.AddListener(() => {
            // The stepped index is passed through Util.Wrap with the bounds 0 and Count - 1 before
            // it is stored.
            SetLeaderboardIdx(Util.Wrap(current_leaderboard_idx - 1, 0, ordered_leaderboards.Count - 1));
            QueueLoad();
        });
        next_button.onClick.AddListener(() => {
            SetLeaderboardIdx(Util.Wrap(current_leaderboard_idx + 1, 0, ordered_leaderboards.Count - 1));
            QueueLoad();
        });

        // Walks from the last child down, so the indices stay valid if despawning takes a row out
        // of the container.
        this.GetComponent<Dialog>().OnClose += () => {
            if(row_container != null)
            {
                for(int i = row_container.childCount - 1; i >= 0; i--)
                {
                    Lean.LeanPool.Despawn(row_container.GetChild(i));
                }
            }
        };
    }

    void QueueLoad()
    {
        // Each call restarts the one-second hold; the request itself is sent later from Update.
        last_queued_load_time = Util.ToUnixEpoch(DateTime.Now);
        SetLoading();
        SyncTitle(ordered_leaderboards[current_leaderboard_idx]);

        // Scrolls back to the top and stops any fling, so the new board starts at its first row.
        row_container.anchoredPosition = Vector2.zero;
        row_container.GetComponentInParent<ScrollRect>().velocity = Vector2.zero;

    }

    public void Init(Action on_complete)
    {
        // Resets the dialog content's position, then opens on the first board.
        this.GetComponent<Dialog>().content.anchoredPosition = new Vector2(0f, 0f);

        SetLeaderboardIdx(0);
        QueueLoad();
    }

    void SetLeaderboardIdx(int idx)
    {
        current_leaderboard_idx = idx;

        is_relative = ordered_leaderboards[current_leaderboard_idx] == LeaderboardID.SR_DELTA_WEEKLY;
    }

    void Update()
    {
        // Example: clicks stamp 100.0 and then 100.4, so the load fires on the first frame after
        // 101.4.
        float reload_hold_time = 1f;
        if(last_queued_load_time > 0 && Util.ToUnixEpoch(DateTime.Now) - last_queued_load_time > reload_hold_time)
        {
            LoadCurrentLeaderboard();

            // Clearing the stamp means each queued load sends exactly one request.
            last_queued_load_time = -1;
        }
    }


    public void LoadLeaderboard(LeaderboardID leaderboard_id, Action on_complete)
    {
        UnityUtil.GetRoot().GetComponent<HTTPDaddy>().GetLeaderboard(
            leaderboard_id,
            delegate(List<LeaderboardEntry> entries, LeaderboardEntry player_entry)
            {

                // The response can arrive after the dialog is destroyed; Unity's overloaded null
                // check catches that case. A response for a board paged away from is dropped.
                if(this == null || leaderboard_id != ordered_leaderboards[current_leaderboard_idx])
                {
                    return;
                }

                // The title is set again for the board that answered.
                SyncTitle(leaderboard_id);
                Sync(entries, player_entry);
            },
            delegate(ErrorID error)
            {
                // On failure the rows keep their loading text.
                ErrorDialog.Create(error);
            }
        );
    }
    void LoadCurrentLeaderboard()
    {
        LoadLeaderboard(ordered_leaderboards[current_leaderboard_idx], delegate {});
    }

    void SetLoading()
    {
        // Tops the list up to 15 rows; with 4 rows present 11 are spawned, and with 30 present
        // none are added but all 30 show loading text.
        int existing_num_entries = row_container.childCount;
        int num_loading_slots = 15;
        if(existing_num_entries < num_loading_slots)
        {
            for(int i = 0; i < num_loading_slots - existing_num_entries; i++)
            {
                AddOrUpdateEntryView(new LeaderboardEntry());
            }
        }

        foreach(Transform child in row_container)
        {
            SetEntryViewLoading(child);
        }
        // The player's own row shows loading text too.
        SetEntryViewLoading(player_entry_row);
    }

    public void Sync(List<LeaderboardEntry> entries, LeaderboardEntry player_entry)
    {
        // Update/create rows
        int num_previous_entries = row_container.childCount;
        // Rows are reused by position; with 15 rows and 10 entries, rows 10 to 14 are despawned,
        // and with 25 entries, 10 new rows are spawned.
        for(int i = 0; i < entries.Count; i++)
        {
            Transform existing_view = null;
            if(i < num_previous_entries)
            {
                existing_view = row_container.GetChild(i);
            }
            AddOrUpdateEntryView(entries[i], existing_view);
        }

        // Remove extraneous rows
        int num_removed = num_previous_entries - entries.Count;
        if(num_removed > 0)
        {
            int first_deleted_idx = num_previous_entries - num_removed;
            int last_deleted_idx = num_previous_entries - 1;
            // Despawns from the end, so the lower indices still point at kept rows.
            for(int i = last_deleted_idx; i >= first_deleted_idx; i--)
            {
                Lean.LeanPool.Despawn(row_container.GetChild(i).gameObject);
            }
        }

        UpdatePlayerEntry(player_entry);
    }

    public void SyncTitle(LeaderboardID leaderboard_id)
    {
        // Localization keys come from the enum name, for example "SR_ALL_TIME_TITLE".
        title.text = I2.Loc.ScriptLocalization.Get(leaderboard_id.ToString()+"_TITLE");
        subtitle.text = I2.Loc.ScriptLocalization.Get(leaderboard_id.ToString()+"_SUBTITLE");
    }

    void UpdatePlayerEntry(LeaderboardEntry entry)
    {
        SyncEntryView(entry, player_entry_row);
    }

    /// <summary>
    /// With no view given, a row is spawned and parented with worldPositionStays false, so it keeps
    /// its local layout values.
    /// </summary>
    void AddOrUpdateEntryView(LeaderboardEntry entry, Transform view=null)
    {
        if(view == null)
        {
            var instance = Lean.LeanPool.Spawn(entry_view_fab);
            instance.transform.SetParent(row_container, false);
            view = instance.transform;
        }

        SyncEntryView(entry, view);
    }

    void SyncEntryView(LeaderboardEntry entry, Transform view)
    {
        // A null entry leaves all three fields blank.
        string rank = string.Empty;
        string username = string.Empty;
        string value = string.Empty;

        if(entry != null)
        {
            rank = string.Format("#{0}", entry.rank);
            username = entry.name;

            // Example: on the relative board 12 shows "+12", while -5 and 0 show as "-5" and "0".
            if(is_relative && entry.value > 0)
            {
                value += "+";
            }
            value += entry.value.ToString();
        }

        // The row prefab needs children named rank, username and value.
        view.Find("rank").GetComponent<TextMeshProUGUI>().text = rank;
        view.Find("username").GetComponent<TextMeshProUGUI>().text = username;
        view.Find("value").GetComponent<TextMeshProUGUI>().text = value;
    }

    void SetEntryViewLoading(Transform view)
    {
        string rank = "????";
        string username = I2.Loc.ScriptLocalization.Get("LOADING");
        string value = "????";
        view.Find("rank").GetComponent<TextMeshProUGUI>().text = rank;
        view.Find("username").GetComponent<TextMeshProUGUI>().text = username;
        view.Find("value").GetComponent<TextMeshProUGUI>().text = value;
    }
}
