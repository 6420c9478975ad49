/*
 * Fills one banner prefab: description text and layout, price, optional time-limit label and
 * background sprite. It then hooks the item's button to the given click callback. The price
 * position is applied to the price text's parent RectTransform, so the price text must sit inside
 * a container.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using TMPro;


public class BundleBannerItem : MonoBehaviour
{
    public TextMeshProUGUI description_text;
    public TextMeshProUGUI price_text;
    public TextMeshProUGUI time_limit_text;
    public PPButton button;

    public void Init(string description, Vector2 description_loc, TextAlignmentOptions description_alignment, float description_size, float description_line_spacing, Sprite sprite, string price, Vector2 price_loc, string time_limit, Action on_click_purchase)
    {
        this.description_text.text = description;
        this.description_text.GetComponent<RectTransform>().anchoredPosition = description_loc;
        this.description_text.alignment = description_alignment;
        this.description_text.fontSize = description_size;
        this.description_text.lineSpacing = description_line_spacing;

        this.price_text.text = price;
        this.price_text.transform.parent.GetComponent<RectTransform>().anchoredPosition = price_loc;

        // The label is only switched on when the text is non-empty; it is never switched off here,
        // so its hidden state comes from the prefab.
        if(!string.IsNullOrEmpty(time_limit))
        {
            this.time_limit_text.text = time_limit;
            this.time_limit_text.gameObject.SetActive(true);
        }

        this.GetComponent<Image>().sprite = sprite;

        // Each call to Init adds another listener, and none are removed here.
        this.button.onClick.AddListener(() =>
        {
            on_click_purchase();
        });
    }
}
