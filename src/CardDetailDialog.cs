/*
 * Shows one card's details in a modal dialog and runs an in-place upgrade preview. Init fills the
 * card view, name, level and rarity, description and price labels, and wires the upgrade, burn and
 * equip buttons. It then waits two frames before building the skill list. Pressing upgrade
 * squeezes the dialog to zero width, shows the next level on a duplicate card view with confirm
 * and cancel buttons, and expands it again with a preview stamp. Confirm upgrades the card in the
 * profile and calls Init again with the new instance, while cancel or the overlay restores the
 * current definition.
 */
using System;
using System.Collections.Generic;
using I2.Loc;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class CardDetailDialog : MonoBehaviour
{
    public GameObject skill_detail_fab;
    public RectTransform skill_list_container;
    public GameObject stamp_fab;
    public Sprite preview_stamp_spr;
    public Sprite no_skills_stamp_spr;
    public Sprite active_gunpowder_spr;
    public Color active_text_color;
    public Sprite inactive_gunpowder_spr;
    public Color inactive_text_color;
    public Button overlay_button;
    public UICardView card_view;
    public AnimatedImage upgrade_fx;
    public TextMeshProUGUI card_name;
    public TextMeshProUGUI level_and_rarity;
    public TextMeshProUGUI description;
    public GameObject bottom_buttons_row;
    public PPButton upgrade_button;
    public ConfirmableButton burn_button;
    public PPButton equip_button;
    public PPButton confirm_button;
    public PPButton cancel_button;

    /// <summary>
    /// The definition the dialog is built from. During a preview it keeps the pre-upgrade level
    /// while the upgraded definition is on screen, and PostInit, the upgrade button and
    /// CancelUpgradePreview all read it at call time.
    /// </summary>
    [HideInInspector] public CardDef def;

#pragma warning disable 414
    private Action on_equip;
    private Action on_burn;
    private Action<CardInstance, bool> on_upgrade;
    private bool could_upgrade;
    /// <summary>
    /// This flag decides whether burn and equip come back after an upgrade is confirmed. It is also
    /// passed negated to UpgradeCard and on_upgrade. Pressing equip clears it.
    /// </summary>
    private bool could_burn_or_equip;

    private CoroutineHost coroutine_host;
    /// <summary>
    /// A copy of card_view that shows the upgraded definition while a preview is open. Cancel and
    /// do_upgrade destroy it.
    /// </summary>
    private GameObject dupe_card_view;
    private CardInstance card_instance;
    
#pragma warning restore 414

    private float og_skill_list_container_height;

    /// <summary>
    /// While a preview is open this is non-null, and the overlay uses that to tell whether to
    /// cancel first. After Destroy, Unity's overloaded equality makes it compare equal to null.
    /// </summary>
    private GameObject preview_stamp_go;
    private GameObject skills_stamp_go;


    private void Start()
    {
        // If the overlay is pressed while a preview is open, the preview is cancelled so the
        // dialog content reverts before it closes.
        overlay_button.onClick.AddListener(() =>
        {
            if (preview_stamp_go != null)
                CancelUpgradePreview();

            GetComponent<Dialog>().Close();
        });
    }

    public void Init(CardInstance card_instance, CardDef card_def, bool could_upgrade, bool could_burn_or_equip, Action on_equip = null, Action on_burn = null, Action<CardInstance, bool> on_upgrade = null)
    {
        // Init runs again on the same dialog after each confirmed upgrade, so earlier listeners
        // are removed first to stop them stacking.
        upgrade_button.onClick.RemoveAllListeners();
        equip_button.onClick.RemoveAllListeners();
        burn_button.Reset();

        var dialog = GetComponent<Dialog>();

        dialog.content.anchoredPosition = new Vector2(0f, 0f);
        transform.position = new Vector3(transform.position.x, transform.position.y, -2);

        this.on_equip = on_equip;
        this.on_burn = on_burn;
        this.on_upgrade = on_upgrade;
        this.card_instance = card_instance;
        def = card_def;
        this.could_upgrade = could_upgrade;
        this.could_burn_or_equip = could_burn_or_equip;
        
        coroutine_host = UnityUtil.GetRoot().GetComponent<CoroutineHost>();

        card_view.Init(def, true);
        // The name term is the personality followed by "_NAME".
        card_name.GetComponent<Localize>().SetTerm($"{def.personality}_NAME");
        SyncDescription(def);

        SyncLevelAndRarity(def);

        // Upgrade button
        upgrade_button.gameObject.SetActive(could_upgrade);
        // The label key carries the current level. For example, a level-2 card uses
        // "UPGRADE_BUTTON_LVL2".
        upgrade_button.transform.Find("text").GetComponent<TextMeshProUGUI>().text = ScriptLocalization.Get("UPGRADE_BUTTON_LVL" + def.level);
        upgrade_button.transform.Find("price").GetComponentInChildren<TextMeshProUGUI>().text = def.upgrade_cost.ToString();
        upgrade_button.onClick.AddListener(() =>
        {
            // The lambda reads the def field, not the card_def parameter. After a re-Init it
            // therefore resolves the level above the definition then shown.
            var card_def_provider = UnityUtil.GetRoot().GetComponent<CardDefProvider>();

            var upgraded_card_def = card_def_provider.GetNextLevel(def);
            TransitionToUpgradePreview(upgraded_card_def);
        });

        // Burn
        burn_button.content_container.Find("text").GetComponent<TextMeshProUGUI>().text =
            ScriptLocalization.Get("DECOMMISSION_BUTTON");
        burn_button.content_container.Find("price").GetComponentInChildren<TextMeshProUGUI>().text =
            card_instance.GetBurnValue(def).ToString();
        burn_button.on_confirm += () =>
        {
            // Burn
            var profile = WarUtil.GetProfile();
            // The profile receives the encoded instance captured by this Init call, then the
            // callback runs and the dialog closes.
            profile.BurnCard(card_instance.Encode());

            Util.CallIfNotNull(on_burn);
            GetComponent<Dialog>().Close();
        };

        // Equip
        bottom_buttons_row.SetActive(could_burn_or_equip);
        equip_button.gameObject.SetActive(could_burn_or_equip);
        // Scale is reset to one because the upgrade flow animates these buttons up from zero
        // scale.
        equip_button.transform.localScale = Vector3.one;
        burn_button.gameObject.SetActive(could_burn_or_equip);
        burn_button.transform.localScale = Vector3.one;
        // Without an equip callback the button can still be visible, but it is not interactable.
        if (on_equip != null)
        {
            equip_button.onClick.AddListener(() =>
            {
                // Equip
                on_equip();

                // Clearing the flag makes a later upgrade in this dialog hide the bottom row and
                // skip bringing burn and equip back.
                this.could_burn_or_equip = false;
                equip_button.gameObject.SetActive(false);
                burn_button.gameObject.SetActive(false);
                bottom_buttons_row.SetActive(false);
            });

            equip_button.interactable = true;
        }
        else
        {
            equip_button.interactable = false;
        }

        // Skills are built in a coroutine rather than here so the layout can settle first.
        StartCoroutine(PostInit());
    }

    private System.Collections.IEnumerator PostInit()
    {
        yield return 0; // wait for layout to update
        yield return 0; // wait for layout to updates

        SyncSkills(def);
    }

    /// <summary>Regenerates the list of skills for a given definition. Use a special container if container is not null.</summary>
    private void SyncSkills(CardDef def, RectTransform container = null)
    {
        // Only the default container is used by the calls in this class.
        var skill_list_container = container != null ? container : this.skill_list_container; // choose the custom or the default one

        // The "no skills" stamp is parented to the container's parent, so DestroyAllChildren would
        // not remove it. It is destroyed separately here.
        if (skills_stamp_go != null)
            Destroy(skills_stamp_go);
        UnityUtil.DestroyAllChildren(skill_list_container.gameObject);
        
        foreach (var skill_def in def.skills)
        {
            var skill_detail_go = Instantiate(skill_detail_fab);
            skill_detail_go.transform.SetParent(skill_list_container, false);
            skill_detail_go.transform.localPosition = Vector3.zero;
            skill_detail_go.GetComponent<SkillDetailListElement>().Init(skill_def, def);
        }
        
        // With no skills, one stamp goes on the container's parent. It is placed at the
        // container's position converted into the stamp's rect space, shifted by (60, -5).
        if (def.skills.Count == 0)
        {
            skills_stamp_go = Instantiate(stamp_fab);
            var image = skills_stamp_go.GetComponent<Image>();
            image.sprite = no_skills_stamp_spr;
            image.SetNativeSize();
            skills_stamp_go.transform.SetParent(skill_list_container.parent, false);
            
            var pos = UnityUtil.SwitchToRectTransform(skill_list_container, skills_stamp_go.GetComponent<RectTransform>());
            skills_stamp_go.GetComponent<RectTransform>().anchoredPosition = pos + new Vector3(60, -5);
        }
    }

    private void SyncLevelAndRarity(CardDef def)
    {
        // Builds the localized level label, the level number, a slash, and the rarity term looked
        // up as "CARD_DETAILS_" plus the rarity.
        level_and_rarity.text = $"{ScriptLocalization.Get("CARD_DETAILS_LEVEL")} {def.level} / {ScriptLocalization.Get("CARD_DETAILS_" + def.rarity)}";
    }

    private void SyncDescription(CardDef def)
    {
        description.text = CardDefI18NHelpers.GetDescription(def);
    }

    /// <summary>
    /// To animate a text change, an invisible clone of the description with the new text is
    /// measured, and its preferred height plus the parent's vertical padding becomes the target
    /// height. The text fades out while the parent's preferred height tweens to that target, then
    /// the new text is set and fades back in. With the default 0.25 s, each half takes 0.125 s.
    /// </summary>
    private void PrettySyncDescription(CardDef def, float duration = 0.25f)
    {
        var description_str = CardDefI18NHelpers.GetDescription(def);

        var hidden_description = Instantiate(description);
        {
            hidden_description.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
            hidden_description.color = Color.clear;
            hidden_description.GetComponent<RectTransform>().sizeDelta = description.GetComponent<RectTransform>().sizeDelta;
            hidden_description.text = description_str;
        }

        var padding_y = description.transform.parent.GetComponent<VerticalLayoutGroup>().padding;
        var target_height = hidden_description.preferredHeight + padding_y.top + padding_y.bottom;
        
        Destroy(hidden_description.gameObject);

        var current_size = new Vector2(description.transform.parent.GetComponent<LayoutElement>().preferredWidth, description.transform.parent.GetComponent<LayoutElement>().preferredHeight);

        // The preferred height is pinned to the rect's actual height so the tween starts from the
        // size on screen.
        description.transform.parent.GetComponent<LayoutElement>().preferredHeight = description.transform.parent.GetComponent<RectTransform>().rect.height;

        description.DOFade(0, duration / 2);
        description.transform.parent.GetComponent<LayoutElement>().DOPreferredSize(new Vector2(current_size.x, target_height), duration / 2)
            .OnComplete(() =>
            {
                description.text = description_str;
                description.DOFade(1, duration / 2);

                // A negative preferred height turns off the LayoutElement override, so the layout
                // group sizes the parent from its content again.
                description.transform.parent.GetComponent<LayoutElement>().preferredHeight = -1;
            });
    }

    private void TransitionToUpgradePreview(CardDef upgraded_card_def)
    {
        // The root canvas blocker stays on until the expand tween finishes. The content is swapped
        // while the dialog is at zero width, so the swap is never seen.
        UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
        GetComponent<Dialog>().content.DOScaleX(0, 0.25f).OnComplete(() =>
        {
            // Sync title & description
            upgrade_button.gameObject.SetActive(false);
            SyncLevelAndRarity(upgraded_card_def);

            // Create a card dupe and show through it
            dupe_card_view = Instantiate(card_view.gameObject);
            dupe_card_view.transform.SetParent(card_view.transform.parent, false);
            dupe_card_view.GetComponent<UICardView>().Init(upgraded_card_def, true);
            // The upgrade effect is moved to the last sibling so it draws above the newly added
            // duplicate card.
            upgrade_fx.transform.SetAsLastSibling();

            SyncDescription(upgraded_card_def);
            SyncSkills(upgraded_card_def);

            // Fade in upgrade instead of burn and equip
            if (!bottom_buttons_row.activeSelf)
                bottom_buttons_row.SetActive(true);
            burn_button.gameObject.SetActive(false);
            equip_button.gameObject.SetActive(false);
            confirm_button.gameObject.SetActive(true);
            confirm_button.GetComponent<RectTransform>().localScale = Vector3.one;
            cancel_button.gameObject.SetActive(true);
            cancel_button.GetComponent<RectTransform>().localScale = Vector3.one;
            // def is still the pre-upgrade definition here, so the price is the cost of going from
            // the current level to the next.
            confirm_button.transform.Find("price").GetComponentInChildren<TextMeshProUGUI>().text = def.upgrade_cost.ToString();

            // A new listener is added on every preview, so the old ones are removed first.
            confirm_button.onClick.RemoveAllListeners();
            confirm_button.onClick.AddListener(() =>
            {
                // The dialog blocks input until do_upgrade clears the blocking at the end of the
                // confirm sequence.
                GetComponent<Dialog>().SetBlocking(true);

                upgrade_fx.GetComponent<Image>().color = Color.white;
                upgrade_fx.Stop();
                upgrade_fx.Play(() =>
                {
                    upgrade_fx.GetComponent<Image>().DOFade(0, 0.25f);
                });
                preview_stamp_go.GetComponent<Image>().DOFade(0, 0.25f)
                    .OnComplete(() => Destroy(preview_stamp_go));
                
                cancel_button.transform.DOScale(0, 0.25f).SetEase(Ease.InBack)
                    .OnComplete(() => cancel_button.gameObject.SetActive(false));
                confirm_button.transform.DOScale(0, 0.25f).SetEase(Ease.InBack).OnComplete(() =>
                {
                    confirm_button.gameObject.SetActive(false);

                    var card_def_provider = UnityUtil.GetRoot().GetComponent<CardDefProvider>();
                    // Checks whether a level exists above the one being upgraded to. This decides
                    // whether the upgrade button reappears.
                    bool could_upgrade_again = card_def_provider.GetNextLevel(upgraded_card_def) != null;

                    // Destroys the duplicate card, upgrades in the profile, and re-initialises the
                    // dialog with the new instance and definition. It then notifies on_upgrade and
                    // unblocks the dialog. Each case below triggers it exactly once: after equip
                    // scales in, after upgrade scales in, or at once when neither button returns.
                    Action do_upgrade = delegate
                    {
                        Destroy(dupe_card_view);
                        var new_card_instance = WarUtil.GetProfile().UpgradeCard(card_instance.Encode(), !could_burn_or_equip);

                        Init(new_card_instance, upgraded_card_def, could_upgrade_again, could_burn_or_equip, on_equip, on_burn, on_upgrade);
                        Util.CallIfNotNull(on_upgrade, new_card_instance, !could_burn_or_equip);

                        GetComponent<Dialog>().SetBlocking(false);
                    };

                    if (could_burn_or_equip)
                    {
                        // Fade in burn/equip
                        burn_button.gameObject.SetActive(true);
                        // DOScale(0).From() grows the button from zero up to its current scale.
                        burn_button.transform.DOScale(0, 0.25f).From();
                        equip_button.gameObject.SetActive(true);
                        equip_button.transform.DOScale(0, 0.25f).From().OnComplete(() => do_upgrade());
                    }

                    if (could_upgrade_again)
                    {
                        upgrade_button.gameObject.SetActive(true);
                        var tween = upgrade_button.transform.DOScale(0, 0.25f).From();

                        if (!could_burn_or_equip)
                            tween.OnComplete(() => do_upgrade());
                    }

                    if (!could_burn_or_equip && !could_upgrade_again)
                    {
                        do_upgrade();
                    }
                });
            });

            // Confirm is disabled and styled inactive only when the cost exceeds the gunpowder
            // balance. For example, a cost of 100 with exactly 100 gunpowder stays active.
            if (def.upgrade_cost > WarUtil.GetProfile().data.gunpowder)
            {
                confirm_button.GetComponentInChildren<TextMeshProUGUI>().color = inactive_text_color;
                confirm_button.transform.Find("price").GetComponentInChildren<TextMeshProUGUI>().color = inactive_text_color;
                confirm_button.transform.Find("price").GetComponentInChildren<Image>().sprite = inactive_gunpowder_spr;
                confirm_button.interactable = false;
            }
            else
            {
                confirm_button.GetComponentInChildren<TextMeshProUGUI>().color = active_text_color;
                confirm_button.transform.Find("price").GetComponentInChildren<TextMeshProUGUI>().color = active_text_color;            
                confirm_button.transform.Find("price").GetComponentInChildren<Image>().sprite = active_gunpowder_spr;
                confirm_button.interactable = true;
            }
            
            cancel_button.onClick.RemoveAllListeners();
            cancel_button.onClick.AddListener(() =>
            {
                CancelUpgradePreview();
            });

            // Input is unblocked only once the dialog has expanded and the preview stamp exists,
            // since confirm, cancel and the overlay act on the stamp.
            GetComponent<Dialog>().content.DOScaleX(1, 0.25f).OnComplete(() =>
            {
                // Show stamp
                preview_stamp_go = Instantiate(stamp_fab);
                var image = preview_stamp_go.GetComponent<Image>();
                image.sprite = preview_stamp_spr;
                image.SetNativeSize();
                preview_stamp_go.transform.SetParent(GetComponent<Dialog>().content, false);
                
                // The stamp is placed at the upgrade button's position in stamp rect space, offset
                // by (-20, -10). The upgrade button itself is hidden during the preview.
                var pos = UnityUtil.SwitchToRectTransform(upgrade_button.GetComponent<RectTransform>(), preview_stamp_go.GetComponent<RectTransform>());
                preview_stamp_go.GetComponent<RectTransform>().anchoredPosition = pos  - new Vector3(20, 10);
                preview_stamp_go.GetComponent<Image>().DOFade(0, 0.25f).From();
                UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
            });
        });
    }

    /// <summary>
    /// Reverses the preview behind the same squeeze-and-expand animation. Unlike the preview
    /// transition, it lowers the root blocker before the expand starts.
    /// </summary>
    private void CancelUpgradePreview()
    {
        UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
        GetComponent<Dialog>().content.DOScaleX(0, 0.25f).OnComplete(() =>
        {
            cancel_button.gameObject.SetActive(false);
            confirm_button.gameObject.SetActive(false);
            
            // If burn and equip are not allowed, the row was only opened to hold confirm and
            // cancel, so it is hidden again.
            if (!could_burn_or_equip)
                bottom_buttons_row.SetActive(false);

            if (could_burn_or_equip)
            {
                burn_button.gameObject.SetActive(true);
                equip_button.gameObject.SetActive(true);
            }

            // Remove new skills
            SyncSkills(def);

            // With zero skills, the SyncSkills call above has just made a fresh stamp. It is kept
            // invisible during the expand, then rebuilt and faded in afterwards.
            int num_skills = def.skills.Count;

            if (num_skills == 0 && skills_stamp_go != null)
                skills_stamp_go.GetComponent<Image>().color = Color.clear;

            // Hide card dupe
            Destroy(dupe_card_view);
            card_view.GetComponent<UnityEngine.UI.Image>().color = Color.white;

            // Unsync title & description
            SyncLevelAndRarity(def);
            SyncDescription(def);
            Destroy(preview_stamp_go);
            upgrade_button.gameObject.SetActive(true);

            UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
            GetComponent<Dialog>().content.DOScaleX(1, 0.25f).OnComplete(() =>
            {
                if (num_skills == 0)
                {
                    // SyncSkills destroys the invisible stamp and makes a new one, which is then
                    // faded in from transparent.
                    SyncSkills(def);

                    if (skills_stamp_go != null)
                        skills_stamp_go.GetComponent<Image>().DOFade(0, 0.25f).From();
                }
            });
        });
    }

   
}
