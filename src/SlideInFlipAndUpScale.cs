/*
 * Runs three simultaneous 0.25 s unscaled tweens that each move from a start state to the
 * content's current pose: from -120 degrees, from zero scale, and from half a screen below. Only
 * the scale tween calls on_complete.
 */
using DG.Tweening;
using UnityEngine;

public class SlideInFlipAndUpScale : DialogTransition {
  Dialog dialog;

  public SlideInFlipAndUpScale(Dialog dialog) {
    this.dialog = dialog;
  }

  public override void Start(System.Action on_complete = null) {
    dialog.content.DORotate(
        new Vector3(0, 0, -120), 
        0.25f).From().SetEase(Ease.OutBack).SetUpdate(true).easeOvershootOrAmplitude = 0.75f;

    dialog.content.DOScale(0, 0.25f).
        From().SetUpdate(true).OnComplete(() => {
          Util.CallIfNotNull(on_complete);
        });

    dialog.content.DOAnchorPos(
        new Vector2(0, -(Screen.height / UnityUtil.GetRootScale()) / 2),
        0.25f).From().SetEase(Ease.OutBack).SetUpdate(true);
  }
}
