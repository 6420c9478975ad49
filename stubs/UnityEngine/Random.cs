// Stand-in for UnityEngine.Random: one shared generator; Range(int, int) excludes max,
// Range(float, float) includes both ends; InitState reseeds it.
using System;

namespace UnityEngine {
  public static class Random {
    static System.Random generator = new System.Random();

    public static void InitState(int seed) {
      generator = new System.Random(seed);
    }

    public static float value {
      get { return (float)generator.NextDouble(); }
    }

    public static int Range(int minInclusive, int maxExclusive) {
      if (maxExclusive <= minInclusive) return minInclusive;
      return generator.Next(minInclusive, maxExclusive);
    }

    public static float Range(float minInclusive, float maxInclusive) {
      return minInclusive + (float)generator.NextDouble() * (maxInclusive - minInclusive);
    }

    public static Vector2 insideUnitCircle {
      get {
        double angle = generator.NextDouble() * 2.0 * Math.PI;
        double radius = Math.Sqrt(generator.NextDouble());
        return new Vector2((float)(Math.Cos(angle) * radius), (float)(Math.Sin(angle) * radius));
      }
    }
  }
}
