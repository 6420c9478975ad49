// Stand-in for DOTween's Tween, Tweener and Sequence: a tween waits out its delay, captures its
// start value when it starts (or at once for From), then moves its value over time with its ease
// and loops, and calls OnComplete at the end. Driven by DOTween's own list (see DOTween.cs).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening {
  public abstract class Tween {
    public float easeOvershootOrAmplitude = 1.70158f;

    internal object target_obj;
    internal float delay;
    internal float duration;
    internal int loops = 1;
    internal LoopType loop_type = LoopType.Restart;
    internal Ease ease_type = Ease.OutQuad;
    internal AnimationCurve ease_curve;
    internal bool use_curve;
    internal bool independent_update;
    internal bool is_relative;
    internal bool speed_based;
    internal TweenCallback on_complete;

    internal bool is_active = true;
    internal bool is_playing = true;
    internal bool is_started;
    internal bool is_completed;
    internal Sequence parent_seq;
    internal float delay_elapsed;
    internal float elapsed;

    internal Tween() {
      DOTween.add_tween(this);
    }

    public void Kill(bool complete = false) {
      if (!is_active || parent_seq != null) return;
      if (complete) complete_now();
      kill_quietly();
    }

    public void Complete() {
      complete_now();
    }

    public CustomYieldInstruction WaitForCompletion() {
      return new TweenCompletionWait(this);
    }

    internal float full_duration() {
      return loops < 0 ? float.PositiveInfinity : duration * loops;
    }

    internal bool target_is_destroyed() {
      UnityEngine.Object unity_target = target_obj as UnityEngine.Object;
      return !ReferenceEquals(unity_target, null) && unity_target == null;
    }

    internal void start_up() {
      is_started = true;
      capture_start();
    }

    // One frame for a tween that is not nested in a sequence.
    internal void advance(float dt) {
      if (!is_active || !is_playing || is_completed || parent_seq != null) return;
      if (target_is_destroyed()) {
        kill_quietly();
        return;
      }
      if (delay_elapsed < delay) {
        delay_elapsed += dt;
        if (delay_elapsed < delay) return;
        dt = delay_elapsed - delay;
        delay_elapsed = delay;
      }
      if (!is_started) start_up();
      set_elapsed(elapsed + dt);
    }

    internal void set_elapsed(float t) {
      float full = full_duration();
      if (t >= full) {
        elapsed = full;
        render(full);
        finish();
      } else {
        elapsed = Math.Max(0f, t);
        render(elapsed);
      }
    }

    internal void render(float t) {
      int idx;
      float progress;
      if (duration <= 0f) {
        idx = loops < 0 ? 0 : loops - 1;
        progress = 1f;
      } else {
        idx = (int)(t / duration);
        if (loops >= 0 && idx >= loops) {
          idx = loops - 1;
          progress = 1f;
        } else {
          progress = (t - idx * duration) / duration;
        }
      }
      apply_at(Math.Max(0, idx), progress);
    }

    internal float loop_progress(int idx, float progress) {
      bool backward = loop_type == LoopType.Yoyo && idx % 2 == 1;
      return backward ? 1f - progress : progress;
    }

    internal float eased(float t) {
      if (use_curve) return ease_curve == null ? t : ease_curve.Evaluate(t);
      return EaseCurves.evaluate(ease_type, t, easeOvershootOrAmplitude);
    }

    internal void complete_now() {
      if (!is_active || is_completed || parent_seq != null) return;
      if (!is_started) start_up();
      delay_elapsed = delay;
      if (loops < 0) {
        // An endless tween ends where its current loop ends.
        int idx = duration > 0f ? (int)(elapsed / duration) : 0;
        elapsed = (idx + 1) * duration;
        apply_at(idx, 1f);
        finish();
      } else {
        set_elapsed(full_duration());
      }
    }

    internal void go_to(float to, bool and_play) {
      if (!is_active || parent_seq != null) return;
      if (!is_started) start_up();
      delay_elapsed = delay;
      is_completed = false;
      set_elapsed(Math.Max(0f, to));
      if (is_active && !is_completed) is_playing = and_play;
    }

    internal void finish() {
      is_completed = true;
      is_playing = false;
      DOTween.invoke_safely(on_complete);
      if (parent_seq == null) kill_quietly();
    }

    internal virtual void kill_quietly() {
      is_active = false;
      is_playing = false;
    }

    internal abstract void capture_start();

    // Shows the tween at the given loop and linear progress (0..1) within that loop.
    internal abstract void apply_at(int idx, float progress);
  }

  public abstract class Tweener : Tween {
    internal abstract void apply_from();
  }

  // Tweens a value of type T from its start to an end value through a getter and a setter.
  internal sealed class ValueTweener<T> : Tweener {
    readonly DOGetter<T> getter;
    readonly DOSetter<T> setter;
    readonly ValueOps<T> ops;
    readonly T given_end;
    readonly Func<T, T, T> adjust_end;
    T start_value;
    T end_value;
    bool from_applied;
    internal bool snapping;

    internal ValueTweener(DOGetter<T> getter, DOSetter<T> setter, T end_value, float duration,
        ValueOps<T> ops, Func<T, T, T> adjust_end = null) {
      this.getter = getter;
      this.setter = setter;
      this.ops = ops;
      this.given_end = end_value;
      this.end_value = end_value;
      this.duration = duration;
      this.adjust_end = adjust_end;
    }

    internal override void apply_from() {
      if (is_started || from_applied) return;
      from_applied = true;
      end_value = getter();
      start_value = is_relative ? ops.add(end_value, given_end) : given_end;
      set_value(start_value);
    }

    internal override void capture_start() {
      if (!from_applied) {
        start_value = getter();
        end_value = is_relative ? ops.add(start_value, given_end) : given_end;
      }
      if (adjust_end != null) end_value = adjust_end(start_value, end_value);
      if (speed_based) {
        float speed = duration;
        duration = speed > 0f ? ops.distance(start_value, end_value) / speed : 0f;
      }
    }

    internal override void apply_at(int idx, float progress) {
      T value = ops.lerp(start_value, end_value, eased(loop_progress(idx, progress)));
      if (loop_type == LoopType.Incremental && idx > 0) {
        value = ops.add(value, ops.scale(ops.sub(end_value, start_value), idx));
      }
      set_value(value);
    }

    void set_value(T value) {
      setter(snapping ? ops.round(value) : value);
    }
  }

  // A tween whose values come from its own functions: punch, shake, gradient, axis rotation.
  internal sealed class CustomTweener : Tweener {
    readonly Action capture;
    readonly Action<float, float> apply;

    // apply gets the eased and the linear progress of the current loop.
    internal CustomTweener(float duration, Action capture, Action<float, float> apply) {
      this.duration = duration;
      this.capture = capture;
      this.apply = apply;
    }

    internal override void apply_from() {}

    internal override void capture_start() {
      if (capture != null) capture();
    }

    internal override void apply_at(int idx, float progress) {
      float linear = loop_progress(idx, progress);
      apply(eased(linear), linear);
    }
  }

  public sealed class Sequence : Tween {
    sealed class Item {
      internal Tween tween;
      internal float start;
      internal float span;
      internal bool at_end;
    }

    readonly List<Item> items = new List<Item>();
    int seq_loop;
    float seq_pos;

    internal Sequence() {
      ease_type = Ease.Linear;
    }

    public Sequence Append(Tween t) {
      if (t == null || !t.is_active || t.parent_seq != null || t == this || is_started) return this;
      t.parent_seq = this;
      if (t.loops < 0) t.loops = 1;
      Item item = new Item { tween = t, start = duration, span = t.delay + t.full_duration() };
      items.Add(item);
      duration += item.span;
      return this;
    }

    internal override void capture_start() {}

    internal override void apply_at(int idx, float progress) {
      float p = duration * eased(loop_progress(idx, progress));
      if (idx < seq_loop) {
        move_to(0f);
        seq_loop = 0;
      }
      while (seq_loop < idx) {
        bool backward = loop_type == LoopType.Yoyo && seq_loop % 2 == 1;
        move_to(backward ? 0f : duration);
        seq_loop++;
        if (loop_type != LoopType.Yoyo) move_to(0f);
      }
      move_to(p);
    }

    internal override void kill_quietly() {
      base.kill_quietly();
      foreach (Item item in items) item.tween.kill_quietly();
    }

    void move_to(float p) {
      if (p >= seq_pos) {
        for (int i = 0; i < items.Count; i++) {
          Item item = items[i];
          if (item.start > p) continue;
          if (item.at_end && item.start + item.span <= seq_pos) continue;
          set_item(item, Math.Min(p - item.start, item.span), true);
        }
      } else {
        for (int i = items.Count - 1; i >= 0; i--) {
          Item item = items[i];
          if (item.start + item.span < p) continue;
          if (item.start >= seq_pos) continue;
          set_item(item, Math.Max(p - item.start, 0f), false);
        }
      }
      seq_pos = p;
    }

    void set_item(Item item, float local, bool forward) {
      Tween t = item.tween;
      if (!t.is_active) return;
      if (t.target_is_destroyed()) {
        t.kill_quietly();
        return;
      }
      float inner = local - t.delay;
      if (inner < 0f) {
        if (!t.is_started) return;
        inner = 0f;
      }
      if (!t.is_started) t.start_up();
      t.render(Math.Min(inner, t.full_duration()));
      if (local >= item.span) {
        if (!item.at_end && forward) {
          item.at_end = true;
          DOTween.invoke_safely(t.on_complete);
        }
      } else {
        item.at_end = false;
      }
    }
  }

  // The yield instruction of WaitForCompletion: waits while the tween is alive and not complete.
  internal sealed class TweenCompletionWait : CustomYieldInstruction {
    readonly Tween tween;

    internal TweenCompletionWait(Tween tween) {
      this.tween = tween;
    }

    public override bool keepWaiting {
      get { return tween.is_active && !tween.is_completed; }
    }
  }
}
