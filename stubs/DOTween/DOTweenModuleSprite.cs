// Stand-in for DOTween's SpriteRenderer shortcuts: fade of the color's alpha, and a color that
// runs through a Gradient over the tween's time.
using UnityEngine;

namespace DG.Tweening {
  public static class DOTweenModuleSprite {
    public static Tweener DOFade(this SpriteRenderer target, float endValue, float duration) {
      return ShortcutExtensions.float_tween(target, () => target.color.a, a => {
        Color c = target.color;
        c.a = a;
        target.color = c;
      }, endValue, duration, false);
    }

    public static Tweener DOGradientColor(this SpriteRenderer target, Gradient gradient, float duration) {
      return ShortcutExtensions.custom_tween(target, duration, null, (e, t) => {
        if (gradient != null) target.color = gradient.Evaluate(e);
      });
    }
  }
}
