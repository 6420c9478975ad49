/*
 * Asks the player to confirm burning a card at a shown price. Init fills the heading, price and
 * button labels. It adds a confirm handler that burns the card in the profile, closes the dialog
 * and then calls on_complete, while cancel only closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using DG.Tweening;
using System;
using I2.Loc;

using Random = UnityEngine.Random;

public class ConversionConfirmationDialog : MonoBehaviour
{
    public Text heading;
    public Button confirm_button;
    public Button cancel_button;

    int unit_price = 1;

    void Start()
    {
        this.cancel_button.onClick.AddListener(() => GetComponent<Dialog>().Close());
    }

    public void Init(CardInstance card, int unit_price, Action on_complete)
    {
        var card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card.def_id);

        this.unit_price = unit_price;

        this.heading.text = ScriptLocalization.Get("BURN_CONFIRMATION_DIALOG_HEADING");
        this.confirm_button.transform.Find("price").GetComponent<Text>().text = unit_price.ToString();
        this.confirm_button.transform.Find("text").GetComponent<Text>().text = ScriptLocalization.Get("BURN_CONFIRMATION_DIALOG_BUTTON");

        // on_complete is called without a null check, so callers must pass one.
        this.confirm_button.onClick.AddListener(() => {

            WarUtil.GetProfile().BurnCard(card.Encode());
            GetComponent<Dialog>().Close();
            on_complete();
        });
    }
}
