/*
 * Places the played-card stack on the field and moves cards into and out of it as the model raises
 * events. Added cards become children of this transform, spaced 0.1 units apart in x, and the
 * model's completion callback runs after the move finishes.
 */
using UnityEngine;
using I2.Loc;
using DG.Tweening;
using System;

public class PlayedView : CardStack
{
  public AudioClip place_clip;

  private PlayedModel model;
  private GameView game;

  [SerializeField] private Vector3 stack_offset = new Vector3(0.1f, 0, 0);

  public void Init(PlayedModel model, GameView game)
  {
    this.model = model;
    this.game = game;

    model.events.on_add_card += OnModelAddCard;
    model.events.on_remove_card += OnModelRemoveCard;

    float card_width = 0.89f;

    // Screen pixels over 100, divided by the root scale, give the field width in world units.
    float field_width = Screen.width/100f / UnityUtil.GetRootScale();

    float spot_left = -field_width/2f;
    float spot_right = field_width/2f;

    float played_x = 1.25f + card_width/2f; // depot_width=1.125, desired_spacing=0.125
    float played_width = field_width - played_x - card_width;

    // With a field width of 10: spot_left is -5, played_x is 1.695 and played_width is 7.415, so x
    // = 0.4025, which snaps down to 0.4.
    float x = spot_left + played_x + played_width/2f;
    const float snap_to_tile = 0.005f;
    x = Mathf.FloorToInt(x/snap_to_tile)*snap_to_tile;
    transform.localPosition = new Vector3(x, transform.localPosition.y);
  }

  private void OnModelAddCard(CardModel card, Action on_complete)
  {
    CardView card_view = game.GetCard(card);
    if (card_view == null)
    {
      return;
    }

    // Keeping the world position lets the card fly from where it is now into its local slot.
    card_view.transform.SetParent(transform, worldPositionStays: true);
    card_view.SetFacing(Facing.UP);
    // Sort order 28 holds only during the move and is replaced when the move completes.
    card_view.SetSortOrder(28);

    float play_duration = 0.2f;
    // The target index is count-1, which treats the card as already counted by the model.
    card_view.transform.DOLocalMove(GetTargetLocalPosForCardIdx(model.GetNumCards() - 1), play_duration)
      .OnComplete(() =>
      {
        if (place_clip != null)
        {
          UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(place_clip);
        }

        // Final order is 13 plus the child index, plus 4 when the stack sits below y 0: the third
        // child at negative y gets 4+13+2 = 19.
        int order = transform.localPosition.y < 0f ? 4 : 0;
        card_view.SetSortOrder(order + 13 + transform.childCount - 1);
        card_view.GetComponent<StateMachine>().SetState<CardStates.InPlayed>();
        on_complete();
      });
  }

  private void OnModelRemoveCard(CardModel card)
  {
    CardView card_view = game.GetCard(card);
    if (card_view == null)
    {
      return;
    }

    // A removed card keeps its world position under the game root and returns to the Free state.
    card_view.transform.SetParent(game.transform, worldPositionStays: true);
    card_view.GetComponent<StateMachine>().SetState<CardStates.Free>();
  }

  public override Vector3 GetTargetLocalPosForCardIdx(int idx)
  {
    // Index 3 gives (0.3, 0, 0).
    return Vector3.zero + (stack_offset * idx);
  }

}
