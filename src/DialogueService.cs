/*
 * Wraps messages and forwards them to one Teleprinter, returning it so callers can keep using it.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using DG.Tweening;

public class DialogueService : MonoBehaviour {
  public Teleprinter teleprinter;

  /// <summary>
  /// The ttl and skippable defaults here match those of the DialogueMessage constructor.
  /// </summary>
  public Teleprinter Say(CardPersonality personality, string message, float ttl = -1, DialogueLocation location = DialogueLocation.BOTTOM, bool skippable = true) {
    this.teleprinter.Say(new DialogueMessage(personality, message, ttl, skippable));
    return this.teleprinter;
  }

  public Teleprinter Say(List<DialogueMessage> messages, DialogueLocation location = DialogueLocation.BOTTOM) {
    this.teleprinter.Say(messages);
    return this.teleprinter;
  }
}
