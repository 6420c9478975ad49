// Stand-in for TouchKit's TKRect: a screen-space rectangle (pixels, origin bottom left) that
// bounds where a gesture may start.
using UnityEngine;

public struct TKRect {
  public float x;
  public float y;
  public float width;
  public float height;

  public TKRect(float width, float height, Vector2 center) {
    this.width = width;
    this.height = height;
    x = center.x - width / 2f;
    y = center.y - height / 2f;
  }

  public bool contains(Vector2 point) {
    return point.x >= x && point.x <= x + width && point.y >= y && point.y <= y + height;
  }
}
