using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// One card in the card management lists. A tap calls on_tap and a long press calls on_hold, each
/// with this item, while can_tap and can_hold allow it; a press that became a hold is no tap. The
/// empty placeholder of a deck slot is never given an item, so its inventory_item stays null.
/// </summary>
public class CardListItem : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerClickHandler
{
    public delegate void OnTapFun(CardListItem li);
    public OnTapFun on_tap = (CardListItem li) => { };
    public delegate void OnHoldFun(CardListItem li);
    public OnHoldFun on_hold = (CardListItem li) => { };

    public bool can_tap = true;
    public bool can_hold = true;

    public UICardView card_view;
    public GameObject new_badge;

    public InventoryItem inventory_item;

    /// <summary>
    /// The event system here gives no pointer ids, and the listener ignores the id on release.
    /// </summary>
    const int pointer_id = 0;

    LongTouchListener long_touch_listener = new LongTouchListener();

    void Awake()
    {
        long_touch_listener.on_hold += OnHold;
    }

    public void Init(InventoryItem inventory_item, bool is_new)
    {
        this.inventory_item = inventory_item;
        card_view.Init(inventory_item.def);
        new_badge.SetActive(is_new);
    }

    void Update()
    {
        long_touch_listener.Step(Time.deltaTime);
    }

    public void OnPointerDown(PointerEventData e)
    {
        long_touch_listener.OnPointerDown(pointer_id);
    }

    public void OnPointerUp(PointerEventData e)
    {
        long_touch_listener.OnPointerUp(pointer_id);
    }

    public void OnPointerClick(PointerEventData e)
    {
        if (long_touch_listener.has_triggered || !can_tap)
        {
            return;
        }
        on_tap(this);
    }

    void OnHold()
    {
        if (can_hold)
        {
            on_hold(this);
        }
    }
}
