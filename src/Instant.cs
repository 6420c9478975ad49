/*
 * A transition with no animation: Start calls on_complete immediately.
 */
using UnityEngine;

public class Instant : DialogTransition {
  Dialog dialog;

  public Instant(Dialog dialog) {
    this.dialog = dialog;
  }

  public override void Start(System.Action on_complete = null) {
    Util.CallIfNotNull(on_complete);
  }
}
