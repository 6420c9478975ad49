// Stand-in for UnityEngine.Random: one shared generator.
using System;

namespace UnityEngine {
  public static class Random {
    static System.Random generator = new System.Random();

    public static float value {
      // Never returns exactly 1 because NextDouble is below 1, unlike Unity, whose Random.value
      // can return 1.
      get { return (float)generator.NextDouble(); }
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
