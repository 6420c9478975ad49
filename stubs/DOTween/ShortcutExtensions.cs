// Stand-in for DOTween's shortcut extensions on Transform and Component: move, scale, rotate,
// punch and shake tweens whose target is the transform they animate, and the calls that pause,
// play, rewind, complete or kill every tween whose target is a given component.
using System;
using UnityEngine;

namespace DG.Tweening {
  public static class ShortcutExtensions {
    public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
      return vector3_tween(target, () => target.position, v => target.position = v, endValue, duration, snapping);
    }

    public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false) {
      return vector3_tween(target, () => target.localPosition, v => target.localPosition = v, endValue, duration, snapping);
    }

    public static Tweener DOLocalMoveY(this Transform target, float endValue, float duration, bool snapping = false) {
      return float_tween(target, () => target.localPosition.y, y => {
        Vector3 p = target.localPosition;
        target.localPosition = new Vector3(p.x, y, p.z);
      }, endValue, duration, snapping);
    }

    public static Tweener DOScale(this Transform target, float endValue, float duration) {
      return vector3_tween(target, () => target.localScale, v => target.localScale = v,
          new Vector3(endValue, endValue, endValue), duration, false);
    }

    public static Tweener DOScaleX(this Transform target, float endValue, float duration) {
      return float_tween(target, () => target.localScale.x, x => {
        Vector3 s = target.localScale;
        target.localScale = new Vector3(x, s.y, s.z);
      }, endValue, duration, false);
    }

    public static Tweener DOScaleY(this Transform target, float endValue, float duration) {
      return float_tween(target, () => target.localScale.y, y => {
        Vector3 s = target.localScale;
        target.localScale = new Vector3(s.x, y, s.z);
      }, endValue, duration, false);
    }

    public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
      if (mode == RotateMode.LocalAxisAdd) return axis_add_tween(target, endValue, duration);
      ValueTweener<Vector3> t = new ValueTweener<Vector3>(() => target.eulerAngles,
          v => target.rotation = Quaternion.Euler(v), endValue, duration, Vector3Ops.instance, shortest_angles);
      t.target_obj = target;
      return t;
    }

    public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast) {
      if (mode == RotateMode.LocalAxisAdd) return axis_add_tween(target, endValue, duration);
      ValueTweener<Vector3> t = new ValueTweener<Vector3>(() => target.localEulerAngles,
          v => target.localRotation = Quaternion.Euler(v), endValue, duration, Vector3Ops.instance, shortest_angles);
      t.target_obj = target;
      return t;
    }

    // Swings localPosition away along punch and back, in vibrato half-swings that die out.
    public static Tweener DOPunchPosition(this Transform target, Vector3 punch, float duration, int vibrato = 10,
        float elasticity = 1f, bool snapping = false) {
      Vector3 start = Vector3.zero;
      return custom_tween(target, duration, () => start = target.localPosition, (e, t) => {
        Vector3 p = Vector3Ops.instance.add(start, Vector3Ops.instance.scale(punch, punch_wave(t, vibrato, elasticity)));
        target.localPosition = snapping ? Vector3Ops.instance.round(p) : p;
      });
    }

    public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato = 10,
        float elasticity = 1f) {
      Vector3 start = Vector3.zero;
      return custom_tween(target, duration, () => start = target.localScale, (e, t) => {
        target.localScale = Vector3Ops.instance.add(start, Vector3Ops.instance.scale(punch, punch_wave(t, vibrato, elasticity)));
      });
    }

    // Jumps localPosition between seeded random points in the xy plane and back to the start.
    public static Tweener DOShakePosition(this Transform target, float duration, float strength = 1f,
        int vibrato = 10, float randomness = 90f, bool snapping = false, bool fadeOut = true) {
      Vector3 start = Vector3.zero;
      Vector3[] points = null;
      return custom_tween(target, duration, () => {
        start = target.localPosition;
        points = shake_points(duration, strength, vibrato, randomness, fadeOut);
      }, (e, t) => {
        float f = t * (points.Length - 1);
        int i = Math.Min((int)f, points.Length - 2);
        Vector3 offset = Vector3Ops.instance.lerp(points[i], points[i + 1], f - i);
        Vector3 p = Vector3Ops.instance.add(start, offset);
        target.localPosition = snapping ? Vector3Ops.instance.round(p) : p;
      });
    }

    public static int DOKill(this Component target, bool complete = false) {
      return DOTween.Kill(target, complete);
    }

    public static int DOComplete(this Component target, bool withCallbacks = false) {
      int count = 0;
      foreach (Tween t in DOTween.by_target(target)) {
        t.Complete();
        count++;
      }
      return count;
    }

    public static int DOPause(this Component target) {
      int count = 0;
      foreach (Tween t in DOTween.by_target(target)) {
        if (!t.is_playing) continue;
        t.is_playing = false;
        count++;
      }
      return count;
    }

    public static int DOPlay(this Component target) {
      int count = 0;
      foreach (Tween t in DOTween.by_target(target)) {
        if (t.is_playing || t.is_completed) continue;
        t.is_playing = true;
        count++;
      }
      return count;
    }

    // Sends each tween to the given time after its delay; it stays paused unless andPlay.
    public static int DOGoto(this Component target, float to, bool andPlay = false) {
      int count = 0;
      foreach (Tween t in DOTween.by_target(target)) {
        t.go_to(to, andPlay);
        count++;
      }
      return count;
    }

    internal static Tweener float_tween(object target, DOGetter<float> getter, DOSetter<float> setter,
        float endValue, float duration, bool snapping) {
      ValueTweener<float> t = new ValueTweener<float>(getter, setter, endValue, duration, FloatOps.instance);
      t.target_obj = target;
      t.snapping = snapping;
      return t;
    }

    internal static Tweener vector2_tween(object target, DOGetter<Vector2> getter, DOSetter<Vector2> setter,
        Vector2 endValue, float duration, bool snapping) {
      ValueTweener<Vector2> t = new ValueTweener<Vector2>(getter, setter, endValue, duration, Vector2Ops.instance);
      t.target_obj = target;
      t.snapping = snapping;
      return t;
    }

    internal static Tweener vector3_tween(object target, DOGetter<Vector3> getter, DOSetter<Vector3> setter,
        Vector3 endValue, float duration, bool snapping) {
      ValueTweener<Vector3> t = new ValueTweener<Vector3>(getter, setter, endValue, duration, Vector3Ops.instance);
      t.target_obj = target;
      t.snapping = snapping;
      return t;
    }

    // A tween driven by its own start capture and apply (eased progress, linear progress).
    internal static Tweener custom_tween(object target, float duration, Action capture, Action<float, float> apply) {
      CustomTweener t = new CustomTweener(duration, capture, apply);
      t.target_obj = target;
      t.ease_type = Ease.Linear;
      return t;
    }

    // Turns the transform by the given angles about its own axes, on top of where it starts.
    static Tweener axis_add_tween(Transform target, Vector3 by, float duration) {
      Quaternion start = Quaternion.identity;
      CustomTweener t = new CustomTweener(duration, () => start = target.localRotation,
          (e, _) => target.localRotation = start * Quaternion.Euler(Vector3Ops.instance.scale(by, e)));
      t.target_obj = target;
      return t;
    }

    // Moves each end angle by whole turns so that it lies within 180 degrees of the start angle.
    static Vector3 shortest_angles(Vector3 start, Vector3 end) {
      return new Vector3(start.x + wrap_angle(end.x - start.x), start.y + wrap_angle(end.y - start.y),
          start.z + wrap_angle(end.z - start.z));
    }

    static float wrap_angle(float d) {
      d %= 360f;
      if (d > 180f) d -= 360f;
      if (d < -180f) d += 360f;
      return d;
    }

    // 0 at t = 0 and t = 1; vibrato half-swings in between, shrinking linearly, the backward
    // ones scaled by elasticity.
    static float punch_wave(float t, int vibrato, float elasticity) {
      if (t <= 0f || t >= 1f) return 0f;
      float s = (float)Math.Sin(Math.PI * Math.Max(1, vibrato) * t);
      if (s < 0f) s *= Mathf.Clamp01(elasticity);
      return s * (1f - t);
    }

    // Offsets from the start: zero first and last, with the shakes between them; each shake
    // turns about half a circle from the last, give or take randomness degrees.
    static Vector3[] shake_points(float duration, float strength, int vibrato, float randomness, bool fade_out) {
      int n = Math.Max(1, (int)Math.Round(vibrato * duration));
      System.Random random = DOTween.next_random();
      Vector3[] points = new Vector3[n + 2];
      double angle = random.NextDouble() * 360.0;
      for (int i = 0; i < n; i++) {
        if (i > 0) angle += 180.0 + (random.NextDouble() * 2.0 - 1.0) * randomness;
        float size = fade_out ? strength * (n - i) / n : strength;
        double rad = angle * Math.PI / 180.0;
        points[i + 1] = new Vector3((float)Math.Cos(rad) * size, (float)Math.Sin(rad) * size, 0f);
      }
      return points;
    }
  }
}
