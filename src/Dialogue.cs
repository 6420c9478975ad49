/*
 * DialogueMessage holds one line of dialogue: speaker, text, a time to live and whether a tap may
 * skip it. Dialogue shows a queue of them. Say fills the queue and shows index 0, and
 * SetMessageIdx builds a view for the chosen message while fading out the previous one. A tap on
 * next_msg_button or an expiring ttl in Update both go through AdvanceOrDismiss. After the last
 * message, Dismiss fires on_dismiss once, slides the panel away and destroys it. Init should run
 * before Say, because the stored location picks the entry tween and whether SetMessageIdx resizes
 * the panel.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DialogueMessage {
  public CardPersonality personality;
  public string message;
  /// <summary>
  /// Seconds the message stays up; Update counts down only positive values, so -1 (or 0) means it
  /// waits for a tap.
  /// </summary>
  public float ttl = -1f;
  public bool skippable = true;

  public DialogueMessage(CardPersonality personality, string message, float ttl = -1f, bool skippable = true) {
    this.personality = personality;
    this.message = message;
    this.ttl = ttl;
    this.skippable = skippable;
  }
}

public class Dialogue : MonoBehaviour {
  public GameObject message_fab;
  public Button next_msg_button;
  public RectTransform tap_to_continue_trans;
  public Transform message_container;

  public delegate void OnDismissFun();
  public delegate void OnAdvanceFun(int message_idx);
  public OnDismissFun on_dismiss = delegate {};
  public OnAdvanceFun on_advance = delegate {};

  private GameObject message_go;
  private List<DialogueMessage> messages = new List<DialogueMessage>();
  private int current_message_idx = -1;
  private float message_time_remaining = -1f;
  private DialogueLocation location;
  private bool is_dismissing = false;

  public void Start() {
    this.next_msg_button.onClick.AddListener(delegate {
      // Taps do nothing before the first message is shown and on unskippable messages, which can
      // only move on when their ttl runs out.
      if (this.current_message_idx == -1 || !messages[current_message_idx].skippable) {
        return;
      } else {
        this.AdvanceOrDismiss();
      }
    });
  }

  public void Init(
    DialogueLocation location
  ) {
    // BOTTOM sits at y 110 and slides in from y -100 over 0.25s; SetUpdate(true) runs that tween
    // on unscaled time.
    if (location == DialogueLocation.BOTTOM) {
      GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 110);
      GetComponent<RectTransform>().DOAnchorPosY(-100, 0.25f).From().SetUpdate(true);
    ;} else if (location == DialogueLocation.LEFT) {
      // LEFT pins anchors and pivot to the top-left corner, makes a 150x70 panel and slides it in
      // from x -300.
      GetComponent<RectTransform>().anchorMax = new Vector2(0, 1);
      GetComponent<RectTransform>().anchorMin = new Vector2(0, 1);
      GetComponent<RectTransform>().pivot = new Vector2(0, 1);
      GetComponent<RectTransform>().anchoredPosition = new Vector2(-10, -205);
      GetComponent<RectTransform>().sizeDelta = new Vector2(150, 70);
      GetComponent<RectTransform>().DOAnchorPosX(-300, 0.25f).From();
    };

    this.location = location;
  }

  public void Say(DialogueMessage message) {
    // Once any message has been shown the old queue is dropped, so a new Say replaces what is
    // playing and restarts at index 0.
    if (current_message_idx != -1) {
      messages.Clear();
    };

    messages.Add(message);
    SetMessageIdx(0);
  }

  public void Say(List<DialogueMessage> messages) {
    if (current_message_idx != -1) {
      this.messages.Clear();
    };

    this.messages.AddRange(messages);
    SetMessageIdx(0);
  }

  public void SetMessageIdx(int message_idx) {
    // An out-of-range index is ignored and leaves the current message on screen; AdvanceOrDismiss
    // dismisses before asking for one.
    if (message_idx >= this.messages.Count) {
      return;
    };

    this.current_message_idx = message_idx;
    // The new view is built before the old one fades, so both are briefly on screen while
    // PrettyDestroy fades the old text.
    GameObject new_message_go = Instantiate(this.message_fab);

    new_message_go.GetComponent<DialogueMessageView>().Init(this.messages[message_idx]);
    if (this.message_go != null) {
      this.message_go.GetComponent<DialogueMessageView>().PrettyDestroy();
    };  

    this.message_go = new_message_go;
    // The countdown restarts from this message's own ttl, so a -1 here stops any timer left from
    // the previous message.
    this.message_time_remaining = this.messages[message_idx].ttl;

    this.message_go.transform.SetParent(this.message_container, false);
    this.SyncContinueLabel();
    
    if (this.location == DialogueLocation.LEFT) {
      // The LEFT panel grows to fit the text: preferred height plus 20, plus 5 more if the
      // continue label shows. For example, a height of 30 with the label gives 55. The first
      // message resizes at once; later ones resize over 0.25s, and their text fades in after that
      // delay.
      var delay = message_idx == 0 ? 0 : 0.25f;
      GetComponent<RectTransform>().DOSizeDelta(new Vector2(GetComponent<RectTransform>().sizeDelta.x, this.message_go.GetComponent<DialogueMessageView>().copy.preferredHeight + 20 + (tap_to_continue_trans.gameObject.activeSelf ? 5 : 0)), delay);
      this.message_go.GetComponent<DialogueMessageView>().copy.DOFade(0, 0.25f).From().SetDelay(delay);
      this.message_go.GetComponent<DialogueMessageView>().copy.fontSize = 11;
      this.message_go.GetComponent<RectTransform>().offsetMin = new Vector2(10, 0);
    };

    // Listeners get the index just shown, including 0 for the first message.
    this.on_advance(message_idx);
  }

  public void GoToNextMessage() {
    this.SetMessageIdx(this.current_message_idx + 1);
  }

  public void AdvanceOrDismiss() {
    // Being on the last index dismisses; with 3 messages, index 2 calls Dismiss, while index 1
    // shows index 2.
    if (this.current_message_idx >= this.messages.Count - 1) {
      this.Dismiss();
    } else {
      this.GoToNextMessage();
    };
  }

  public void Dismiss() {
    // A tap and an expiring ttl can both reach here, so the flag keeps on_dismiss and the exit
    // tween to a single run.
    if (this.is_dismissing) { return; };

    this.is_dismissing = true;
    this.on_dismiss();


    Action on_end_tween = delegate {
      Destroy(this.gameObject);
    };

    // BOTTOM slides down to y 0 and LEFT slides out to x -140, both with an InBack ease; the whole
    // dialogue object is destroyed when the tween ends.
    if (this.location == DialogueLocation.BOTTOM) {
      GetComponent<RectTransform>().DOAnchorPosY(0, 0.35f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(delegate {
        on_end_tween();
      });
    } else {
      Tween tw = GetComponent<RectTransform>().DOAnchorPosX(-140, 0.35f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(delegate {
        on_end_tween();
      });
      tw.easeOvershootOrAmplitude = 1f;
    };
  }

  void Update () {
    if (this.message_time_remaining > 0) {
      // Unscaled time keeps timed messages advancing while the game's time scale is changed.
      this.message_time_remaining -= Time.unscaledDeltaTime;
      if (this.message_time_remaining <= 0 && this.current_message_idx != -1) {
        this.AdvanceOrDismiss();
      };
    };
  }

  private void SyncContinueLabel() {
    // The continue label shows only for a skippable message whose ttl is exactly -1.
    this.tap_to_continue_trans.gameObject.SetActive(this.messages[current_message_idx].skippable && this.messages[current_message_idx].ttl == -1);
  }
}
