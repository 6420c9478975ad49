/*
 * Builds a rotating carousel of bundle offers in the store. Start assembles a list of layout
 * definitions and instantiates one banner item per definition under content_container, then wires
 * up the arrow buttons. The RunFrames coroutine then moves to the next frame every frame_duration
 * seconds. GoToFrame shows one child at a time: it fades that child in and fades out the rest,
 * turning off their interaction and raycasts. Frame indices address both banner_defs and the
 * children of content_container, so the two must stay in the same order.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using TMPro;

using System;
using System.Collections;
using System.Collections.Generic;

using I2.Loc;
using DG.Tweening;

public class BundleBanner : MonoBehaviour
{
    public GameObject banner_item_fab;
    public GameObject bundle_dialog_fab;
    public StoreScene store_scene;
    public RectTransform content_container;
    public PPButton left_arrow;
    public PPButton right_arrow;

    /// <summary>
    /// Start reads indices 0, 1 and 2, so this list needs at least three sprites; index 0 is used
    /// only by the time-limited bundle.
    /// </summary>
    public List<Sprite> banner_sprites;

    /// <summary>
    /// Holds the definitions in display order; entry i becomes child i of content_container.
    /// </summary>
    List<BundleBannerItemDef> banner_defs = new List<BundleBannerItemDef>();

    /// <summary>
    /// -1 means no frame has been shown yet, and RunFrames always advances from that state.
    /// </summary>
    private int current_frame_idx = -1;
    private float frame_duration = 8f;
    /// <summary>
    /// Either arrow click sets this, and nothing here clears it, so automatic advancing stops after
    /// the first manual navigation.
    /// </summary>
    private bool has_been_controlled;
    void Start ()
    {
        var root_canvas = UnityUtil.GetRootCanvas();
        var blocker = root_canvas.GetComponent<RootCanvasController>().blocker;

        var iap_handler = UnityUtil.GetRoot().GetComponent<WarIAPHandler>();

        var profile = WarUtil.GetProfile();

        // Starter bundle
        this.banner_defs.Add(new BundleBannerItemDef(
            WarIAPHandler.bundle_1_id,
            new Vector2 (-36f, 6f),
            TextAlignmentOptions.TopLeft,
            9f,
            -20f,
            new Vector2 (54f, -33f),
            this.banner_sprites[1], -1f
        ));

        // Second bundle, always displayed
        this.banner_defs.Add(new BundleBannerItemDef(
            WarIAPHandler.bundle_2_id,
            new Vector2 (62f, 0f),
            TextAlignmentOptions.Center,
            9f,
            0f,
            new Vector2 (-40f, -33f),
            this.banner_sprites[2], -1f
        ));

        // New bundle
        // Only shows up for up to 4 days after starting the app for the first time.
        if(Util.ToUnixEpoch(DateTime.Now) - profile.data.join_date < 345600d)
        {
            // Seconds left in the four-day window, where 345600 = 4 × 86400. Example: a profile
            // that joined one day ago has 86400 s elapsed, leaving 259200.
            var time_remaining = 345600d - (Util.ToUnixEpoch(DateTime.Now) - profile.data.join_date);
            // The definition is inserted at index 0 so the limited offer is the first frame shown.
            this.banner_defs.Insert(0, new BundleBannerItemDef(
                WarIAPHandler.nbp_id,
                new Vector2 (58f, 20f),
                TextAlignmentOptions.Center,
                11f,
                0f,
                new Vector2 (-31f, -24f),
                this.banner_sprites[0], (float)time_remaining
            ));
        }

        var idx = 0;
        foreach(var banner_def in this.banner_defs)
        {
            var bundle_product_id = banner_def.product_id;
            var iap = iap_handler.GetProduct(bundle_product_id);
            var item_go = GameObject.Instantiate(this.banner_item_fab);

            // Stays empty for definitions with time_remaining -1, so BundleBannerItem keeps their
            // time label hidden.
            var time_limit_str = string.Empty;
            if(banner_def.time_remaining > 0)
            {
                var localization_params_manager = this.GetComponent<LocalizationParamsManager>();
                // Both counts are rounded up and stored on this object's
                // LocalizationParamsManager, and ApplyLocalizationParams later substitutes them
                // into the chosen text. Example: 259200 s gives NUM_DAYS 3, and 5400 s gives
                // NUM_HOURS 2.
                localization_params_manager.SetParameterValue("NUM_DAYS", Mathf.CeilToInt(banner_def.time_remaining / (24f * 60f * 60f)).ToString());
                localization_params_manager.SetParameterValue("NUM_HOURS", Mathf.CeilToInt(banner_def.time_remaining / (60f * 60f)).ToString());

                // One day or more uses the days text, and more than an hour uses the plural hours
                // text. Exactly 3600 s or less falls to the singular text, with NUM_HOURS 1.
                if(banner_def.time_remaining >= 86400)
                {
                    time_limit_str = ScriptLocalization.Get("IAP_DAYS_REMAINING_PLURAL");
                }
                else if(banner_def.time_remaining > 3600)
                {
                    time_limit_str = ScriptLocalization.Get("IAP_HOURS_REMAINING_PLURAL");
                }
                else
                {
                    time_limit_str = ScriptLocalization.Get("IAP_HOURS_REMAINING_SINGULAR");
                }

                I2.Loc.LocalizationManager.ApplyLocalizationParams(ref time_limit_str, this.gameObject);
            }
            // bundle_product_id is declared inside the loop, so each click closure opens the
            // dialog for its own product.
            item_go.GetComponent<BundleBannerItem>().Init(
                ScriptLocalization.Get(bundle_product_id.ToUpper() + "_DESCRIPTION"),
                banner_def.description_loc,
                banner_def.description_alignment,
                banner_def.description_size,
                banner_def.description_line_spacing,
                banner_def.sprite,
                iap.local_price_str,
                banner_def.price_loc,
                time_limit_str,
                () => {
                    // Open dialog
                    var interstitial_go = GameObject.Instantiate(this.bundle_dialog_fab);
                    // Passing false keeps the prefab's local layout values when the dialog is
                    // parented to the root canvas.
                    interstitial_go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
                    interstitial_go.GetComponent<IAPInterstitial>().Init(bundle_product_id);
                    interstitial_go.GetComponent<Dialog>().Open();
                }
            );
            // Passing false keeps the item prefab's local layout instead of preserving its world
            // position.
            item_go.transform.SetParent(this.content_container, false);
            idx++;
        }

        this.right_arrow.onClick.AddListener(() =>
        {
            this.GoToNextFrame();
            this.has_been_controlled = true;
        });

        this.left_arrow.onClick.AddListener(() =>
        {
            // Steps back one frame, with 0 and Count-1 given to Util.Wrap as bounds. GoToFrame
            // ignores any index outside the child range.
            this.GoToFrame(Util.Wrap((this.current_frame_idx - 1), 0, this.banner_defs.Count - 1));
            this.has_been_controlled = true;
        });

        this.StartCoroutine(this.RunFrames());
    }

    IEnumerator RunFrames()
    {
        while(true)
        {
            // The first pass always shows a frame. After that, the carousel advances only if the
            // current child's PPButton is not pressed and no arrow has been used.
            if (this.current_frame_idx == -1 || (!this.content_container.GetChild(this.current_frame_idx).GetComponent<PPButton>().IsPressed() && !this.has_been_controlled))
            {
                this.GoToNextFrame();
            }

            // The wait comes after the first GoToNextFrame, so the first frame appears as soon as
            // the coroutine starts.
            yield return new WaitForSeconds(this.frame_duration);
        }
    }

    void GoToNextFrame()
    {
        this.GoToFrame(Util.Wrap((this.current_frame_idx + 1), 0, this.banner_defs.Count - 1));
    }

    void GoToFrame(int frame_idx)
    {
        // The bound is the actual child count, not banner_defs.Count, so an index with no matching
        // child is ignored.
        var count = this.content_container.childCount;
        if (frame_idx < 0 || frame_idx >= count)
        {
            return;
        }

        for (int i = 0; i < count; i++)
        {
            if (i == frame_idx)
            {
                continue;
            }

            // The fade tweens over 0.25 s, but interactable and blocksRaycasts change at once, so
            // a frame that is still fading out can no longer be clicked.
            this.content_container.GetChild(i).GetComponent<CanvasGroup>().DOFade(0f, 0.25f);
            this.content_container.GetChild(i).GetComponent<CanvasGroup>().interactable = false;
            this.content_container.GetChild(i).GetComponent<CanvasGroup>().blocksRaycasts = false;
        }

        this.content_container.GetChild(frame_idx).GetComponent<CanvasGroup>().DOFade(1f, 0.25f);
        this.content_container.GetChild(frame_idx).GetComponent<CanvasGroup>().interactable = true;
        this.content_container.GetChild(frame_idx).GetComponent<CanvasGroup>().blocksRaycasts = true;

        this.current_frame_idx = frame_idx;
    }

    void Update ()
    {

    }
}
