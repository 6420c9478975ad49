// Stand-in for DOTween's UI shortcuts: fades of Image and CanvasGroup, RectTransform anchor and
// size tweens, and LayoutElement preferred size; each tween's target is the component it moves.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
  public static class DOTweenModuleUI {
    public static Tweener DOFade(this Image target, float endValue, float duration) {
      return ShortcutExtensions.float_tween(target, () => target.color.a, a => {
        Color c = target.color;
        c.a = a;
        target.color = c;
      }, endValue, duration, false);
    }

    public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) {
      return ShortcutExtensions.float_tween(target, () => target.alpha, a => target.alpha = a, endValue, duration, false);
    }

    public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.vector2_tween(target, () => target.anchoredPosition,
          v => target.anchoredPosition = v, endValue, duration, snapping);
    }

    public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.float_tween(target, () => target.anchoredPosition.x,
          x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration, snapping);
    }

    public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.float_tween(target, () => target.anchoredPosition.y,
          y => target.anchoredPosition = new Vector2(target.anchoredPosition.x, y), endValue, duration, snapping);
    }

    public static Tweener DOAnchorMax(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.vector2_tween(target, () => target.anchorMax, v => target.anchorMax = v,
          endValue, duration, snapping);
    }

    public static Tweener DOSizeDelta(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.vector2_tween(target, () => target.sizeDelta, v => target.sizeDelta = v,
          endValue, duration, snapping);
    }

    public static Tweener DOPreferredSize(this LayoutElement target, Vector2 endValue, float duration, bool snapping = false) {
      return ShortcutExtensions.vector2_tween(target, () => new Vector2(target.preferredWidth, target.preferredHeight), v => {
        target.preferredWidth = v.x;
        target.preferredHeight = v.y;
      }, endValue, duration, snapping);
    }
  }
}
