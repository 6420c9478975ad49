// Stand-in for DOTween's static DOTween class: makes plain and sequence tweens, finds and kills
// tweens by target, and keeps the list of live tweens, which it advances after each frame's
// Update (EngineLoop.after_update) and clears when the engine loop is reset.
using System;
using System.Collections.Generic;
using System.Runtime.ExceptionServices;
using UnityEngine;

namespace DG.Tweening {
  public static class DOTween {
    static readonly List<Tween> tweens = new List<Tween>();
    static bool hooked;
    static int shake_seed = 1;

    public static Sequence Sequence() {
      return new Sequence();
    }

    public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration) {
      return new ValueTweener<float>(getter, setter, endValue, duration, FloatOps.instance);
    }

    // True while a live tween (playing, paused or waiting out its delay) has this target; a
    // tween nested in a live sequence counts too.
    public static bool IsTweening(object targetOrId) {
      if (targetOrId == null) return false;
      foreach (Tween t in tweens) {
        if (!t.is_active || !ReferenceEquals(t.target_obj, targetOrId)) continue;
        Tween root = t.parent_seq ?? t;
        if (root.is_active) return true;
      }
      return false;
    }

    public static int Kill(object targetOrId, bool complete = false) {
      int count = 0;
      foreach (Tween t in by_target(targetOrId)) {
        t.Kill(complete);
        count++;
      }
      return count;
    }

    // Live tweens with this target that are not nested in a sequence, in creation order.
    internal static List<Tween> by_target(object target) {
      List<Tween> found = new List<Tween>();
      if (target == null) return found;
      foreach (Tween t in tweens) {
        if (t.is_active && t.parent_seq == null && ReferenceEquals(t.target_obj, target)) found.Add(t);
      }
      return found;
    }

    internal static void add_tween(Tween t) {
      if (!hooked) {
        hooked = true;
        EngineLoop.after_update += on_after_update;
        EngineLoop.on_reset += on_reset;
      }
      tweens.Add(t);
    }

    // A random source with its own seed, so a run's shakes repeat the same way from a reset.
    internal static System.Random next_random() {
      return new System.Random(shake_seed++);
    }

    // Callbacks that throw are logged and the tweens go on, unless the engine loop is set to
    // rethrow (then the exception leaves the call).
    internal static void invoke_safely(TweenCallback callback) {
      if (callback == null) return;
      try {
        callback();
      } catch (Exception e) {
        if (EngineLoop.rethrow_exceptions) throw;
        Debug.LogException(e);
      }
    }

    static void on_after_update(float delta_time, float unscaled_delta_time) {
      Tween[] current = tweens.ToArray();
      Exception first_error = null;
      foreach (Tween t in current) {
        if (!t.is_active || t.parent_seq != null) continue;
        try {
          t.advance(t.independent_update ? unscaled_delta_time : delta_time);
        } catch (Exception e) {
          t.kill_quietly();
          if (first_error == null) first_error = e;
        }
      }
      tweens.RemoveAll(t => !t.is_active);
      if (first_error != null) ExceptionDispatchInfo.Capture(first_error).Throw();
    }

    static void on_reset() {
      tweens.Clear();
      shake_seed = 1;
      hooked = false;
      EngineLoop.after_update -= on_after_update;
      EngineLoop.on_reset -= on_reset;
    }
  }
}
