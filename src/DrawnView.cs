/*
 * Shows up to three drawn cards in fixed slots and lets player 0 discard one by swiping down on
 * its slot. Init hooks the model's add and remove events, spreads the outer slots on wider screens
 * and starts PostInit. PostInit waits a frame, then registers one swipe recognizer per slot, each
 * bounded around its slot's screen position. Update moves those bounds when a slot's transform
 * changes, and OnDestroy removes the recognizers. An added card fills the first empty slot,
 * flipping over if it was face down, and is set to the InDrawn state.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class DrawnView : CardStack {
  public AudioClip flip_clip;
  public Transform slot_0;
  public Transform slot_1;
  public Transform slot_2;
  /// <summary>
  /// The recognizers stay null until PostInit runs, which is why Update checks them first.
  /// </summary>
  private TKSwipeRecognizer slot_0_swipe_recog;
  private TKSwipeRecognizer slot_1_swipe_recog;
  private TKSwipeRecognizer slot_2_swipe_recog;
  
  private DrawnModel model;
  private GameView game;

  public void Init(
    DrawnModel model,
    GameView game
  ) {
    this.model = model;
    this.game = game;
    model.events.on_add_card += OnModelAddCard;
    model.events.on_remove_card += OnModelRemoveCard;
    
    this.GetComponent<eageramoeba.DetectResize.alignElement>().GUICamera = UnityUtil.GetGUICamera();

    // Screen width is measured in root-scale units; above 320 the outer slots move 0.07 units
    // outward. For example, 750px at scale 2 gives 375, so they spread.
    float screen_width = Screen.width / UnityUtil.GetRootScale();
    float dist_between = 0.07f;
    int small_screen_width = 320;
    if (screen_width > small_screen_width) {
      slot_0.localPosition -= new Vector3(dist_between, 0, 0);
      slot_2.localPosition += new Vector3(dist_between, 0, 0);
    };
    
    StartCoroutine("PostInit");
  }

  private System.Collections.IEnumerator PostInit() {
    // Waiting one frame makes the slot positions projected below those after the first frame.
    yield return 0;

    this.slot_0_swipe_recog = new TKSwipeRecognizer(TKSwipeDirection.Down, 0.8f, 1);
    // The touch area is 90 by 125, scaled by the root scale and placed at the slot's screen
    // position through the main camera.
    this.slot_0_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_0.position).x, Camera.main.WorldToScreenPoint(this.slot_0.position).y));
    this.slot_0_swipe_recog.gestureRecognizedEvent += this.Slot_0_swipe_recog_gestureRecognizedEvent;

    TouchKit.addGestureRecognizer(this.slot_0_swipe_recog);


    this.slot_1_swipe_recog = new TKSwipeRecognizer(TKSwipeDirection.Down, 0.8f, 1);
    this.slot_1_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_1.position).x, Camera.main.WorldToScreenPoint(this.slot_1.position).y));
    this.slot_1_swipe_recog.gestureRecognizedEvent += this.Slot_1_swipe_recog_gestureRecognizedEvent;
    
    TouchKit.addGestureRecognizer(this.slot_1_swipe_recog);


    this.slot_2_swipe_recog = new TKSwipeRecognizer(TKSwipeDirection.Down, 0.8f, 1);
    this.slot_2_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_2.position).x, Camera.main.WorldToScreenPoint(this.slot_2.position).y));
    this.slot_2_swipe_recog.gestureRecognizedEvent += this.Slot_2_swipe_recog_gestureRecognizedEvent;
    
    TouchKit.addGestureRecognizer(this.slot_2_swipe_recog);
  }

  private void Slot_0_swipe_recog_gestureRecognizedEvent(TKSwipeRecognizer obj) {
    // Only player 0 can discard by swipe, and only when eligible and the slot holds a card. The
    // slot's first child is the card, and the completion result is ignored.
    if (!game.model.IsPlayerEligibleForDiscard(0) || slot_0.childCount == 0) { return; };

    CardModel card_model = this.slot_0.GetChild(0).GetComponent<CardView>().model;
    game.model.DiscardFromPlayer(
      card_model,
      0,
      delegate (bool are_all_players_done) {}
    );
  }

  private void Slot_1_swipe_recog_gestureRecognizedEvent(TKSwipeRecognizer obj) {
    // Same rule as slot 0, for the middle slot.
    if (!game.model.IsPlayerEligibleForDiscard(0) || slot_1.childCount == 0) { return; };

    CardModel card_model = this.slot_1.GetChild(0).GetComponent<CardView>().model;
    game.model.DiscardFromPlayer(
      card_model,
      0,
      delegate (bool are_all_players_done) {}
    );
  }

  private void Slot_2_swipe_recog_gestureRecognizedEvent(TKSwipeRecognizer obj) {
    // Same rule as slot 0, for the last slot.
    if (!game.model.IsPlayerEligibleForDiscard(0) || slot_2.childCount == 0) { return; };

    CardModel card_model = this.slot_2.GetChild(0).GetComponent<CardView>().model;
    game.model.DiscardFromPlayer(
      card_model,
      0,
      delegate (bool are_all_players_done) {}
    );
  }

  void Update() {
    // Transform.hasChanged is not cleared here, so after a slot first moves its bounds are rebuilt
    // every frame.
    if (this.slot_0.hasChanged && this.slot_0_swipe_recog != null) {
      this.slot_0_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_0.position).x, Camera.main.WorldToScreenPoint(this.slot_0.position).y));
    }
    
    if (this.slot_1.hasChanged && this.slot_1_swipe_recog != null) {
      this.slot_1_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_1.position).x, Camera.main.WorldToScreenPoint(this.slot_1.position).y));
    }
    
    if (this.slot_2.hasChanged && this.slot_2_swipe_recog != null) {
      this.slot_2_swipe_recog.boundaryFrame = new TKRect(90*UnityUtil.GetRootScale(), 125*UnityUtil.GetRootScale(), new Vector2(Camera.main.WorldToScreenPoint(this.slot_2.position).x, Camera.main.WorldToScreenPoint(this.slot_2.position).y));
    }
  }

  void OnDestroy() {
    TouchKit.removeGestureRecognizer(this.slot_0_swipe_recog);
    TouchKit.removeGestureRecognizer(this.slot_1_swipe_recog);
    TouchKit.removeGestureRecognizer(this.slot_2_swipe_recog);
  }

  private void OnModelAddCard(
    CardModel card_model,
    Action on_complete
  ) {
    CardView card_view = this.game.GetCard(card_model);
    if (card_view == null) {
      on_complete();
      return;
    };

    Transform target_slot;
    // The first empty slot wins; when all three are full the card still goes to slot 2. Sort
    // orders 26–28 lift cards in flight, and landing resets them to 0.
    if (this.slot_0.childCount == 0) {
      target_slot = this.slot_0;
      card_view.SetSortOrder(26);
    } else if (this.slot_1.childCount == 0) {
      target_slot = this.slot_1;
      card_view.SetSortOrder(27);
    } else {
      target_slot = this.slot_2;
      card_view.SetSortOrder(28);     
    };

    float duration = 0.2f;

    card_view.transform.SetParent(target_slot, true);

    if (card_model.facing == Facing.DOWN) {
      // A face-down card turns 180° about its local Y axis during the move, on unscaled time, with
      // the flip sound if one is set.
      card_view.transform.DOLocalRotate(new Vector3(0, 180, 0), duration, RotateMode.LocalAxisAdd).SetUpdate(true);

      if (this.flip_clip != null) {
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(this.flip_clip);
      }
    };

    // The move is in world space toward the slot, then the card snaps to local zero so it sits
    // exactly on the slot.
    card_view.transform.DOMove(target_slot.position, duration).OnComplete(delegate {
      card_view.transform.localPosition = Vector3.zero;
      card_view.SetFacing(Facing.UP);
      card_view.SetSortOrder(0);

      card_view.GetComponent<StateMachine>().SetState<CardStates.InDrawn>();

      on_complete();
    });
  }

  private void OnModelRemoveCard(CardModel card_model) {
    CardView card_view = this.game.GetCard(card_model);
    if (card_view == null) {
      return;
    };

    // A removed card is reparented to the game transform, keeping its world position, and set
    // Free.
    card_view.transform.SetParent(this.game.transform, true);

    card_view.GetComponent<StateMachine>().SetState<CardStates.Free>();
  }

  /// <summary>
  /// Cards sit at their parent's origin, which here is the slot each card was placed in.
  /// </summary>
  public override Vector3 GetTargetLocalPosForCardIdx(int idx) {
    return new Vector3(0, 0, 0);
  }
}
