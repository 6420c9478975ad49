// Stand-in for DOTween's TextMeshPro shortcut: fades the text color's alpha.
using TMPro;
using UnityEngine;

namespace DG.Tweening {
  public static class ShortcutExtensionsTMPText {
    public static Tweener DOFade(this TextMeshProUGUI target, float endValue, float duration) {
      return ShortcutExtensions.float_tween(target, () => target.color.a, a => {
        Color c = target.color;
        c.a = a;
        target.color = c;
      }, endValue, duration, false);
    }
  }
}
