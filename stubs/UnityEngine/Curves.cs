// Stand-in for UnityEngine.AnimationCurve/Keyframe (cubic Hermite between keys using their
// tangents, clamped before the first and after the last key) and Gradient/GradientColorKey/
// GradientAlphaKey (colour and alpha interpolated linearly between keys).
using System;

namespace UnityEngine {
  public struct Keyframe {
    public float time;
    public float value;
    public float inTangent;
    public float outTangent;

    public Keyframe(float time, float value) : this(time, value, 0f, 0f) {
    }

    public Keyframe(float time, float value, float inTangent, float outTangent) {
      this.time = time;
      this.value = value;
      this.inTangent = inTangent;
      this.outTangent = outTangent;
    }
  }

  [Serializable]
  public class AnimationCurve {
    Keyframe[] key_list;

    public AnimationCurve(params Keyframe[] keys) {
      this.keys = keys;
    }

    public AnimationCurve() : this(new Keyframe[0]) {
    }

    public Keyframe[] keys {
      get { return (Keyframe[])key_list.Clone(); }
      set {
        key_list = value == null ? new Keyframe[0] : (Keyframe[])value.Clone();
        Array.Sort(key_list, (a, b) => a.time.CompareTo(b.time));
      }
    }

    public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd) {
      float slope = timeEnd == timeStart ? 0f : (valueEnd - valueStart) / (timeEnd - timeStart);
      return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
    }

    public float Evaluate(float time) {
      if (key_list.Length == 0) return 0f;
      if (time <= key_list[0].time) return key_list[0].value;
      Keyframe last = key_list[key_list.Length - 1];
      if (time >= last.time) return last.value;
      for (int i = 0; i < key_list.Length - 1; i++) {
        Keyframe k0 = key_list[i], k1 = key_list[i + 1];
        if (time > k1.time) continue;
        float dt = k1.time - k0.time;
        if (dt <= 0f) return k1.value;
        float s = (time - k0.time) / dt;
        float s2 = s * s, s3 = s2 * s;
        return (2f * s3 - 3f * s2 + 1f) * k0.value + (s3 - 2f * s2 + s) * dt * k0.outTangent
            + (-2f * s3 + 3f * s2) * k1.value + (s3 - s2) * dt * k1.inTangent;
      }
      return last.value;
    }
  }

  public struct GradientColorKey {
    public Color color;
    public float time;

    public GradientColorKey(Color col, float time) {
      color = col;
      this.time = time;
    }
  }

  public struct GradientAlphaKey {
    public float alpha;
    public float time;

    public GradientAlphaKey(float alpha, float time) {
      this.alpha = alpha;
      this.time = time;
    }
  }

  [Serializable]
  public class Gradient {
    /// <summary>
    /// Nothing in this class replaces these default keys, so Evaluate gives opaque white for every
    /// time unless the fields are filled from outside it. Unity's Gradient takes its keys through
    /// SetKeys, colorKeys and alphaKeys.
    /// </summary>
    GradientColorKey[] color_keys = { new GradientColorKey(Color.white, 0f), new GradientColorKey(Color.white, 1f) };
    GradientAlphaKey[] alpha_keys = { new GradientAlphaKey(1f, 0f), new GradientAlphaKey(1f, 1f) };

    public Color Evaluate(float time) {
      Color c = Color.white;
      if (color_keys.Length > 0) {
        c = color_keys[color_keys.Length - 1].color;
        if (time <= color_keys[0].time) c = color_keys[0].color;
        else {
          for (int i = 0; i < color_keys.Length - 1; i++) {
            GradientColorKey k0 = color_keys[i], k1 = color_keys[i + 1];
            if (time > k1.time) continue;
            float span = k1.time - k0.time;
            c = Color.Lerp(k0.color, k1.color, span <= 0f ? 1f : (time - k0.time) / span);
            break;
          }
        }
      }
      float alpha = 1f;
      if (alpha_keys.Length > 0) {
        alpha = alpha_keys[alpha_keys.Length - 1].alpha;
        if (time <= alpha_keys[0].time) alpha = alpha_keys[0].alpha;
        else {
          for (int i = 0; i < alpha_keys.Length - 1; i++) {
            GradientAlphaKey k0 = alpha_keys[i], k1 = alpha_keys[i + 1];
            if (time > k1.time) continue;
            float span = k1.time - k0.time;
            alpha = Mathf.Lerp(k0.alpha, k1.alpha, span <= 0f ? 1f : (time - k0.time) / span);
            break;
          }
        }
      }
      c.a = alpha;
      return c;
    }
  }
}
