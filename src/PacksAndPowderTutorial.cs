/*
 * Walks a player who has finished the gameplay tutorial and holds enough gold and gunpowder from
 * the campaign through the store to the card screen: buying a pack, equipping the bought card,
 * burning the card it replaced and upgrading a deck card. Run is one coroutine that calls the
 * Teach coroutines in order. Each points a shared pointer at one control, disables the other
 * buttons and cards, and waits on scene objects, profile values or the teleprinter before moving
 * the dialogue on. Fields carry state between steps, and Complete and Cancel both end in Reset,
 * which destroys the pointer and glow and clears that state.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PacksAndPowderTutorial : Tutorial {
  private WarProfileModel profile;

  private DialogueService dialogue;
  private Teleprinter teleprinter;

  private Blocker root_blocker;

  private TutorialPointer pointer;
  private GameObject pointer_fab;

  private GameObject glow_go;
  private GameObject card_glow_fab;

  /// <summary>
  /// Def id of the newest inventory card after the first purchase; TeachEquip looks for an
  /// inventory card with this def id.
  /// </summary>
  private long purchased_card_id;

  /// <summary>
  /// Card highlighted by the burn and upgrade lessons; TeachUpgrade's search only assigns it while
  /// it reads as null.
  /// </summary>
  private CardListItem matched_card;

  /// <summary>
  /// Set by the inventory listener on the first UNEQUIP addition; unequipped_card_id keeps the
  /// value that came with it.
  /// </summary>
  private bool has_equipped;
  private long unequipped_card_id;

  // The card screen's buttons, all turned off while its lessons run.
  private System.Tuple<List<Button>, List<PPButton>> cards_disabled_buttons;

  /// CONSTRUCTOR ///
  public PacksAndPowderTutorial() {
    profile = WarUtil.GetProfile();

    // References
    dialogue = Object.FindObjectOfType<DialogueService>();

    // Prefabs
    pointer_fab = Resources.Load("prefabs/tutorial_pointer") as GameObject;
    card_glow_fab = Resources.Load("prefabs/card_glow") as GameObject;

    root_blocker = UnityUtil.GetRootCanvas()
      .GetComponent<RootCanvasController>().blocker;
  }

  /// OVERRIDE ///
  public override bool TestStartCondition() {
    // Both checks must pass: gameplay tutorial done, then at least 100 gold and 3 gunpowder. After
    // that it starts only on a campaign scene that is not transitioning, with no PlayScene
    // present.
    if (profile.data.has_completed_gameplay_tut)
      if (profile.data.gold >= 100 && profile.data.gunpowder >= 3) {
        PlayScene play_scene = Object.FindObjectOfType<PlayScene>();
        CampaignScene campaign_scene = Object.FindObjectOfType<CampaignScene>();

        if (play_scene == null && campaign_scene != null &&
            !campaign_scene.GetComponent<FabScene>().is_transitioning) {
          return true;
        }
      }

    return false;
  }

  public override bool TestCancelCondition() {
    return false;
  }

  public override IEnumerator Run() {
    // Check to see if the profile is eligible
    // (player has at least 12 non-starting cards, or 10 cards in inventory)
    int non_starting_cards = profile.data.deck
      .Select(encoded => new CardInstance(encoded).def_id)
      .Except(WarProfileModel.starting_deck_card_ids)
      .Count();
    // Except yields distinct def ids, so duplicates count once: four copies of one non-starting
    // card add 1. An inventory of 10 or more cards also qualifies, and either way the tutorial is
    // marked complete without showing anything.
    if (non_starting_cards >= 12 || profile.data.card_inventory.Count > 9) {
      Complete();
      yield break;
    }

    WarAnalytics.FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep.START);
    // The whole script is queued here; the lessons below move through it with AdvanceOrDismiss,
    // each call gated by WaitForCanAdvance.
    teleprinter = dialogue.Say(new List<DialogueMessage>(){
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_0")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_1")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_2")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_3")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_4")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_5")),
      
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_6")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_7")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_8")),
      new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PACKS_AND_POWDER_TUT_9"), 7, true)
    }, DialogueLocation.BOTTOM);

    pointer = Object.Instantiate(pointer_fab).GetComponent<TutorialPointer>();
    pointer.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
    // Index 0 draws the pointer beneath the canvas's other children; later steps call
    // SetAsLastSibling to bring it above screens opened since.
    pointer.transform.SetSiblingIndex(0);
    pointer.PointAt(GameObject.Find("back_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(33f, -77));
    // Only the back button stays usable; the wait ends once the main menu exists and its
    // transition has finished.
    WarUtil.DisableButtonsExcept("back_button");
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<MainMenuScene>() != null &&
                                             !Object.FindObjectOfType<MainMenuScene>()
                                               .GetComponent<FabScene>().is_transitioning);

    // Teach the player how to go to the shop
    pointer.PointAt(GameObject.Find("store_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(20f, -50));
    WarUtil.DisableButtonsExcept("store_button");
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<StoreScene>() != null);
    // Hidden as soon as the store exists; the step then waits for the store's transition to end
    // before TeachPacks looks up the pack list.
    pointer.gameObject.SetActive(false);
    yield return UnityUtil.WaitForCond(() => !Object.FindObjectOfType<StoreScene>()
      .GetComponent<FabScene>().is_transitioning);

    // Have the player buy a card
    yield return TeachPacks();

    // Show the player how to navigate from the store to the cards view
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();
    pointer.transform.SetAsLastSibling();
    pointer.PointAt(GameObject.Find("cards_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(20f, -50));
    WarUtil.DisableButtonsExcept("cards_button");
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<CardManagement>() != null);
    pointer.gameObject.SetActive(false);

    yield return UnityUtil.WaitForCond(() => !Object.FindObjectOfType<CardManagement>()
      .GetComponent<FabScene>().is_transitioning);

    // Show the player the ropes of managing their card collection
    // - Equip a card (should be the bought one)
    // - Decommission the card that was swapped out
    // - Upgrade a card
    cards_disabled_buttons = WarUtil.DisableButtonsExcept(string.Empty);
    yield return TeachEquip();
    yield return TeachDecommission();
    yield return TeachUpgrade();
    pointer.gameObject.SetActive(false);
    WarUtil.ReEnableButtons(cards_disabled_buttons);

    // Mark the tutorial as complete
    Complete();
  }

  /// TEACH METHODS ///
  private IEnumerator TeachPacks() {
    teleprinter.AdvanceOrDismiss();
    // The second child of the pack list is the pack taught, and its buy button is the only one
    // left enabled.
    GameObject buy_button = GameObject.Find("pack_list").transform.GetChild(1)
      .Find("buy_button").gameObject;
    var disabled_buttons = WarUtil.DisableButtonsExcept(buy_button);
    int og_gold = profile.data.gold;

    // Have the user make a purchase
    pointer.gameObject.SetActive(true);
    pointer.PointAt(buy_button.GetComponent<RectTransform>(), Direction.UP, new Vector2(23f, -53));
    // Any change in gold counts as the purchase, and the newest inventory card is then taken as
    // the bought one.
    yield return UnityUtil.WaitForCond(() => profile.data.gold != og_gold);
    purchased_card_id = new CardInstance(profile.data.card_inventory.Last()).def_id;

    // If there is still enough gold, wait for another purchase
    if (profile.data.gold >= 100) {
      og_gold = profile.data.gold;
      yield return UnityUtil.WaitForCond(() => profile.data.gold != og_gold);
    }

    // Continue
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();
    WarUtil.ReEnableButtons(disabled_buttons);

    // Back to the main menu
    pointer.gameObject.SetActive(true);
    pointer.PointAt(GameObject.Find("back_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(33f, -67));
    WarUtil.DisableButtonsExcept("back_button");
    WarAnalytics.FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep.BUY_PACK);
    yield return UnityUtil.WaitForCond(() =>
      Object.FindObjectOfType<MainMenuScene>() != null && !Object.FindObjectOfType<MainMenuScene>()
        .GetComponent<FabScene>().is_transitioning
    );
  }

  private IEnumerator TeachEquip() {
    // Highlight the purchased card
    yield return 0;
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();
    CardListItem card_to_equip = null;
    List<CardListItem> neutered_card_list_items = new List<CardListItem>();
    // Only the first inventory card with the bought def id glows and stays tappable. Every other
    // inventory and deck card loses tap and hold, and all of them are recorded so teardown can
    // restore them.
    foreach (Transform card in GameObject.Find("inventory_container").transform.Find("content")) {
      if (card_to_equip == null &&
          card.GetComponent<CardListItem>().inventory_item.card.def_id == purchased_card_id) {
        // Add a glow
        glow_go = Object.Instantiate(card_glow_fab);
        glow_go.transform.SetParent(card, false);

        // Make it interactable
        card_to_equip = card.GetComponent<CardListItem>();
        card_to_equip.GetComponent<CardListItem>().can_tap = true;
        card_to_equip.GetComponent<CardListItem>().can_hold = false;
      } else {
        card.GetComponent<CardListItem>().can_tap = false;
        card.GetComponent<CardListItem>().can_hold = false;
      }
      neutered_card_list_items.Add(card.GetComponent<CardListItem>());
    }
    foreach (Transform deck_card in GameObject.Find("deck_container").transform.Find("content")) {
      deck_card.GetComponent<CardListItem>().can_hold = false;
      deck_card.GetComponent<CardListItem>().can_tap = false;
      neutered_card_list_items.Add(deck_card.GetComponent<CardListItem>());
    }
    // If the bought card is not on the shown page, the lesson cannot continue, so the whole
    // tutorial is cancelled.
    if (card_to_equip == null) {
      GiveBackAndCancel(neutered_card_list_items);
      yield break;
    }

    // Show the player how to equip it
    pointer.gameObject.SetActive(true);
    pointer.SetAnimation("tap");
    pointer.PointAt(card_to_equip.GetComponent<RectTransform>(), Direction.UP,
      new Vector2(23, -53f));

    // Wait until the card has been equipped
    profile.on_add_card_to_inventory += OnAddCardToInventoryListener;
    // The wait ends on the first UNEQUIP addition, whichever card it came from.
    yield return UnityUtil.WaitForCond(() => has_equipped);
    profile.on_add_card_to_inventory -= OnAddCardToInventoryListener;

    // Teardown
    pointer.gameObject.SetActive(false);
    foreach (var card in neutered_card_list_items) {
      card.can_hold = true;
      card.can_tap = true;
    }
    WarAnalytics.FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep.EQUIP_CARD);
  }

  /// <summary>
  /// Only UNEQUIP additions count. card_id is later compared against an encoded inventory card,
  /// not a def id.
  /// </summary>
  private void OnAddCardToInventoryListener(long card_id, WarProfileModel.AddCardReason reason) {
    if (reason == WarProfileModel.AddCardReason.UNEQUIP) {
      has_equipped = true;
      unequipped_card_id = card_id;
    }
  }

  private IEnumerator TeachDecommission() {
    yield return WaitForCanAdvance();

    // Created before the search and parented only if a matching card is found.
    glow_go = Object.Instantiate(card_glow_fab);
    teleprinter.AdvanceOrDismiss();
    List<CardListItem> neutered_card_list_items = new List<CardListItem>();
    foreach (Transform card in GameObject.Find("inventory_container").transform.Find("content")) {
      //check to highlight matched equipped card
      if (matched_card == null &&
          card.GetComponent<CardListItem>().inventory_item.card.Encode() == unequipped_card_id) {
        glow_go.transform.SetParent(card, false);
        matched_card = card.GetComponent<CardListItem>();
        matched_card.GetComponent<CardListItem>().can_tap = false;
      }
      if (card.GetComponent<CardListItem>() != matched_card) {
        card.GetComponent<CardListItem>().can_hold = false;
        card.GetComponent<CardListItem>().can_tap = false;
      }
      neutered_card_list_items.Add(card.GetComponent<CardListItem>());
    }
    foreach (Transform deck_card in GameObject.Find("deck_container").transform.Find("content")) {
      deck_card.GetComponent<CardListItem>().can_hold = false;
      deck_card.GetComponent<CardListItem>().can_tap = false;
      neutered_card_list_items.Add(deck_card.GetComponent<CardListItem>());
    }
    if (matched_card == null) {
      GiveBackAndCancel(neutered_card_list_items);
      yield break;
    }

    // Show the player how to decommission it
    pointer.gameObject.SetActive(true);
    pointer.SetAnimation("tap_and_hold");
    pointer.PointAt(matched_card.GetComponent<RectTransform>(), Direction.UP,
      new Vector2(23, -53));
    // Ends only when the detail dialog is open on the matched card's definition and a burn button
    // exists.
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<CardDetailDialog>() != null &&
                                             GameObject.Find("burn_button") != null &&
                                             Object.FindObjectOfType<CardDetailDialog>().def ==
                                             matched_card.GetComponent<CardListItem>().inventory_item.def);
    pointer.gameObject.SetActive(false);

    // Waiting for the dialog's content tween to finish lets the pointer aim at the burn button in
    // its final position.
    yield return UnityUtil.WaitForCond(() =>
      !DOTween.IsTweening(Object.FindObjectOfType<CardDetailDialog>().transform.Find("content")
        .GetComponent<RectTransform>()));

    // Continue the dialogue
    yield return WaitForCanAdvance();
    // Raising the teleprinter, and below the pointer, to the last sibling draws them above the
    // open dialog.
    teleprinter.transform.SetAsLastSibling();
    teleprinter.AdvanceOrDismiss();

    // Nudge them to burn it
    pointer.transform.SetAsLastSibling();
    pointer.gameObject.SetActive(true);
    pointer.SetAnimation("tap");
    pointer.PointAt(GameObject.Find("burn_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(0, -50f));
    var disabled_buttons = WarUtil.DisableButtonsExcept("burn_button");

    // Wait until they burn it
    yield return UnityUtil.WaitForCond(() => matched_card == null);
    WarUtil.ReEnableButtons(disabled_buttons);
    pointer.gameObject.SetActive(false);

    // Teardown
    foreach (var card in neutered_card_list_items) {
      card.can_hold = true;
      card.can_tap = true;
    }
    WarAnalytics.FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep.DECOMMISSION_CARD);
  }

  private IEnumerator TeachUpgrade() {
    // Wait until they can advance the tutorial
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();

    // Wait until the card dialogue is dismissed
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<CardDetailDialog>() == null);

    // Glow some card
    glow_go = Object.Instantiate(card_glow_fab);
    List<CardListItem> neutered_card_list_items = new List<CardListItem>();
    // Searches the deck this time: the first card with the given pretty ID gets the glow and stays
    // interactive. Once the burned card reads as null, this search can assign the field again.
    foreach (Transform card in GameObject.Find("deck_container").transform.Find("content")) {
      // Highlight the first longshot card in the deck
      if (matched_card == null && card.GetComponent<CardListItem>().inventory_item.def
            .GetPrettyID() == "3R_PRIVATE_LONGSHOT_1") {
        glow_go.transform.SetParent(card, false);
        matched_card = card.GetComponent<CardListItem>();
      }
      if (card.GetComponent<CardListItem>() != matched_card) {
        card.GetComponent<CardListItem>().can_hold = false;
        card.GetComponent<CardListItem>().can_tap = false;
      }
      neutered_card_list_items.Add(card.GetComponent<CardListItem>());
    }
    foreach (Transform inventory_card in GameObject.Find("inventory_container")
      .transform.Find("content")) {
      inventory_card.GetComponent<CardListItem>().can_hold = false;
      inventory_card.GetComponent<CardListItem>().can_tap = false;
      neutered_card_list_items.Add(inventory_card.GetComponent<CardListItem>());
    }
    // If the deck holds no first-level longshot, the lesson cannot continue, so the whole
    // tutorial is cancelled.
    if (matched_card == null) {
      GiveBackAndCancel(neutered_card_list_items);
      yield break;
    }
    // Sets the deck list's scroll offset to zero before the pointer is placed on the card.
    GameObject.Find("deck_container")
      .transform.Find("content").GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

    // Show the player how to upgrade it
    pointer.gameObject.SetActive(true);
    pointer.SetAnimation("tap_and_hold");
    pointer.PointAt(matched_card.GetComponent<RectTransform>(), Direction.UP,
      new Vector2(13, -43));
    // Parented to the card while the player presses it, then returned to the root canvas once the
    // dialog and upgrade button appear.
    pointer.transform.SetParent(matched_card.transform);
    yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<CardDetailDialog>() != null &&
                                             GameObject.Find("upgrade_button") != null);
    pointer.transform.SetParent(UnityUtil.GetRootCanvas().transform);
    pointer.gameObject.SetActive(false);

    yield return UnityUtil.WaitForCond(() =>
      !DOTween.IsTweening(Object.FindObjectOfType<CardDetailDialog>().transform.Find("content")
        .GetComponent<RectTransform>()));

    pointer.gameObject.SetActive(true);
    pointer.PointAt(GameObject.Find("upgrade_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(0, -62));
    pointer.SetAnimation("tap");
    pointer.transform.SetAsLastSibling();
    var disabled_buttons = WarUtil.DisableButtonsExcept("upgrade_button");
    // Waits for the confirm button to exist and the dialog animation to settle; after that only
    // confirm stays enabled.
    yield return UnityUtil.WaitForCond(
      () => GameObject.Find("confirm_button") != null && !DOTween.IsTweening(Object
        .FindObjectOfType<CardDetailDialog>().transform.Find("content").GetComponent<RectTransform>()));
    var disabled_buttons_after_confirm = WarUtil.DisableButtonsExcept("confirm_button");
    pointer.PointAt(GameObject.Find("confirm_button").GetComponent<RectTransform>(), Direction.UP,
      new Vector2(20, -45));

    // Dismiss the dialogue
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();
    teleprinter.transform.SetAsLastSibling();
    pointer.transform.SetAsLastSibling();
    // The lesson ends on the profile's upgrade flag, not on the confirm press itself.
    yield return UnityUtil.WaitForCond(() => profile.data.has_upgraded_card);
    yield return WaitForCanAdvance();
    teleprinter.AdvanceOrDismiss();
    WarUtil.ReEnableButtons(disabled_buttons);
    WarUtil.ReEnableButtons(disabled_buttons_after_confirm);

    // Teardown
    foreach (var card in neutered_card_list_items) {
      card.can_hold = true;
      card.can_tap = true;
    }

    WarAnalytics.FinishPacksAndPowderTutorialStep(PacksAndPowderTutorialStep.UPGRADE_CARD);
  }

  /// UTIL ///
  // For a lesson that can't go on: the cards and buttons locked for it are given back and the
  // whole tutorial is cancelled.
  private void GiveBackAndCancel(List<CardListItem> neutered_card_list_items) {
    foreach (var card in neutered_card_list_items) {
      card.can_hold = true;
      card.can_tap = true;
    }
    // Uses the set Run stored before the first card lesson began.
    WarUtil.ReEnableButtons(cards_disabled_buttons);
    Cancel();
  }

  private IEnumerator WaitForCanAdvance() {
    // Returned rather than yielded, so callers yield on the condition wait directly.
    return UnityUtil.WaitForCond(() => teleprinter.CanAdvance());
  }

  /// <summary>
  /// Reached both for profiles that skip the lessons and after the last lesson. Reset then swaps
  /// on_complete for a no-op, so the callback fires once per run.
  /// </summary>
  private void Complete() {
    // Complete the tutorial in the profile
    profile.data.has_completed_packs_and_powder_tut = true;
    profile.SaveLocal();
    WarAnalytics.FinishTutorial(TutorialName.PACKS_AND_POWDER);

    // Call the complete listener
    on_complete();

    Reset();
  }

  public override void Cancel() {
    if (teleprinter != null) {
      // The teleprinter is reset rather than dismissed; the cancel callback then fires before
      // Reset clears it and removes the pointer and glow.
      teleprinter.Reset();
    }

    on_cancel();
    Reset();
  }

  public override void Reset() {
    on_complete = () => { };
    on_cancel = () => { };

    if (pointer != null) {
      Object.Destroy(pointer.gameObject);
    }

    if (glow_go != null) {
      Object.Destroy(glow_go);
    }

    matched_card = null;
    has_equipped = false;
    // -1 marks that no unequipped card has been seen.
    unequipped_card_id = -1;
  }
}
