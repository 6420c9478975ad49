// Stand-in for UnityEngine.Rect (an axis-aligned 2D rectangle, y up) and UnityEngine.Bounds (an
// axis-aligned 3D box by centre and size).
using System;
using System.Globalization;

namespace UnityEngine {
  public struct Rect : IEquatable<Rect> {
    float x_min;
    float y_min;
    float w;
    float h;

    public Rect(float x, float y, float width, float height) {
      x_min = x;
      y_min = y;
      w = width;
      h = height;
    }

    public Rect(Vector2 position, Vector2 size) : this(position.x, position.y, size.x, size.y) {
    }

    /// <summary>
    /// This Rect has no x property, unlike Unity's. Setting xMin moves the left edge and changes
    /// width so that xMax stays put, whereas y moves the rectangle without resizing it.
    /// </summary>
    public float y { get { return y_min; } set { y_min = value; } }
    public float width { get { return w; } set { w = value; } }
    public float height { get { return h; } set { h = value; } }

    public float xMin {
      get { return x_min; }
      set { float old_max = xMax; x_min = value; w = old_max - x_min; }
    }

    public float yMin {
      get { return y_min; }
      set { float old_max = yMax; y_min = value; h = old_max - y_min; }
    }

    public float xMax {
      get { return x_min + w; }
      set { w = value - x_min; }
    }

    public float yMax {
      get { return y_min + h; }
      set { h = value - y_min; }
    }

    public Vector2 size {
      get { return new Vector2(w, h); }
      set { w = value.x; h = value.y; }
    }

    public Vector2 center {
      get { return new Vector2(x_min + w / 2f, y_min + h / 2f); }
      set { x_min = value.x - w / 2f; y_min = value.y - h / 2f; }
    }

    public Vector2 min { get { return new Vector2(xMin, yMin); } }

    public bool Contains(Vector2 point) {
      return point.x >= xMin && point.x < xMax && point.y >= yMin && point.y < yMax;
    }

    public static bool operator ==(Rect a, Rect b) {
      return a.x_min == b.x_min && a.y_min == b.y_min && a.w == b.w && a.h == b.h;
    }

    public static bool operator !=(Rect a, Rect b) { return !(a == b); }

    public bool Equals(Rect other) { return this == other; }
    public override bool Equals(object other) { return other is Rect && this == (Rect)other; }
    public override int GetHashCode() { return x_min.GetHashCode() ^ (w.GetHashCode() << 2) ^ (y_min.GetHashCode() >> 2) ^ (h.GetHashCode() >> 1); }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "(x:{0:F2}, y:{1:F2}, width:{2:F2}, height:{3:F2})", x_min, y_min, w, h);
    }
  }

  public struct Bounds {
    Vector3 center_value;
    Vector3 extents_value;

    public Bounds(Vector3 center, Vector3 size) {
      center_value = center;
      extents_value = size * 0.5f;
    }

    public Vector3 center { get { return center_value; } set { center_value = value; } }
    public Vector3 size { get { return extents_value * 2f; } set { extents_value = value * 0.5f; } }
    public Vector3 min { get { return center_value - extents_value; } }
    public Vector3 max { get { return center_value + extents_value; } }

    public void SetMinMax(Vector3 min, Vector3 max) {
      extents_value = (max - min) * 0.5f;
      center_value = min + extents_value;
    }

    public void Encapsulate(Vector3 point) {
      Vector3 lo = min, hi = max;
      SetMinMax(
          new Vector3(Math.Min(lo.x, point.x), Math.Min(lo.y, point.y), Math.Min(lo.z, point.z)),
          new Vector3(Math.Max(hi.x, point.x), Math.Max(hi.y, point.y), Math.Max(hi.z, point.z)));
    }

    public void Encapsulate(Bounds bounds) {
      Encapsulate(bounds.min);
      Encapsulate(bounds.max);
    }

    public override string ToString() {
      return "Center: " + center_value + ", Extents: " + extents_value;
    }
  }
}

namespace UnityEngine {
  // Stand-in for UnityEngine.RectOffset: padding on the four sides of a rectangle.
  [System.Serializable]
  public class RectOffset {
    public int left { get; set; }
    public int right { get; set; }
    public int top { get; set; }
    public int bottom { get; set; }

    public RectOffset() {
    }

    public RectOffset(int left, int right, int top, int bottom) {
      this.left = left;
      this.right = right;
      this.top = top;
      this.bottom = bottom;
    }
  }
}
