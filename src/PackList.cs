/*
 * Lists the card packs from CardPackDefProvider as StoreListItems under this transform and handles
 * buying them. A purchase checks the balance in the pack's currency and sends the player to the
 * currency tab if it is too low. Otherwise it builds a CardPack, deducts the price, counts the
 * purchase, opens the pack and reports it to analytics. A tutorial pointer marks the second row's
 * buy button for players who finished the packs tutorial, have over 100 gold and have bought fewer
 * than four packs. After a purchase the pointer is removed when gold falls below 100 or the count
 * reaches four.
 */
using UnityEngine;
using System;
using System.Linq;
using System.Collections.Generic;

public class PackList : MonoBehaviour
{
    public GameObject store_list_item_fab;
    public StoreScene store_scene;

    public List<Sprite> pack_sprites;

    /// <summary>
    /// Offsets indexed by row; with three entries here, the provider must return at most three
    /// definitions, and pack_sprites needs as many entries.
    /// </summary>
    List<Vector2> pack_sprite_offsets = new List<Vector2>{
        new Vector2(-0.5f, 0f),
        new Vector2(-0.5f, 0f),
        new Vector2(-2.5f, 0f)
    };

    /// <summary>
    /// Stays null unless Start created the pointer, which is why the purchase handler checks it
    /// before destroying it.
    /// </summary>
    private TutorialPointer pointer;
    void Start()
    {
        var pack_def_provider = UnityUtil.GetRoot().GetComponent<CardPackDefProvider>();
        var items = pack_def_provider.GetDefs();
        var idx = 0;
        foreach(var pack_def in items)
        {
            var item_go = GameObject.Instantiate(this.store_list_item_fab);
            item_go.GetComponent<StoreListItem>().Init(idx, I2.Loc.ScriptLocalization.Get(pack_def.id.ToUpper() + "_PACK_NAME"), I2.Loc.ScriptLocalization.Get(pack_def.id.ToUpper() + "_PACK_DESCRIPTION"), this.pack_sprites[idx], pack_def.price, I2.Loc.ScriptLocalization.Get(pack_def.id.ToUpper() + "_PACK_SPECIAL_NOTE"), string.Empty, () =>
            {
                OnClickPackButtonListener(pack_def);
            });
            item_go.GetComponent<StoreListItem>().SetIconOffset(this.pack_sprite_offsets[idx]);
            item_go.transform.SetParent(this.transform, false);
            idx++;
        }

        var tut_profile = WarUtil.GetProfile();

        if(tut_profile.data.has_completed_packs_and_powder_tut && tut_profile.data.gold > 100 && tut_profile.data.num_packs_purchased < 4)
        {
            var ptr_prefab = Resources.Load("prefabs/tutorial_pointer") as GameObject;
            pointer = GameObject.Instantiate(ptr_prefab).GetComponent<TutorialPointer>();
            // GetChild(1) is the second pack row, so this needs at least two packs and a
            // descendant named buy_button in that row.
            var buy_btn_go = transform.GetChild(1).Find("buy_button").gameObject;
            pointer.transform.SetParent(buy_btn_go.transform, false);
            pointer.PointAt(buy_btn_go.GetComponent<RectTransform>(), Direction.UP, new Vector2(25f, -54f));
        }
    }

    void OnClickPackButtonListener(CardPackDef pack_def)
    {
        var profile = WarUtil.GetProfile();

        bool has_enough = false;
        // A currency other than gold or gems leaves has_enough false, which always leads to the
        // currency tab.
        if(pack_def.price.currency == CurrencyID.GOLD)
        {
            has_enough = profile.data.gold >= pack_def.price.value;
        }
        else if(pack_def.price.currency == CurrencyID.GEMS)
        {
            has_enough = profile.data.gems >= pack_def.price.value;
        }

        if(!has_enough)
        {
            this.store_scene.GoToCurrencyTab();
            return;
        }

        // These ranks go to the CardPack constructor and are only filled while the packs tutorial
        // is unfinished.
        List<CardRank> conditional_ranks = new List<CardRank>();

        if(!profile.data.has_completed_packs_and_powder_tut)
        {
            conditional_ranks.Add(CardRank.THREE);

            // Except yields distinct def ids outside the starting deck, so each owned definition
            // adds one rank, and the same rank can appear more than once.
            var obtained_non_starting_deck_ids = profile.data.deck.Select(encoded => new CardInstance(encoded).def_id).Except(WarProfileModel.starting_deck_card_ids);
            conditional_ranks.AddRange(obtained_non_starting_deck_ids.Select(def_id => UnityUtil.GetRoot().GetComponent<CardDefProvider>().store.Get(def_id).rank));
        }

        // The test counts list entries, duplicates included, not distinct ranks. Example: THREE
        // plus 12 qualifying definitions makes 13 entries, so an empty list is passed.
        if(conditional_ranks.Count == 13)
        {
            conditional_ranks.Clear();
        }

        var pack = new CardPack(pack_def, conditional_ranks);
        if(pack.price.currency == CurrencyID.GOLD)
        {
            // The price is cast to int and added as a negative amount, tagged with the PACK sink.
            profile.AddGold(-(int)pack.price.value, SourcesAndSinks.PACK);
        }
        else if(pack.price.currency == CurrencyID.GEMS)
        {
            profile.AddGems(-(int)pack.price.value, SourcesAndSinks.PACK);
        }
        // The count goes up before Open, so it already includes this pack when the pointer check
        // below runs.
        profile.data.num_packs_purchased++;

        pack.Open(UnityUtil.GetRoot().GetComponent<CardDefProvider>().store, WarUtil.GetProfile());

        WarAnalytics.OpenPack(pack_def);

        if(pointer != null)
        {
            // At exactly 100 gold the pointer stays, even though Start only creates it above 100.
            if(profile.data.gold < 100 || profile.data.num_packs_purchased >= 4)
            {
                GameObject.Destroy(pointer.gameObject);
            }
        }
    }

}
