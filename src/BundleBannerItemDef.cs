/*
 * Data holder for one bundle banner: product id, position and styling for the description, price
 * position, background sprite, and seconds remaining on the offer. BundleBanner builds these, and
 * each field is passed on to BundleBannerItem.Init.
 */
using UnityEngine;
using TMPro;

public class BundleBannerItemDef
{
    public string product_id;

    public Vector2 description_loc;
    public TextAlignmentOptions description_alignment;
    public float description_size;
    public float description_line_spacing;
    public Vector2 price_loc;

    public Sprite sprite;

    /// <summary>
    /// Seconds left on a limited offer. A value of 0 or less, and BundleBanner passes -1, produces
    /// no time label.
    /// </summary>
    public float time_remaining;

    public BundleBannerItemDef(
        string product_id,
        Vector2 description_loc,
        TextAlignmentOptions description_alignment,
        float description_size,
        float description_line_spacing,
        Vector2 price_loc,
        Sprite sprite,
        float time_remaining
        )
    {
        this.product_id = product_id;

        this.description_loc = description_loc;
        this.description_alignment = description_alignment;
        this.description_size = description_size;
        this.description_line_spacing = description_line_spacing;
        this.price_loc = price_loc;

        this.sprite = sprite;

        this.time_remaining = time_remaining;
    }
}
