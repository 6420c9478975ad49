// Stand-in for TouchKit's TouchKit: the registry of gesture recognizers. With no touch screen,
// the host feeds whole swipes through the own feed_swipe entry.
using System.Collections.Generic;
using UnityEngine;

public static class TouchKit {
  // Own setting: screen pixels per centimetre, used to measure swipe distances.
  public static float pixels_per_cm = 160f / 2.54f;

  static readonly List<TKAbstractGestureRecognizer> recognizers = new List<TKAbstractGestureRecognizer>();

  static TouchKit() {
    EngineLoop.on_reset += () => recognizers.Clear();
  }

  public static void addGestureRecognizer(TKAbstractGestureRecognizer recognizer) {
    if (recognizer != null && !recognizers.Contains(recognizer)) recognizers.Add(recognizer);
  }

  public static void removeGestureRecognizer(TKAbstractGestureRecognizer recognizer) {
    if (recognizer != null) recognizers.Remove(recognizer);
  }

  // Own hook: a one-finger swipe from start to end (screen pixels). Offers it to every
  // registered recognizer; returns how many recognized it.
  public static int feed_swipe(Vector2 start, Vector2 end) {
    int recognized = 0;
    foreach (var recognizer in recognizers.ToArray()) {
      if (recognizers.Contains(recognizer) && recognizer.try_swipe(start, end)) recognized++;
    }
    return recognized;
  }
}
