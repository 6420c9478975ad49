// Stand-in for TouchKit's TKAbstractGestureRecognizer: the base of gesture recognizers that
// TouchKit keeps; a gesture counts only if it starts inside boundaryFrame (anywhere when unset).
using UnityEngine;

public abstract class TKAbstractGestureRecognizer {
  public TKRect? boundaryFrame;

  internal bool starts_inside(Vector2 point) {
    return !boundaryFrame.HasValue || boundaryFrame.Value.contains(point);
  }

  // Called by TouchKit.feed_swipe; returns true when this recognizer recognized the swipe.
  internal abstract bool try_swipe(Vector2 start, Vector2 end);
}
