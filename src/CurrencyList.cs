/*
 * Fills the store's gem tab with one StoreListItem per gem product, in fixed order, priced from
 * WarIAPHandler. Clicking an item turns the root canvas blocker on, starts the purchase, and turns
 * it off in the purchase callback. The gems_3 row gets the special button, and its bonus note is
 * hidden if the profile has a purchased crate or after a successful purchase here.
 */
using UnityEngine;
using System.Linq;
using System.Collections.Generic;

public class CurrencyList : MonoBehaviour
{
    public GameObject store_list_item_fab;
    public StoreScene store_scene;
    public RectTransform content_container;

    public List<Sprite> currency_sprites;

    /// <summary>
    /// Icon offsets indexed by row position; like currency_sprites, this needs at least as many
    /// entries as the five gem product ids.
    /// </summary>
    List<Vector2> currency_sprite_offsets = new List<Vector2>{
        UnityEngine.Vector2.zero,
        UnityEngine.Vector2.zero,
        UnityEngine.Vector2.zero,
        UnityEngine.Vector2.zero,
        new Vector2(0.5f, -4f)
    };

    void Start()
    {
        var iap_handler = UnityUtil.GetRoot().GetComponent<WarIAPHandler>();

        List<string> gem_product_ids = new List<string>(){WarIAPHandler.gems_0_id, WarIAPHandler.gems_1_id, WarIAPHandler.gems_2_id, WarIAPHandler.gems_3_id, WarIAPHandler.gems_4_id};
        var items = gem_product_ids.Select(id =>
        {
            // hide_bonus is true only for gems_3, and only when the profile already has
            // has_purchased_crate set.
            return new CurrencyListItem(id, id == WarIAPHandler.gems_3_id && WarUtil.GetProfile().data.has_purchased_crate);
        }).ToList();

        var idx = 0;
        foreach(var item in items)
        {
            var product_def = iap_handler.GetProduct(item.product_id);
            var list_item_go = GameObject.Instantiate(this.store_list_item_fab);
            list_item_go.GetComponent<StoreListItem>().Init(idx, item.name, item.description, this.currency_sprites[idx], product_def.local_price_str, item.special_note, item.bonus_note, () =>
            {
                var my_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;
                // The blocker stays on until the purchase callback runs, where it is released
                // whether the purchase succeeded or not.
                my_blocker.SetBlocking(true);

                iap_handler.BuyProductID(product_def.product_id,
                    (is_success) => {
                        if (is_success && product_def.product_id == WarIAPHandler.gems_3_id)
                        {
                            // A successful gems_3 purchase clears the bonus note on this row right
                            // away.
                            list_item_go.GetComponent<StoreListItem>().SetBonusNote(string.Empty);
                        };
                        my_blocker.SetBlocking(false);
                });
            });
            list_item_go.GetComponent<StoreListItem>().SetIconOffset(this.currency_sprite_offsets[idx]);
            if(item.product_id == WarIAPHandler.gems_3_id)
            {
                list_item_go.GetComponent<StoreListItem>().SetSpecialButton();
            }
            list_item_go.transform.SetParent(this.content_container, false);
            idx++;
        }
    }
}
