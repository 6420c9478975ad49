/*
 * Keeps the discard pile's card views in step with its model through the add and remove events
 * hooked up in Init. An added card is moved under this stack, slid to its origin, then turned face
 * up and set Free. A removed card goes back under the game transform. Every card's target local
 * position is zero, so the pile stacks in one spot.
 */
using UnityEngine;
using DG.Tweening;

public class DiscardView : CardStack {
  private DiscardModel model;
  private GameView game;

  public void Init(
    DiscardModel model,
    GameView game
  ) {
    this.model = model;
    this.game = game;
    model.events.on_add_card += OnModelAddCard;
    model.events.on_remove_card += OnModelRemoveCard;

    GetComponent<eageramoeba.DetectResize.alignElement>().GUICamera = UnityUtil.GetGUICamera();
  }

  private void OnModelAddCard(
    CardModel card,
    System.Action on_complete
  ) {
    CardView card_view = this.game.GetCard(card);
    // A card with no view still calls on_complete, so whatever waits on the add is not left
    // hanging.
    if (card_view == null) {
      on_complete();
      return;
    };
    
    card_view.transform.SetParent(transform, true);
    // While sliding, the card draws at its child index + 28 so it stays above the others. For
    // example, the 4th card gets 31 in flight and 3 once it lands.
    card_view.SetSortOrder((transform.childCount - 1) + 28);

    float duration = 0.2f;

    card_view.transform.DOLocalMove(Vector3.zero, duration).OnComplete(delegate {
      card_view.SetSortOrder(transform.childCount - 1);
      card_view.SetFacing(Facing.UP);
      card_view.GetComponent<StateMachine>().SetState<CardStates.Free>();
      on_complete();
    });
  }

  private void OnModelRemoveCard(CardModel card) {
    CardView card_view = this.game.GetCard(card);
    if (card_view == null) {
      return;
    };

    card_view.transform.SetParent(game.transform, true);
    card_view.GetComponent<StateMachine>().SetState<CardStates.Free>();
  }

  public override Vector3 GetTargetLocalPosForCardIdx(int idx) {
    return new Vector3(0, 0, 0);
  }
}
