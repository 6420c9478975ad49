/*
 * Slides the content from its current position down to half a screen below centre, in root-scaled
 * units. The slide takes 0.27 s with an InBack ease, ignores time scale, and then calls
 * on_complete.
 */
using DG.Tweening;
using UnityEngine;

public class SlideOut : DialogTransition {
  Dialog dialog;

  public SlideOut(Dialog dialog) {
    this.dialog = dialog;
  }

  public override void Start(System.Action on_complete = null) {
    dialog.content.DOAnchorPos(
        new Vector2(0, -(Screen.height / UnityUtil.GetRootScale()) / 2),
        0.27f).SetEase(Ease.InBack).SetUpdate(true).OnComplete(() => {
          Util.CallIfNotNull(on_complete);
        });
  }
}
