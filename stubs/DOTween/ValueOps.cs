// Stand-in for DOTween's value plugins and ease functions: the arithmetic a tween needs for each
// value type it moves (float, Vector2, Vector3), and the easing curves of the Ease members.
using System;
using UnityEngine;

namespace DG.Tweening {
  internal abstract class ValueOps<T> {
    internal abstract T lerp(T a, T b, float t);
    internal abstract T add(T a, T b);
    internal abstract T sub(T a, T b);
    internal abstract T scale(T a, float k);
    internal abstract float distance(T a, T b);
    internal abstract T round(T a);
  }

  internal sealed class FloatOps : ValueOps<float> {
    internal static readonly FloatOps instance = new FloatOps();
    internal override float lerp(float a, float b, float t) { return a + (b - a) * t; }
    internal override float add(float a, float b) { return a + b; }
    internal override float sub(float a, float b) { return a - b; }
    internal override float scale(float a, float k) { return a * k; }
    internal override float distance(float a, float b) { return Math.Abs(b - a); }
    internal override float round(float a) { return (float)Math.Round(a); }
  }

  internal sealed class Vector2Ops : ValueOps<Vector2> {
    internal static readonly Vector2Ops instance = new Vector2Ops();
    internal override Vector2 lerp(Vector2 a, Vector2 b, float t) {
      return new Vector2(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t);
    }
    internal override Vector2 add(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
    internal override Vector2 sub(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
    internal override Vector2 scale(Vector2 a, float k) { return new Vector2(a.x * k, a.y * k); }
    internal override float distance(Vector2 a, Vector2 b) {
      float dx = b.x - a.x, dy = b.y - a.y;
      return (float)Math.Sqrt(dx * dx + dy * dy);
    }
    internal override Vector2 round(Vector2 a) {
      return new Vector2((float)Math.Round(a.x), (float)Math.Round(a.y));
    }
  }

  internal sealed class Vector3Ops : ValueOps<Vector3> {
    internal static readonly Vector3Ops instance = new Vector3Ops();
    internal override Vector3 lerp(Vector3 a, Vector3 b, float t) {
      return new Vector3(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t);
    }
    internal override Vector3 add(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
    internal override Vector3 sub(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
    internal override Vector3 scale(Vector3 a, float k) { return new Vector3(a.x * k, a.y * k, a.z * k); }
    internal override float distance(Vector3 a, Vector3 b) {
      float dx = b.x - a.x, dy = b.y - a.y, dz = b.z - a.z;
      return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
    }
    internal override Vector3 round(Vector3 a) {
      return new Vector3((float)Math.Round(a.x), (float)Math.Round(a.y), (float)Math.Round(a.z));
    }
  }

  internal static class EaseCurves {
    // t runs 0..1; the result is 0 at t = 0 and 1 at t = 1 (Back overshoots in between).
    internal static float evaluate(Ease ease, float t, float overshoot) {
      switch (ease) {
        case Ease.Linear:
          return t;
        case Ease.InQuad:
          return t * t;
        case Ease.InOutQuad:
          return t < 0.5f ? 2f * t * t : 1f - 2f * (1f - t) * (1f - t);
        case Ease.InBack:
          return t * t * ((overshoot + 1f) * t - overshoot);
        case Ease.OutBack: {
          float u = t - 1f;
          return u * u * ((overshoot + 1f) * u + overshoot) + 1f;
        }
        // Any Ease other than the five handled above takes the OutQuad curve in this stub, while
        // DOTween computes each ease's own curve, so a sine ease follows a sine there.
        case Ease.OutQuad:
        default:
          return t * (2f - t);
      }
    }
  }
}
