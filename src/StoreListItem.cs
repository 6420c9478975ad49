/*
 * Fills one row of a store list with a name, description, icon, purchase action, optional notes
 * and a price. The price is either a number with a gold or gems icon or a plain string with no
 * icon. Both Init overloads run CommonInit first and then set only the price parts. The other
 * public methods restyle a row after setup: they set the bonus note, a special purchase button
 * sprite and an icon offset.
 */
using System;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.UI;

public class StoreListItem : MonoBehaviour
{
    public Sprite gems_icon;
    public Sprite gold_icon;
    public Sprite special_button_spr;
    public Sprite special_button_down_spr;

    public UnityEngine.UI.Image icon_image;
    public TextMeshProUGUI name_text;
    public TextMeshProUGUI description_text;
    public TextMeshProUGUI price_text;
    public TextMeshProUGUI special_note_text;
    public TextMeshProUGUI bonus_note_text;
    public UnityEngine.UI.Image currency_icon_image;
    public PPButton purchase_button;

    private bool has_special_note;

    private float base_cycle_time = 2.0f;
    

    private void CommonInit(int idx, string name, string description, Sprite icon, string special_note, string bonus_note, Action on_click_purchase)
    {
        name_text.text = name;
        description_text.text = description;
        // With no description, the name label is made twice as tall, vertically centred and
        // repositioned, so it fills the row alone.
        if (string.IsNullOrEmpty(description))
        {
            name_text.GetComponent<RectTransform>().sizeDelta = new Vector2(name_text.GetComponent<RectTransform>().sizeDelta.x, name_text.GetComponent<RectTransform>().sizeDelta.y * 2);
            name_text.alignment = TextAlignmentOptions.MidlineLeft;
            name_text.GetComponent<RectTransform>().anchoredPosition = new Vector2(64.0f, -16.0f);
            name_text.fontSize = 15.0f;
        }

        // A null icon leaves the prefab's sprite in place.
        if (icon != null)
        {
            icon_image.sprite = icon;
            icon_image.SetNativeSize();
        }

        // Each call adds another listener, and earlier ones stay on the button.
        purchase_button.onClick.AddListener(() => on_click_purchase());

        SetBonusNote(bonus_note);

        // An empty special note leaves the text's active state as the prefab has it; nothing here
        // hides it.
        if (!string.IsNullOrEmpty(special_note))
        {
            special_note_text.text = special_note;
            special_note_text.gameObject.SetActive(true);
        }

        // Every second row (idx 1, 3, 5 ...) gets a clear background, which alternates the row
        // shading; for idx 1, (1 + 1) % 2 == 0.
        if ((idx + 1) % 2 == 0)
        {
            GetComponent<Image>().color = Color.clear;
        }
    }

    public void Init(int idx, string name, string description, Sprite icon, Price price, string special_note, string bonus_note, Action on_click_purchase)
    {
        CommonInit(idx, name, description, icon, special_note, bonus_note, on_click_purchase);

        price_text.text = price.value.ToString();
        currency_icon_image.sprite = price.currency == CurrencyID.GOLD ? gold_icon : gems_icon;
        currency_icon_image.SetNativeSize();
    }

    /// <summary>
    /// For prices that are not a currency amount; the currency icon's sprite is cleared.
    /// </summary>
    public void Init(int idx, string name, string description, Sprite icon, string price, string special_note, string bonus_note, Action on_click_purchase)
    {
        CommonInit(idx, name, description, icon, special_note, bonus_note, on_click_purchase);

        price_text.text = price;
        currency_icon_image.sprite = null;
    }

    /// <summary>
    /// Toggles the note's parent object, so everything under it shows or hides together; a null or
    /// empty note hides it.
    /// </summary>
    public void SetBonusNote(string bonus_note = "")
    {
        if (!string.IsNullOrEmpty(bonus_note))
        {
            bonus_note_text.text = bonus_note;
            bonus_note_text.transform.parent.gameObject.SetActive(true);
        }
        else
        {
            bonus_note_text.transform.parent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The new SpriteState sets only the pressed sprite, so any other state sprites set before are
    /// dropped.
    /// </summary>
    public void SetSpecialButton()
    {
        purchase_button.spriteState = new SpriteState()
        {
            pressedSprite = special_button_down_spr
        };
        purchase_button.GetComponent<Image>().sprite = special_button_spr;
    }

    /// <summary>
    /// Adds to the current position, so repeated calls accumulate.
    /// </summary>
    public void SetIconOffset(Vector2 offset)
    {
        icon_image.GetComponent<RectTransform>().anchoredPosition += offset;
    }
}
