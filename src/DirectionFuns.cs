/*
 * Maps a Direction to a unit vector with y up. Any value other than UP, DOWN or LEFT becomes (1,
 * 0).
 */
using UnityEngine;

public static class DirectionFuns {
  public static Vector2 ToVector2(this Direction dir) {
    if (dir == Direction.UP) {
      return new Vector2(0, 1);
    } else if (dir == Direction.DOWN) {
      return new Vector2(0, -1);
    } else if (dir == Direction.LEFT) {
      return new Vector2(-1, 0);
    } else {
      return new Vector2(1, 0);
    }
  }
}
