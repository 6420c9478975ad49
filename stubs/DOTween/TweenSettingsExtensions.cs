// Stand-in for DOTween's TweenSettingsExtensions: the chained settings the game puts on a tween
// (From, ease, delay, update mode, loops, relative, target, speed, OnComplete, Pause, Play), each
// returning the same tween so that calls can be chained.
using UnityEngine;

namespace DG.Tweening {
  public static class TweenSettingsExtensions {
    // The target jumps to the given value at once and the tween goes back to the current value.
    public static T From<T>(this T t) where T : Tweener {
      if (t != null && t.is_active) t.apply_from();
      return t;
    }

    public static T SetEase<T>(this T t, Ease ease) where T : Tween {
      if (t == null) return t;
      t.ease_type = ease;
      t.use_curve = false;
      return t;
    }

    public static T SetEase<T>(this T t, AnimationCurve animCurve) where T : Tween {
      if (t == null) return t;
      t.ease_curve = animCurve;
      t.use_curve = true;
      return t;
    }

    public static T SetDelay<T>(this T t, float delay) where T : Tween {
      if (t == null || t.is_started) return t;
      t.delay = delay;
      return t;
    }

    public static T SetUpdate<T>(this T t, bool isIndependentUpdate) where T : Tween {
      if (t == null) return t;
      t.independent_update = isIndependentUpdate;
      return t;
    }

    public static T SetLoops<T>(this T t, int loops) where T : Tween {
      return SetLoops(t, loops, LoopType.Restart);
    }

    public static T SetLoops<T>(this T t, int loops, LoopType loopType) where T : Tween {
      if (t == null || t.is_started || t.parent_seq != null) return t;
      t.loops = loops < 0 ? -1 : (loops == 0 ? 1 : loops);
      t.loop_type = loopType;
      return t;
    }

    public static T SetRelative<T>(this T t, bool isRelative = true) where T : Tween {
      if (t == null || t.is_started) return t;
      t.is_relative = isRelative;
      return t;
    }

    public static T SetTarget<T>(this T t, object target) where T : Tween {
      if (t == null) return t;
      t.target_obj = target;
      return t;
    }

    // With speed-based on, the duration given to the tween is read as units per second.
    public static T SetSpeedBased<T>(this T t, bool isSpeedBased = true) where T : Tween {
      if (t == null || t.is_started) return t;
      t.speed_based = isSpeedBased;
      return t;
    }

    public static T OnComplete<T>(this T t, TweenCallback action) where T : Tween {
      if (t == null) return t;
      t.on_complete = action;
      return t;
    }

    public static T Pause<T>(this T t) where T : Tween {
      if (t == null || !t.is_active || t.parent_seq != null) return t;
      t.is_playing = false;
      return t;
    }

    public static T Play<T>(this T t) where T : Tween {
      if (t == null || !t.is_active || t.parent_seq != null || t.is_completed) return t;
      t.is_playing = true;
      return t;
    }
  }
}
