// Stand-in for DOTween's audio shortcut: fades an AudioSource's volume.
using UnityEngine;

namespace DG.Tweening {
  public static class DOTweenModuleAudio {
    public static Tweener DOFade(this AudioSource target, float endValue, float duration) {
      return ShortcutExtensions.float_tween(target, () => target.volume, v => target.volume = v, endValue, duration, false);
    }
  }
}
