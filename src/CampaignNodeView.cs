/*
 * Displays one campaign map node: its colour flag, number sprite, mastery stars, the path leading
 * to it, and an idle bounce while it is the latest unplayed node. Init subscribes to the model's
 * mastery event and wires the button. Clicking a startable node freezes the GUI, hides the scene
 * root and spawns a battle dialog, whose exit or end-of-battle events restore the scene. When the
 * model's mastery becomes 0, the node animates its new star and then either activates the next
 * node on this map or moves the campaign view to the next map.
 */
using System.Collections.Generic;
using DG.Tweening;
using I2.Loc;
using Lean;
using UnityEngine;
using UnityEngine.UI;


public class CampaignNodeView : MonoBehaviour {
    public GameObject    battle_dialog_fab;
    public Image         flag_img;
    public Image         number_img;
    public Sprite        blue_node_spr;
    public Sprite        red_node_spr;
    public Sprite        mastery_star_spr;
    public AudioClip     activation_clip;
    public AudioClip     socket_clip;
    public AnimationCurve curve;
    public RectTransform star_container;
    /// <summary>
    /// Gates the click handler and drives the node's visibility through SetCanStart.
    /// </summary>
    public bool           can_start;
    bool is_last;

    /// <summary>
    /// A null path_spr means no path object is made, so path_go stays null. A path that is made
    /// becomes a sibling of this node, and it shows only while the node can start.
    /// </summary>
    public void Init(CampaignNode model, CampaignView campaign_view, Sprite path_spr, Vector2 path_pos, bool can_start = false, bool is_last = false)
    {
        this.model         = model;
        model.on_mastery_achieved += OnModelMasteryAchievedListener;
        this.campaign_view = campaign_view;
        if (path_spr != null)
        {
            path_go      = new GameObject();
            path_go.name = "path_" + model.node_idx;
            var path_img = path_go.AddComponent<Image>();
            path_img.sprite = path_spr;
            path_img.SetNativeSize();
            path_go.SetActive(can_start);
            path_go.transform.SetParent(transform.parent, false);
            // UI siblings draw in hierarchy order, so the first sibling renders beneath every
            // node.
            path_go.transform.SetAsFirstSibling();
            path_go.GetComponent<RectTransform>().anchoredPosition = path_pos;
        }

        SetCanStart(can_start);
        SetIsLast(is_last);
        SetMastery(model.mastery_achieved);
        // The opponent's colour picks the flag sprite: red for RED and blue for any other colour.
        flag_img.sprite = CardDataHelpers.PersonalityToColor(model.opponent_id) == CardColor.RED ? red_node_spr : blue_node_spr;
        // The sprite key is the node's absolute index as a string. If nothing matches, the number
        // image keeps its current sprite.
        var spr = GetComponent<SpriteProvider>().Find("" + campaign_view.GetAbsoluteNodeIndex(model));
        if (spr != null)
        {
            number_img.sprite = spr;
            number_img.SetNativeSize();
        }

        GetComponent<Button>().onClick.AddListener(() => {
            var freezer = UnityUtil.GetGUICamera().GetComponent<Freezer>();  // NOTE: must check for freezer here by reference because this may be executed before freeze is changed in below

            // A click is ignored unless the node is startable, the map is not mid-transition and
            // the GUI is not already frozen.
            if (this.can_start && !campaign_view.is_transitioning && !freezer.IsFrozen())
            {
                freezer.Freeze(() => {
                    // The root is cached so Unfreeze can reactivate the same object it hid here.
                    cached_scene_root = UnityUtil.GetSceneRoot();
                    cached_scene_root.gameObject.SetActive(false);
                    battle_dialog_go = LeanPool.Spawn(battle_dialog_fab);
                    battle_dialog_go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
                    battle_dialog_go.GetComponent<BattleDialog>().Init(model, true);
                    battle_dialog_go.GetComponent<BattleDialog>().on_start_battle += OnStartBattleListener;
                    battle_dialog_go.GetComponent<BattleDialog>().on_start_exit   += OnStartExitBattleDialogListener;
                    battle_dialog_go.GetComponent<BattleDialog>().on_close        += OnCloseBattleDialogListener;
                });
            }
        });
    }

    /// <summary>
    /// Depends on cached_scene_root, which only the click path sets.
    /// </summary>
    void Unfreeze()
    {
        cached_scene_root.gameObject.SetActive(true);
        campaign_view.OpenInstantly();
        UnityUtil.GetGUICamera().GetComponent<Freezer>().Unfreeze(null);
    }

    void OnStartBattleListener()
    {
        // The end-of-battle handler is added only once a battle starts and is removed when it
        // fires, so reusing the dialog does not stack handlers.
        battle_dialog_go.GetComponent<BattleDialog>().on_end_battle += OnEndBattleListener;
    }

    void OnEndBattleListener()
    {
        battle_dialog_go.GetComponent<BattleDialog>().on_end_battle -= OnEndBattleListener;
        Unfreeze();
    }

    void OnStartExitBattleDialogListener()
    {
        Unfreeze();
    }

    void OnCloseBattleDialogListener()
    {
        // The dialog comes from LeanPool, so these handlers are removed to stop a reused dialog
        // from calling back into this node.
        battle_dialog_go.GetComponent<BattleDialog>().on_start_battle -= OnStartBattleListener;
        battle_dialog_go.GetComponent<BattleDialog>().on_start_exit   -= OnStartExitBattleDialogListener;
        battle_dialog_go.GetComponent<BattleDialog>().on_close        -= OnCloseBattleDialogListener;
    }

    void OnModelMasteryAchievedListener(int nv, int ov)
    {
        // Repeated values are ignored. Only a new value of 0 advances the campaign, and any other
        // value just animates its star.
        if (nv == ov)
        {
            return;
        }

        if (nv == 0)
        {
            SetIsLast(false);
            PrettySetMastery(nv, () => {
                var next_campaign_node = campaign_view.campaign_model.GetNextCampaignNode();
                // When there is no next node, the null-conditional makes this comparison false,
                // and the null check in the else branch then does nothing.
                if (next_campaign_node?.map_idx == model.map_idx)
                {
                    // activate next node in this map
                    var next_node_view = campaign_view.GetCampaignNodeView(next_campaign_node);
                    next_node_view.PrettyActivate(() => {
                        next_node_view.SetIsLast(true);
                    });
                }
                else
                {
                    // move to new map, which activates its' first node
                    if (next_campaign_node != null)
                    {
                        campaign_view.TransitionTo(next_campaign_node.map_idx);
                        // The tutorial lines play only on arriving at node 0 of map 1 or map 2.
                        if (next_campaign_node.map_idx == 1 && next_campaign_node.node_idx == 0)
                        {
                            UnityUtil.GetRoot().GetComponent<DialogueService>().Say(CardPersonality.NONE, ScriptLocalization.Get("COMPASS_AND_MASTERY_TUT"), -1, DialogueLocation.BOTTOM);
                        }

                        if (next_campaign_node.map_idx == 2 && next_campaign_node.node_idx == 0)
                        {
                            UnityUtil.GetRoot().GetComponent<DialogueService>().Say(CardPersonality.NONE, ScriptLocalization.Get("PVP_ENCOURAGEMENT_TUT"), -1, DialogueLocation.BOTTOM);
                        }
                    }
                }
            });
        }
        else
        {
            PrettySetMastery(nv);
        }
    }

    public void SetCanStart(bool can_start)
    {
        this.can_start        = can_start;
        // Alpha 0 only hides the node. Clicks can still reach the button, which is why the handler
        // also checks can_start.
        GetComponent<CanvasGroup>().alpha = this.can_start ? 1 : 0;
        if (path_go == null)
        {
            return;
        }

        path_go.SetActive(can_start);
    }

    /// <summary>
    /// Needs the path object from Init. The path fades in over 0.5s, and after a 0.35s delay the
    /// node scales up from 0 over 0.25s with an OutBack overshoot, so on_complete runs about 0.6s
    /// after the call.
    /// </summary>
    public void PrettyActivate(System.Action on_complete = null)
    {
        const float T = 0.5f;
        const float D = T / 2;
        SetCanStart(true);
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(activation_clip);
        path_go.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        path_go.GetComponent<Image>().DOFade(1, T);
        GetComponent<RectTransform>().DOScale(0, D).From().SetEase(Ease.OutBack).SetDelay(0.35f).OnComplete(delegate {
            on_complete?.Invoke();
        });
    }

    void OnDestroy()
    {
        model.on_mastery_achieved -= OnModelMasteryAchievedListener;
    }

    public void SetIsLast(bool is_last)
    {
        // The node bounces only while it is last and still at mastery -1, meaning no star yet.
        if (is_last && model.mastery_achieved == -1)
        {
            var seq = DOTween.Sequence();
            // Each cycle moves the node 5 units up from where it starts, over 0.75s, with its
            // shape set by curve. The whole sequence waits 0.5s and then loops forever.
            seq.Append(GetComponent<RectTransform>().DOAnchorPosY(5, .75f).SetRelative().SetEase(curve).SetTarget(this));
            // Tagging the sequence with this node lets the DOGoto(0) call in the else branch find
            // it.
            seq.SetDelay(.5f).SetLoops(-1).SetTarget(this);
            bounce_tween = seq;

            this.is_last = true;
        }
        else
        {
            // An endless loop can't be completed, so the bounce is sent back to its start, the
            // node's resting position, before it is killed rather than left mid-bounce.
            this.DOGoto(0);
            bounce_tween?.Kill();
        }
    }

    public void PrettySetMastery(int level, System.Action on_complete = null)
    {
        SetMastery(level);
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(socket_clip);
        // SetMastery names stars from 0, so level 0 animates star_0. The star shrinks from 5x to
        // its normal size over 0.75s.
        var star_t = star_container.Find("star_" + level);
        star_t.DOScale(5, 0.75f).From().SetEase(Ease.OutBack).OnComplete(() => {
            on_complete?.Invoke();
        });
    }

    public void SetMastery(int level)
    {
        // The stars are rebuilt from scratch so repeated calls never add duplicates.
        UnityUtil.DestroyAllChildren(star_container.gameObject);
        var offsets = new List<Vector2>() { new Vector2(-12.5f, -19), new Vector2(-0.5f, -25), new Vector2(11.5f, -19) };
        // Example values: level -1 gives 0 stars, 0 gives 1 star and 2 or more gives 3 stars. The
        // clamp keeps i within the three offsets.
        level = Mathf.Clamp(level + 1, 0, 3);
        for (int i = 0; i < level; i++)
        {
            var go = new GameObject();
            var img = go.AddComponent<Image>();
            go.name       = "star_" + i;
            img.sprite    = mastery_star_spr;
            img.SetNativeSize();
            go.transform.SetParent(star_container.transform, false);
            go.GetComponent<RectTransform>().anchoredPosition = offsets[i];
        }
    }

    CampaignNode     model;
    CampaignView             campaign_view;
    GameObject               path_go;
    /// <summary>
    /// The looping bounce from SetIsLast, which the else branch of SetIsLast kills.
    /// </summary>
    Tween                    bounce_tween;
    GameObject               cached_scene_root;
    /// <summary>
    /// The dialog spawned by the most recent click, which the dialog listeners use.
    /// </summary>
    GameObject               battle_dialog_go;
}
