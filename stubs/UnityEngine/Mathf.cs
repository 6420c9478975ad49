// Stand-in for UnityEngine.Mathf: float maths helpers with Unity's names and rounding rules
// (RoundToInt rounds half to even, as Unity's does).
using System;

namespace UnityEngine {
  public static class Mathf {
    public static float Abs(float f) { return Math.Abs(f); }
    public static float Min(float a, float b) { return a < b ? a : b; }
    public static int Min(int a, int b) { return a < b ? a : b; }
    public static float Max(float a, float b) { return a > b ? a : b; }
    public static int Max(int a, int b) { return a > b ? a : b; }

    public static float Clamp(float value, float min, float max) {
      return value < min ? min : value > max ? max : value;
    }

    public static int Clamp(int value, int min, int max) {
      return value < min ? min : value > max ? max : value;
    }

    public static float Clamp01(float value) { return Clamp(value, 0f, 1f); }

    public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
    public static float LerpUnclamped(float a, float b, float t) { return a + (b - a) * t; }

    public static float SmoothStep(float from, float to, float t) {
      t = Clamp01(t);
      t = -2f * t * t * t + 3f * t * t;
      return to * t + from * (1f - t);
    }

    public static float Sign(float f) { return f >= 0f ? 1f : -1f; }
    public static float Sin(float f) { return (float)Math.Sin(f); }
    public static float Ceil(float f) { return (float)Math.Ceiling(f); }
    public static int FloorToInt(float f) { return (int)Math.Floor(f); }
    public static int CeilToInt(float f) { return (int)Math.Ceiling(f); }
    public static int RoundToInt(float f) { return (int)Math.Round(f); }
  }
}
