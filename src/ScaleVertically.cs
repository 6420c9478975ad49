/*
 * Grows the content's vertical scale from zero to its current value over 0.25 s, using a softened
 * OutBack ease, then calls on_complete.
 */
using DG.Tweening;
using UnityEngine;

public class ScaleVertically : DialogTransition {
  Dialog dialog;

  public ScaleVertically(Dialog dialog) {
    this.dialog = dialog;
  }

  public override void Start(System.Action on_complete = null) {
    dialog.content.DOScaleY(0, 0.25f).
        From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
          Util.CallIfNotNull(on_complete);
        }).easeOvershootOrAmplitude = 0.75f;
  }
}
