// Stand-in for TouchKit's TKSwipeRecognizer: recognizes a one-finger swipe in one of the
// wanted directions that covers at least a minimum distance, and raises gestureRecognizedEvent.
using System;
using UnityEngine;

public class TKSwipeRecognizer : TKAbstractGestureRecognizer {
  public event Action<TKSwipeRecognizer> gestureRecognizedEvent;

  readonly TKSwipeDirection swipes_to_detect;
  readonly float minimum_distance_cm;
  readonly int touches_required;

  public TKSwipeRecognizer(TKSwipeDirection swipesToDetect, float minimumDistanceCm, int touchesRequired) {
    swipes_to_detect = swipesToDetect;
    minimum_distance_cm = minimumDistanceCm;
    touches_required = touchesRequired;
  }

  /// <summary>
  /// Own entry, handed a finished swipe as two points by TouchKit.feed_swipe, whereas TouchKit
  /// itself recognizes swipes from live touch updates.
  /// </summary>
  internal override bool try_swipe(Vector2 start, Vector2 end) {
    if (touches_required != 1 || !starts_inside(start)) return false;
    float dx = end.x - start.x, dy = end.y - start.y;
    float distance_cm = (float)Math.Sqrt(dx * dx + dy * dy) / TouchKit.pixels_per_cm;
    if (distance_cm < minimum_distance_cm) return false;
    TKSwipeDirection direction;
    if (Math.Abs(dx) >= Math.Abs(dy)) direction = dx > 0 ? TKSwipeDirection.Right : TKSwipeDirection.Left;
    else direction = dy > 0 ? TKSwipeDirection.Up : TKSwipeDirection.Down;
    if ((swipes_to_detect & direction) == 0) return false;
    gestureRecognizedEvent?.Invoke(this);
    return true;
  }
}
