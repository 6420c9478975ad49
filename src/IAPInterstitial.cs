/*
 * Shows a purchase dialog for one of three bundles. IAPInterstitialDef holds each bundle's layout
 * positions, sticker price text and included card IDs. Awake registers one def per bundle ID, and
 * Init must run after it: Init reads the def and the product registered in WarIAPHandler to fill
 * the dialog. Each included card becomes a list item under cards_container, and when there is more
 * than one card a coroutine cycles through them with fades.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;
using I2.Loc;
using System.Collections;
using DG.Tweening;

/// <summary>
/// Layout and content definition for a bundle interstitial.
/// </summary>
public class IAPInterstitialDef {
	public string bundle_id;
	/// <summary>
	/// Anchored positions are set directly on the cards container, description, buy button and
	/// sticker RectTransforms.
	/// </summary>
	public Vector2 card_pos;
	public Vector2 description_pos;
	public Vector2 button_pos;
	public Vector2 sticker_pos;
	/// <summary>
	/// Put as-is into the sticker's price label.
	/// </summary>
	public string original_price;
	public List<string> included_card_ids;

	public IAPInterstitialDef(
		string bundle_id,
		Vector2 card_pos,
		Vector2 description_pos,
		Vector2 button_pos,
		Vector2 sticker_pos,
		string original_price,
		List<string> included_card_ids)
	{
		this.bundle_id = bundle_id;
		this.card_pos = card_pos;
		this.description_pos = description_pos;
		this.button_pos = button_pos;
		this.sticker_pos = sticker_pos;
		this.original_price = original_price;
		this.included_card_ids = included_card_ids;
	}
}

public class IAPInterstitial : MonoBehaviour {
    public GameObject card_list_item_fab;
	public List<Sprite> ad_sprites;

    public Button overlay_button;

	public Button buy_button;
	public Image sticker;
	public RectTransform cards_container;
	public TextMeshProUGUI bundle_description;
	public TextMeshProUGUI time_remaining;

	Dictionary<string, IAPInterstitialDef> defs = new Dictionary<string, IAPInterstitialDef>();
	void Awake() {
		overlay_button.onClick.AddListener(
			() => GetComponent<Dialog>().Close());

		// Init looks bundles up by key, so an ID not registered here makes it throw
		// KeyNotFoundException.
		defs[WarIAPHandler.nbp_id] = new IAPInterstitialDef(
			WarIAPHandler.nbp_id,
			new Vector2(0, 36),
			new Vector2(-117, -151),

			new Vector2(38, 105),
			new Vector2(59, -131),
			"$25",
			new List<string> {
				"4B_SISTER_MERCY_4"
			});

		defs[WarIAPHandler.bundle_1_id] = new IAPInterstitialDef(
			WarIAPHandler.bundle_1_id,
			new Vector2(0, 36),
			new Vector2(-117, -151),

			new Vector2(43, 105),
			new Vector2(64, -121),
			"$20",
			new List<string> {
				"3B_SECRETARY_OAK_JOHNSON_4"
			});

		defs[WarIAPHandler.bundle_2_id] = new IAPInterstitialDef(
			WarIAPHandler.bundle_2_id,
			new Vector2(0, 28),
			new Vector2(12, -142),

			new Vector2(61, 95),
			new Vector2(91, -131),
			"$40",
			new List<string> {
				"14B_COMMODORE_HULL_4",
				"13B_ENSIGN_HULL_3"
			});
	}

	public void Init(string bundle_id) {
		// Get our config for the bundle.
		var def = defs[bundle_id];
		// The background sprite is picked by bundle: index 0 for nbp_id, 1 for bundle_1_id and 2
		// for any other ID, so ad_sprites needs three entries in that order.
		var iap_handler = UnityUtil.GetRoot().GetComponent<WarIAPHandler>();

		// Graphic elements
		GetComponent<Dialog>().content.GetComponent<Image>().sprite 
			= bundle_id == WarIAPHandler.nbp_id 
				? ad_sprites[0] 
				: bundle_id == WarIAPHandler.bundle_1_id 
					? ad_sprites[1] 
					: ad_sprites[2];

		var product_def = iap_handler.GetProduct(bundle_id);
		string buy_button_text = ScriptLocalization.Get("IAP_INTERSTITIAL_BUY_BUTTON");
		// Fills the PRICE parameter with the price string the product was registered with in
		// AddProduct, not the store's localized price.
		LocalizationManager.ApplyLocalizationParams(ref buy_button_text, new Dictionary<string, object>() { { "PRICE", product_def.local_price_str } });

        // The dialog is blocked while the purchase runs, and the callback closes it on both
        // success and failure.
        buy_button.onClick.AddListener(() => {
            GetComponent<Dialog>().SetBlocking(true);
            iap_handler.BuyProductID(product_def.product_id, (bool is_success) => {
                // Purchase processors handle a lot of the game state processing.
                GetComponent<Dialog>().Close();
            });
        });
		buy_button.GetComponentInChildren<TextMeshProUGUI>().text = buy_button_text;
		buy_button.GetComponent<RectTransform>().anchoredPosition = def.button_pos;
		// The sticker needs a child named price with a text component, or Find returns null here.
		sticker.transform.Find("price").GetComponent<TextMeshProUGUI>().text = def.original_price;
		sticker.GetComponent<RectTransform>().anchoredPosition = def.sticker_pos;
		cards_container.anchoredPosition = def.card_pos;
		
		foreach (var card_id in def.included_card_ids) {
			AddCardListItem(card_id);
		}

		// A bundle with a single card shows it without a slideshow.
		if(def.included_card_ids.Count > 1) {
			StartCoroutine(RunCardSlides());
		}

		// Only the nbp bundle shows a countdown. For the others the label is hidden.
		if(bundle_id == WarIAPHandler.nbp_id) {
			time_remaining.text = WarUtil.GetProfile().GetLocalizedNBPTimeRemaining();
		} else {
			time_remaining.gameObject.SetActive(false);
		}

		bundle_description.text = ScriptLocalization.Get(bundle_id.ToUpper() + "_CARDLESS_DESCRIPTION");
		bundle_description.GetComponent<RectTransform>().anchoredPosition = def.description_pos;
    }

    private void AddCardListItem(string card_id) {
        GameObject card_list_item_go = Instantiate(card_list_item_fab);

        CardDef card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_id);
        card_list_item_go.GetComponent<InterstitialCardListItem>().Init(card_def);
        card_list_item_go.transform.SetParent(cards_container, false);
    }

	/// <summary>
	/// Changes the card every 5 seconds, looping through cards with a .25s fade at each change
	/// </summary>
	IEnumerator RunCardSlides() {
		int cur_card_idx = 0;
		// Read after Init has added every item, because the coroutine starts only after that loop
		// finishes.
		int num_cards = cards_container.childCount;

		// Hide all the children besides the first.
		for(int i = 1; i < num_cards; i++) {
			cards_container.GetChild(i).GetComponent<CanvasGroup>().alpha = 0;
		}

		while(true) {
			// Wait 5s then fade out the current card.
			yield return new WaitForSeconds(5f);
			cards_container.GetChild(cur_card_idx).GetComponent<CanvasGroup>().DOFade(0, .25f);

			// Wrap the next card.
			cur_card_idx = Util.Wrap(cur_card_idx + 1, 0, cards_container.childCount - 1);
			// The fade-out and the fade-in start in the same frame, so the two cards cross-fade
			// over the same 0.25 s.
			cards_container.GetChild(cur_card_idx).GetComponent<CanvasGroup>().DOFade(1, .25f);
		}
	}

}
