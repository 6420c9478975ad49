/*
 * Runs a card-collection screen with a deck column and a paged inventory grid, both built from the
 * saved profile. Start measures the grid, places shelf images, creates a view for each deck and
 * inventory card, and wires the back, sort and paging buttons. deck_items and inventory_items hold
 * model order, while deck_item_views and inventory_item_views map card ids to views on screen;
 * inventory views exist only for the current page. Tapping an inventory card moves it into the
 * deck slot for its rank, swapping out any card there, and SwapCards writes both moves to the
 * profile. Holding a card opens a detail dialog whose equip, burn and upgrade callbacks edit the
 * same lists and views.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Lean;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class CardManagement : MonoBehaviour
{
    /// <summary>
    /// Encoded cards, as CardInstance.Encode returns them, that a new inventory view marks as new
    /// once the profile's tutorial flag is set; being static, it outlives one screen and is emptied
    /// in OnDestroy.
    /// </summary>
    public static List<long> unseen_cards = new List<long>();

    public GameObject proxy_list_item_fab;
    public GameObject card_list_item_fab;
    public GameObject empty_list_item_fab;
    public GameObject card_details_dialog_fab;
    public Sprite shelf_spr;
    public AudioClip card_place_clip;

    public RectTransform deck_container;
    public RectTransform inventory_container;
    public RectTransform card_travel_plane;
    public Button inventory_sort_button;
    public PPButton back_button;
    public PPButton next_page_button;
    public PPButton prev_page_button;
    /// <summary>
    /// Zero-based inventory page; SetPage clamps any request into 0..last_page_idx.
    /// </summary>
    public int current_page_idx = 0;

    /// <summary>
    /// Deck cards kept in rank order; AddDeckListItem replaces an existing entry of the same rank,
    /// so it adds at most one entry per rank.
    /// </summary>
    List<InventoryItem> deck_items = new List<InventoryItem>();
    /// <summary>
    /// The whole inventory in display order across all pages; each page is a slice of this list.
    /// </summary>
    List<InventoryItem> inventory_items = new List<InventoryItem>();

    /// <summary>
    /// Keyed by card id; the inventory map holds only views for the current page, not every
    /// inventory card.
    /// </summary>
    Dictionary<long, CardListItem> deck_item_views = new Dictionary<long, CardListItem>();
    Dictionary<long, CardListItem> inventory_item_views = new Dictionary<long, CardListItem>();

    int num_columns = 3;
    /// <summary>
    /// Stays -1 until SetupShelves measures the grid, so items_per_page and every paging
    /// calculation are only valid after that.
    /// </summary>
    int num_rows = -1;

    Blocker blocker;
    SortModes inventory_sort_mode;
    GameObject card_details_dialog_go;
    GameObject scene_root;

    int items_per_page { get { return num_columns * num_rows; } }
    /// <summary>
    /// With 12 per page and 25 cards this is (25-1)/12 = 2; with no cards, (0-1)/12 truncates to 0,
    /// so page 0 stays valid.
    /// </summary>
    int last_page_idx { get { return (inventory_items.Count - 1) / items_per_page; } }

    /// <summary>
    /// A coroutine so the layout can settle for a frame; the lists are filled after SetupShelves
    /// because inventory paging needs num_rows.
    /// </summary>
    IEnumerator Start()
    {
        // Cached for OnTapInventoryListItem, which blocks input for the length of its swap
        // animation.
        blocker = UnityUtil.GetRootCanvas().GetComponentInChildren<Blocker>();

        yield return 0; // wait until anchors are updated so we can measure cell size

        SetupShelves();

        WarProfileModel profile = WarUtil.GetProfile();

        // Each stored long decodes into a CardInstance; AddDeckListItem places it by rank.
        foreach (long encoded_card in profile.data.deck)
        {
            CardInstance card = new CardInstance(encoded_card);
            AddDeckListItem(card);
        }

        // Each card goes to its sorted position under the current inventory_sort_mode; an id
        // already in the inventory throws.
        foreach (long encoded_card in profile.data.card_inventory)
        {
            CardInstance card = new CardInstance(encoded_card);
            AddInventoryListItem(card);
        }

        // Input stays blocked while the scene changes and is released in the transition's
        // completion callback.
        back_button.onClick.AddListener(() =>
        {
            UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
            UnityUtil.GetRoot().GetComponent<FabSceneManager>().ChangeScene("main_menu", new FabSceneTransitions.CurtainsTransition(GameObject.Find("curtains").GetComponent<Curtains>(), Curtains.Openness.PARTIAL), delegate
            {
                UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
            });
        });

        // sort_idx and sort_modes are captured by the click handler and persist between presses;
        // the first press moves to index 1, and the index wraps to 0 after the last mode.
        SortModes[] sort_modes = Util.EnumToArray<SortModes>();
        int sort_idx = 0;
        inventory_sort_button.onClick.AddListener(() =>
        {
            sort_idx++;
            if (sort_idx > sort_modes.Length - 1) sort_idx = 0;
            inventory_sort_mode = sort_modes[sort_idx];
            SortInventory(inventory_sort_mode);
            inventory_sort_button.GetComponentInChildren<TextMeshProUGUI>().text = "SORT BY: " + sort_modes[sort_idx].ToString();
        });

        next_page_button.onClick.AddListener(() =>
        {
            // SetPage clamps, so pressing past either end stays on the end page.
            SetPage(current_page_idx + 1);
        });

        prev_page_button.onClick.AddListener(() =>
        {
            SetPage(current_page_idx - 1);
        });

        // With a single page both buttons start disabled.
        SyncPageButtons();
    }

    void OnDestroy()
    {
        // Emptied so cards marked new here are not marked again on the next visit to this screen.
        unseen_cards.Clear();
    }

    /// <summary>
    /// Fits as many whole rows as the parent's height allows and centres the grid by splitting the
    /// leftover height. For example, a 500-high parent with 110 cells and 10 spacing gives 120 per
    /// row, 4 rows and 20 left over, so the grid moves down 10.
    /// </summary>
    void SetupShelves()
    {
        float cell_height = inventory_container.GetComponent<GridLayoutGroup>().cellSize.y + inventory_container.GetComponent<GridLayoutGroup>().spacing.y;
        num_rows = (int)(inventory_container.parent.GetComponent<RectTransform>().rect.height / cell_height);

        float height_rest = inventory_container.parent.GetComponent<RectTransform>().rect.height - num_rows * cell_height;
        inventory_container.anchoredPosition = new Vector2(0f, -height_rest / 2f);

        // One shelf image per row, parented beside the grid rather than inside it; sibling index i
        // keeps the shelves ahead of the grid in the parent, so they draw behind it.
        for (var i = 0; i < num_rows; i++)
        {
            GameObject shelf = new GameObject();
            Image img = shelf.AddComponent<Image>();
            img.sprite = shelf_spr;
            shelf.GetComponent<RectTransform>().SetParent(inventory_container.parent, false);

            shelf.GetComponent<RectTransform>().anchorMax = new Vector2(0.5f, 1.0f);
            shelf.GetComponent<RectTransform>().anchorMin = new Vector2(0.5f, 1.0f);

            // Row i's lower edge sits at -(i+1) row heights, offset by the same half remainder
            // that shifts the grid.
            shelf.GetComponent<RectTransform>().anchoredPosition = new Vector2(0f, (-i - 1) * cell_height - height_rest / 2f + 14/*fudge to account for shelf-falling-through-compartment bug*/);

            img.SetNativeSize();
            shelf.GetComponent<RectTransform>().SetSiblingIndex(i);
            shelf.name = "shelf_" + i;
        }

    }

    /// <summary>
    /// Rebuilds the visible page. Old views move to card_travel_plane and shrink away, staggered by
    /// row, before being destroyed; new views are then created for the target page and grow in
    /// after the shrinking ends.
    /// </summary>
    public void SetPage(int page_idx)
    {
        current_page_idx = Mathf.Clamp(page_idx, 0, last_page_idx);

        List<CardListItem> views_to_destroy = new List<CardListItem>();
        List<int> indices = new List<int>();

        foreach (var kv in inventory_item_views)
        {
            CardListItem view = kv.Value;
            views_to_destroy.Add(view);
            // Recorded before reparenting, because SetParent changes the sibling index that the
            // row stagger is computed from.
            indices.Add(view.transform.GetSiblingIndex());
        }

        // Cleared up front so AddInventoryItemView can register the new page's ids without meeting
        // stale entries.
        inventory_item_views.Clear();

        for (var i = views_to_destroy.Count - 1; i >= 0; i--)
        {
            int i_cap = i;
            // The delay is (num_rows - row) * 0.05s, so lower rows shrink first: with 4 rows, row
            // 0 waits 0.2s and row 3 waits 0.05s. i_cap copies the loop index so each closure
            // destroys its own view.
            views_to_destroy[i].transform.DOScale(0f, 0.25f).SetDelay((num_rows - indices[i] / num_columns) * 0.05f).OnComplete(() => Destroy(views_to_destroy[i_cap].gameObject));
            // Leaving the grid frees its cells at once, so the new views take those compartments
            // while the old ones shrink on the travel plane.
            views_to_destroy[i].transform.SetParent(card_travel_plane);
        }

        List<InventoryItem> current_page_items = GetCurrentPageItems();

        for (int i = 0; i < current_page_items.Count; i++)
        {
            int iidx = GetCompartmentIndexOfCard(current_page_items[i]);
            AddInventoryItemView(current_page_items[i]);

            int delay_multiplier = iidx / num_columns;

            // From() grows each view from 0 to its normal scale. The base delay of 0.05*num_rows +
            // 0.25 outlasts the longest shrink, then each row adds 0.05s; with 4 rows, row 2
            // starts at 0.2 + 0.25 + 0.1 = 0.55s.
            inventory_item_views[current_page_items[i].card.id].transform.DOScale(0f, 0.25f).SetDelay(0.05f * num_rows + 0.25f + delay_multiplier * 0.05f).From();
        }

        SyncPageButtons();
    }

    void SyncPageButtons()
    {
        // A button is disabled on its end page; with one page both ends are page 0.
        next_page_button.interactable = current_page_idx == last_page_idx ? false : true;
        prev_page_button.interactable = current_page_idx == 0 ? false : true;
    }

    void SortInventory(SortModes sort_mode)
    {
        // Sorts the whole inventory. The comparer for the mode receives both defs and an id-based
        // tie value, -1 when a's id is lower and 1 otherwise; SetPage then rebuilds the views in
        // the new order.
        inventory_items.Sort((a, b) =>
        {
            return SortComparers.Get(sort_mode)(a.def, b.def, a.card.id < b.card.id ? -1 : 1);
        });
            SetPage(current_page_idx);
    }

    /// <summary>
    /// A card whose rank is already in the deck takes that entry's place; otherwise it goes after
    /// the last lower rank. For deck ranks [2,4,5], adding rank 3 finds index 0 and inserts at 1,
    /// giving [2,3,4,5]; a rank lower than all of them finds -1 and goes to index 0.
    /// </summary>
    CardListItem AddDeckListItem(CardInstance card_instance)
    {
        CardDef card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_instance.def_id);
        InventoryItem new_inventory_item = new InventoryItem(card_instance);

        int idx = deck_items.FindIndex((candidate) => candidate.def.rank == card_def.rank);
        int target_idx = -1;

        if (idx != -1)
        {
            // The deck already contains another card of the same rank
            deck_items.RemoveAt(idx);
            deck_items.Insert(idx, new_inventory_item);
            target_idx = idx;
        }
        else
        {
            target_idx = deck_items.FindLastIndex((candidate) => candidate.def.rank < card_def.rank);
            deck_items.Insert((target_idx != -1) ? target_idx + 1 : 0, new_inventory_item);
        }

        return AddDeckListItemView(new_inventory_item);
    }

    /// <summary>
    /// The deck container holds one child per rank at index rank - 2, so rank 2 is child 0. The
    /// child there, placeholder or card, is removed with DestroyImmediate so it leaves the
    /// hierarchy now and the new view can take the same index.
    /// </summary>
    CardListItem AddDeckListItemView(InventoryItem inventory_item)
    {
        Transform slot = deck_container.transform.GetChild((int)inventory_item.def.rank - 2);

        GameObject.DestroyImmediate(slot.gameObject);

        GameObject li_go = GameObject.Instantiate<GameObject>(card_list_item_fab, deck_container);
        CardListItem li = li_go.GetComponent<CardListItem>();
        li.Init(inventory_item, false);

        li_go.transform.SetParent(deck_container);
        li_go.transform.SetSiblingIndex((int)inventory_item.def.rank - 2);

        li.on_tap += OnTapDeckListItem;
        li.on_hold += OnHoldItem;

        // Overwrites any view already stored for this id.
        deck_item_views[inventory_item.card.id] = li;

        return li;
    }

    void OnTapDeckListItem(CardListItem li)
    {
    }

    /// <summary>
    /// The current page's slice, which is shorter on the last page: with 12 per page, 25 cards and
    /// page 2, from is 24 and the count is min(12, 1) = 1. A from_idx beyond Count makes the count
    /// negative and GetRange throws, so the page must stay in range.
    /// </summary>
    List<InventoryItem> GetCurrentPageItems()
    {
        int from_idx = current_page_idx * items_per_page;
        int to_idx = from_idx + items_per_page;

        return inventory_items.GetRange(from_idx, Mathf.Min(to_idx - from_idx, inventory_items.Count - from_idx));
    }

    int GetPageIndexOfCard(InventoryItem item)
    {
        int iidx = inventory_items.IndexOf(item);
        // IndexOf matches by reference, so only the instance stored in inventory_items is found.
        int page_idx = iidx / items_per_page;

        return page_idx;
    }

    int GetCompartmentIndexOfCard(InventoryItem item)
    {
        int iidx = inventory_items.IndexOf(item);
        // The place on its page: with 9 per page, iidx 11 sits in compartment 2 of page 1.
        int compartment_idx = iidx % items_per_page;

        return compartment_idx;
    }

    /// <summary>
    /// Inserts the card at its sorted position and creates a view only when that position is on the
    /// current page. It returns the view, or null, together with the new model item; an id already
    /// in the inventory throws.
    /// </summary>
    Tuple<CardListItem, InventoryItem> AddInventoryListItem(CardInstance card_instance)
    {
        CardDef card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_instance.def_id);

        InventoryItem item_with_same_id = inventory_items.Find((candidate) => candidate.card.id == card_instance.id);

        InventoryItem inserted_item = null;

        if (item_with_same_id == null)
        {
            inserted_item = new InventoryItem(card_instance);
            int insertion_idx = GetSortedInventoryInsertionIdx(inserted_item.card);
            inventory_items.Insert(insertion_idx, inserted_item);
        }
        else
        {
            throw new Exception("tryna add duplicate to inventory");
        }

        int page_idx = GetPageIndexOfCard(inserted_item);
        int iidx = GetCompartmentIndexOfCard(inserted_item);

        if (page_idx == current_page_idx)
        {
            if (inventory_item_views.ContainsKey(inserted_item.card.id))
            {
                return System.Tuple.Create(inventory_item_views[inserted_item.card.id], inserted_item);
            }
            else return System.Tuple.Create(AddInventoryItemView(inserted_item), inserted_item);
        }
        else if (page_idx < current_page_idx && current_page_idx <= last_page_idx)
        {
            List<InventoryItem> new_last_page_items = GetCurrentPageItems();
            AddInventoryItemView(new_last_page_items[0]);
        }

        return System.Tuple.Create<CardListItem, InventoryItem>(null, inserted_item);
    }

    /// <summary>
    /// A card counts as new when its encoded value is in unseen_cards and the profile has finished
    /// the tutorial.
    /// </summary>
    CardListItem AddInventoryItemView(InventoryItem inventory_item)
    {
        GameObject li_go = GameObject.Instantiate<GameObject>(card_list_item_fab, deck_container);
        CardListItem li = li_go.GetComponent<CardListItem>();

        long encoded = inventory_item.card.Encode();
        int seen_idx = unseen_cards.IndexOf(encoded);
        bool is_new = seen_idx >= 0 && WarUtil.GetProfile().data.has_completed_packs_and_powder_tut;
        li.Init(inventory_item, is_new);

        int page_idx = GetPageIndexOfCard(inventory_item);
        int iidx = GetCompartmentIndexOfCard(inventory_item);

        li_go.transform.SetParent(inventory_container);
        // The sibling index is the item's compartment; inserting there pushes later views one cell
        // along.
        li_go.transform.SetSiblingIndex(iidx);

        li.on_tap += OnTapInventoryListItem;
        li.on_hold += OnHoldItem;

        inventory_item_views[inventory_item.card.id] = li;

        // Superflous items that have higer sibling idx because we had to
        // instantiate them momentarily
        CardListItem superflous_card = inventory_container.GetChild(inventory_container.childCount - 1).GetComponent<CardListItem>();
        // When the grid's last child belongs to another page it is unregistered and destroyed
        // immediately, so childCount matches the page again. For example, inserting at compartment
        // 0 of a full 12-card page makes 13 children, and the 13th belongs to the next page.
        if (GetPageIndexOfCard(superflous_card.inventory_item) != current_page_idx && superflous_card.inventory_item != null)
        {
            inventory_item_views.Remove(superflous_card.inventory_item.card.id);
            GameObject.DestroyImmediate(superflous_card.gameObject);
        }

        return li;
    }

    /// <summary>
    /// Removes both the view and the model item. If the inventory still reaches past this page, a
    /// later card has slid into this page's last cell and gets a view: on page 0 with 12 per page,
    /// dropping 30 cards to 29 gives the 12th card a view.
    /// </summary>
    void RemoveInventoryListItem(CardListItem li)
    {
        inventory_item_views.Remove(li.inventory_item.card.id);
        GameObject.DestroyImmediate(li.gameObject);
        inventory_items.Remove(li.inventory_item);

        if (inventory_items.Count >= (current_page_idx + 1) * items_per_page)
        {
            List<InventoryItem> current_page_items = GetCurrentPageItems();
            AddInventoryItemView(current_page_items.GetLast());
        }
    }

    /// <summary>
    /// An empty placeholder takes the removed view's sibling index, so the rank - 2 child mapping
    /// stays intact.
    /// </summary>
    void RemoveDeckListItem(CardListItem li)
    {
        int sibling_idx = li.gameObject.transform.GetSiblingIndex();
        deck_item_views.Remove(li.inventory_item.card.id);
        GameObject.DestroyImmediate(li.gameObject);
        deck_items.Remove(li.inventory_item);
        GameObject empty_list_item = GameObject.Instantiate<GameObject>(empty_list_item_fab);
        empty_list_item.transform.SetParent(deck_container, false);
        empty_list_item.transform.SetSiblingIndex(sibling_idx);
    }

    /// <summary>
    /// Commits a move in both the views and the profile: inv_card goes into the deck, and the
    /// optional deck_card goes back to the inventory. Callers take inv_card out of inventory_items
    /// first; deck_card's deck entry is replaced because it shares inv_card's rank.
    /// </summary>
    void SwapCards(CardInstance inv_card, CardInstance deck_card = null)
    {
        AddDeckListItem(inv_card);
        if(deck_card != null){
            AddInventoryListItem(deck_card);
            WarUtil.GetProfile().RemoveCardFromDeck(deck_card.Encode(), false);
            WarUtil.GetProfile().AddCardToInventory(deck_card.Encode(), WarProfileModel.AddCardReason.UNEQUIP, false);
        }
        WarUtil.GetProfile().AddCardToDeck(inv_card.Encode(), false);
        WarUtil.GetProfile().RemoveCardFromInventory(inv_card.Encode(), true);
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(card_place_clip, 1f, "sfx", false, false);
        
        SyncPageButtons();
    }

    /// <summary>
    /// Moves the tapped card into its rank's deck slot. An empty slot is filled at once; an
    /// occupied one makes the deck scroll the slot into view, then proxy copies of both cards fly
    /// between their places before SwapCards commits.
    /// </summary>
    void OnTapInventoryListItem(CardListItem li)
    {
        // A tap on a card whose id is already in the deck does nothing.
        int deck_card_idx = deck_items.FindIndex((candidate) => candidate.card.id == li.inventory_item.card.id);

        if (deck_card_idx != -1) return; // early


        // The same rank - 2 mapping as AddDeckListItemView: a rank-5 card targets child 3.
        int deck_target_idx = (int)li.inventory_item.def.rank - 2;

        Transform deck_item_to_replace = deck_container.transform.GetChild(deck_target_idx);

        // A slot placeholder carries a CardListItem with no inventory_item.
        if (deck_item_to_replace.GetComponent<CardListItem>().inventory_item == null)
        {
            RemoveInventoryListItem(li);
            SwapCards(li.inventory_item.card);

            // The move can empty the last page, so the page is clamped back.
            if (current_page_idx > last_page_idx)
            {
                SetPage(last_page_idx);
            }
            return;
        }


        CardInstance deck_card_instance = deck_item_to_replace.GetComponent<CardListItem>().inventory_item.card;
        CardDef deck_card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(deck_card_instance.def_id);

        // Stays blocked until one of the completion callbacks below calls SwapCards.
        blocker.SetBlocking(true);

        float deck_item_height = 69;

        float deck_container_height = deck_container.rect.height;
        float deck_viewport_height = deck_container.transform.parent.GetComponent<RectTransform>().rect.height;
        float deck_container_y = deck_container.anchoredPosition.y;

        float fin_y = 0f;

        // The slot's offset from the viewport's middle. With a viewport 400 high, slot 6 at 69 per
        // slot and container y 0: 200 - 414 = -214, moved to -283 below; 283 exceeds 200, so fin_y
        // = -1 * (200 - 283) = 83, a relative move of 83.
        float placement_y = deck_viewport_height * 0.5f - deck_target_idx * deck_item_height + deck_container_y;

        if (placement_y < 0f)
        {
            // i.e. the card bumps above viewport if not further translated
            placement_y -= deck_item_height;
        }

        if (Mathf.Abs(placement_y) > deck_viewport_height * 0.5f)
        {
            // i.e. card will not fit into viewport even when translated fully to the corresponding visual limit
            fin_y = Mathf.Sign(placement_y) * (deck_viewport_height * 0.5f - Mathf.Abs(placement_y));
        }

        deck_container.transform.parent.GetComponent<ScrollRect>().velocity = Vector2.zero; // Needs to be called or there will be an ugly jump down because the OnApplicationHadFocus callback of ScrollRect will restore the stopped velocity

        // A speed-based, relative tween moves by fin_y at 600 units per second, so when fin_y is 0
        // it takes no time and the swap starts.
        deck_container.DOAnchorPosY(fin_y, 600, false).SetRelative(true).SetSpeedBased(true).OnComplete(delegate
        {
            // The proxy copies the tapped card's sprite, stars and position onto the travel plane,
            // so the real view can be removed while a copy flies.
            GameObject inven_card_proxy = GameObject.Instantiate<GameObject>(proxy_list_item_fab);
            inven_card_proxy.transform.SetParent(card_travel_plane, false);
            inven_card_proxy.transform.position = li.transform.position;
            inven_card_proxy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            inven_card_proxy.GetComponent<Image>().sprite = li.card_view.card_sprite.sprite;
            inven_card_proxy.GetComponentInChildren<UILevelStars>().Init(li.inventory_item.def);

            RemoveInventoryListItem(li);

            // Computed after the tapped card is removed, which is the state SwapCards will later
            // insert the deck card into.
            int insertion_idx = GetSortedInventoryInsertionIdx(deck_card_instance);
            int deck_card_page_idx = insertion_idx / items_per_page;

            GameObject empty_inven_item = null;
            CardListItem target_view = null;

            if (deck_card_page_idx == current_page_idx)
            {
                empty_inven_item = GameObject.Instantiate<GameObject>(empty_list_item_fab);
                empty_inven_item.transform.SetParent(inventory_container, false);
                // This equals insertion_idx % items_per_page: index 14 with 12 per page gives cell
                // 2.
                int empty_inven_item_sibling_idx = insertion_idx - (insertion_idx / items_per_page) * items_per_page;
                empty_inven_item.transform.SetSiblingIndex(empty_inven_item_sibling_idx);
                target_view = empty_inven_item.GetComponent<CardListItem>();

                // A page that is already full overflows when the placeholder goes in; the
                // pushed-out last view is unregistered and destroyed.
                if (inventory_container.childCount > items_per_page)
                {
                    CardListItem last_item = inventory_container.GetChild(inventory_container.childCount - 1).GetComponent<CardListItem>();
                    inventory_item_views.Remove(last_item.inventory_item.card.id);
                    GameObject.Destroy(last_item.gameObject);
                }
            }

            GameObject deck_card_proxy = GameObject.Instantiate<GameObject>(proxy_list_item_fab);
            deck_card_proxy.transform.SetParent(card_travel_plane, false);
            deck_card_proxy.transform.position = deck_item_to_replace.transform.position;
            deck_card_proxy.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
            deck_card_proxy.GetComponent<Image>().sprite = deck_item_to_replace.GetComponent<CardListItem>().card_view.card_sprite.sprite;
            deck_card_proxy.GetComponentInChildren<UILevelStars>().Init(deck_card_def);

            // Captured while the deck slot still exists, as the tapped card's landing point in
            // travel-plane coordinates.
            Vector3 deck_card_fin_screen_pos = UnityUtil.SwitchToRectTransform(deck_item_to_replace.GetComponent<RectTransform>(), card_travel_plane);

            deck_item_views.Remove(deck_card_instance.id);
            GameObject.DestroyImmediate(deck_item_to_replace.gameObject);

            // A placeholder keeps the slot at deck_target_idx until SwapCards adds the real view
            // there.
            GameObject empty_list_item = GameObject.Instantiate<GameObject>(empty_list_item_fab);
            empty_list_item.transform.SetParent(deck_container, false);
            empty_list_item.transform.SetSiblingIndex(deck_target_idx);



            inven_card_proxy.GetComponent<RectTransform>().DOAnchorPos(deck_card_fin_screen_pos, 0.5f, false);

            if (deck_card_page_idx == current_page_idx)
            {

                // The placeholder was just added to a layout group, which positions it later, so
                // its position is read only after this short delay.
                UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
                {
                    Vector3 inven_card_fin_screen_pos = UnityUtil.SwitchToRectTransform(target_view.GetComponent<RectTransform>(), card_travel_plane);
                    deck_card_proxy.GetComponent<RectTransform>().DOAnchorPos(inven_card_fin_screen_pos, 0.5f, false).OnComplete(() =>
                    {
                        Destroy(inven_card_proxy.gameObject);
                        Destroy(deck_card_proxy.gameObject);
                        Destroy(empty_list_item);
                        Destroy(empty_inven_item);

                        // Both proxies and both placeholders are destroyed before SwapCards builds
                        // the real views in their places.
                        SwapCards(li.inventory_item.card, deck_card_instance);
                        blocker.SetBlocking(false);
                    });
                }, 0.033f);

            }
            else
            {
                // When the deck card belongs on another page, its proxy flies toward the page
                // button for that direction and shrinks away.
                PPButton target_button = current_page_idx < deck_card_page_idx ? next_page_button : prev_page_button;
                Vector3 vanish_target_screen_pos = UnityUtil.SwitchToRectTransform(target_button.GetComponent<RectTransform>(), card_travel_plane);

                deck_card_proxy.GetComponent<RectTransform>().DOAnchorPos(vanish_target_screen_pos, 0.5f, false);

                deck_card_proxy.GetComponent<RectTransform>().DOScale(0f, 0.5f).OnComplete(() =>
                {
                    Destroy(inven_card_proxy.gameObject);
                    Destroy(deck_card_proxy.gameObject);
                    Destroy(empty_list_item);

                    SwapCards(li.inventory_item.card, deck_card_instance);

                    // Adding and removing cards can change the page count, so the current page is
                    // clamped back into range.
                    if (current_page_idx > last_page_idx)
                    {
                        SetPage(last_page_idx);
                    }

                    blocker.SetBlocking(false);
                });
            }
        });
    }

    /// <summary>
    /// A linear scan that returns the first index at which the comparer gives 0 or less, or Count
    /// to append. It passes the same id-based tie value as SortInventory.
    /// </summary>
    int GetSortedInventoryInsertionIdx(CardInstance card_instance)
    {
        CardDef card_def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(card_instance.def_id);

        for (var i = 0; i < inventory_items.Count; i++)
        {
            var other_item = inventory_items[i];
            CardDef other_card_def = other_item.def;
            CardInstance other_card_instance = other_item.card;
            int cmp_val = SortComparers.Get(inventory_sort_mode)(card_def, other_card_def, card_instance.id < other_card_instance.id ? -1 : 1);
            if (cmp_val <= 0)
            {
                return i;
            }
        }

        return inventory_items.Count;
    }

    /// <summary>
    /// Undoes OnHoldItem's setup. Unsubscribing matters because the dialog comes from a pool, and a
    /// reused instance would otherwise call this listener again.
    /// </summary>
    void OnCloseCardDetailDialogListener()
    {
        UnityUtil.GetGUICamera().GetComponent<Freezer>().Unfreeze(null);
        scene_root.gameObject.SetActive(true);
        card_details_dialog_go.GetComponent<Dialog>().OnClose -= OnCloseCardDetailDialogListener;
    }

    /// <summary>
    /// Freezes the GUI camera, then hides the scene and spawns the detail dialog. The three
    /// callbacks capture li, inventory_item and instance_id and reassign them, so a later action in
    /// the same dialog acts on the current card; when li is null they edit the lists without
    /// touching views.
    /// </summary>
    void OnHoldItem(CardListItem li)
    {
        UnityUtil.GetGUICamera().GetComponent<Freezer>().Freeze(() =>
        {
            scene_root = UnityUtil.GetSceneRoot();
            scene_root.gameObject.SetActive(false);
            card_details_dialog_go = LeanPool.Spawn(card_details_dialog_fab);
            card_details_dialog_go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);

            card_details_dialog_go.GetComponent<Dialog>().OnClose += OnCloseCardDetailDialogListener;

            InventoryItem inventory_item;
            long instance_id;

            inventory_item = li.inventory_item;
            instance_id = li.inventory_item.card.id;

            // Decides, with the level check, which flags are passed to the dialog.
            bool in_deck = deck_items.Contains(inventory_item);

            bool is_at_max_level = UnityUtil.GetRoot().GetComponent<CardDefProvider>().GetNextLevel(inventory_item.def) == null;

            Action OnEquipFun = null;
            Action<CardInstance, bool> OnUpgradeFun = null;
            Action OnBurnFun = null;

            OnEquipFun = delegate
            {
                if (deck_items.Find((InventoryItem ii) => { return ii.card.id == instance_id; }) != null)
                {
                    return; // no upgrading cards put in the deck
                }

                if(li != null){
                    OnTapInventoryListItem(li);
                }else{
                    // Without a view, the deck entry to swap out is the deck's card of the same
                    // rank; deck_items holds no entry for an empty slot.
                    InventoryItem deck_card_inv_item = deck_items.Find((InventoryItem ii) => ii.def.rank == inventory_item.def.rank);
                    // Both lists are edited directly because there is no view for
                    // RemoveInventoryListItem or the tap animation to work on.
                    inventory_items.Remove(inventory_item);
                    deck_items.Remove(deck_card_inv_item);
                    SwapCards(inventory_item.card, deck_card_inv_item != null ? deck_card_inv_item.card : null);
                }
            };

            OnBurnFun = delegate
            {
                if (deck_items.Find((InventoryItem ii) => { return ii.card.id == instance_id; }) != null)
                {
                    return; // no selling cards put in the deck
                }

                if(li != null){
                    RemoveInventoryListItem(li);
                }
                else
                {
                    inventory_items.Remove(inventory_item);
                }
            };

            // Puts new_card in place of the old card in the same list. In the deck it reuses the
            // rank slot; in the inventory it is re-sorted and may land off this page.
            OnUpgradeFun = delegate (CardInstance new_card, bool is_in_deck)
            {
                if(is_in_deck)
                {
                    if (li != null)
                    {
                        RemoveDeckListItem(li);
                    }
                    else
                    {
                        deck_items.Remove(inventory_item);
                    }
                    // Points the captured li at the new deck view so later callbacks act on it.
                    li = AddDeckListItem(new_card);
                }else
                {
                    if (li != null)
                    {
                        RemoveInventoryListItem(li);
                    }
                    else
                    {
                        inventory_items.Remove(inventory_item);
                    }
                    Tuple<CardListItem, InventoryItem> r = AddInventoryListItem(new_card);
                    
                    // Reassigned so equip and burn target the upgraded card; li is null when the
                    // card lands off this page, which sends them down their no-view branches.
                    li = r.Item1;
                    inventory_item = r.Item2;
                    instance_id = inventory_item.card.id;
                }
            };

            // The two flags are whether a next level exists and whether the card is outside the
            // deck.
            card_details_dialog_go.GetComponent<CardDetailDialog>().Init(
                li.inventory_item.card,
                li.inventory_item.def,
                !is_at_max_level,
                !in_deck,
                OnEquipFun,
                OnBurnFun,
                OnUpgradeFun
            );
            card_details_dialog_go.GetComponent<Dialog>().Open(new SlideInFlipAndUpScale(card_details_dialog_go.GetComponent<Dialog>()));
        });
    }
}
