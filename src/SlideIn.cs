/*
 * Slides the content from half a screen below centre (screen height divided by root scale) back to
 * its current position. The slide takes 0.27 s with an overshooting ease, ignores time scale, and
 * then calls on_complete.
 */
using DG.Tweening;
using UnityEngine;

public class SlideIn : DialogTransition {
  Dialog dialog;

  public SlideIn(Dialog dialog) {
    this.dialog = dialog;
  }

  public override void Start(System.Action on_complete = null) {
    dialog.content.DOAnchorPos(
        new Vector2(0, -(Screen.height / UnityUtil.GetRootScale()) / 2),
        0.27f).From().SetEase(Ease.OutBack).SetUpdate(true).OnComplete(() => {
          Util.CallIfNotNull(on_complete);
        });
  }
}
