// Stand-in for UnityEngine.Quaternion: a unit quaternion rotation. Euler angles are in degrees
// and applied in Unity's order (z, then x, then y); eulerAngles gives them back in [0, 360).
using System;
using System.Globalization;

namespace UnityEngine {
  public struct Quaternion : IEquatable<Quaternion> {
    public float x;
    public float y;
    public float z;
    public float w;

    public Quaternion(float x, float y, float z, float w) {
      this.x = x;
      this.y = y;
      this.z = z;
      this.w = w;
    }

    public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

    public static Quaternion AngleAxis(float angle, Vector3 axis) {
      Vector3 n = axis.normalized;
      double half = angle * Math.PI / 360.0;
      float s = (float)Math.Sin(half);
      return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
    }

    public static Quaternion Euler(float x, float y, float z) {
      return AngleAxis(y, Vector3.up) * AngleAxis(x, Vector3.right) * AngleAxis(z, Vector3.forward);
    }

    public static Quaternion Euler(Vector3 euler) {
      return Euler(euler.x, euler.y, euler.z);
    }

    public Vector3 eulerAngles {
      get {
        // Rotation matrix entries needed to undo R = Ry * Rx * Rz.
        float m01 = 2f * (x * y - w * z);
        float m02 = 2f * (x * z + w * y);
        float m10 = 2f * (x * y + w * z);
        float m11 = 1f - 2f * (x * x + z * z);
        float m12 = 2f * (y * z - w * x);
        float m20 = 2f * (x * z - w * y);
        float m22 = 1f - 2f * (x * x + y * y);
        float m00 = 1f - 2f * (y * y + z * z);
        double ex, ey, ez;
        double sx = -m12;
        if (sx >= 0.99999) {
          ex = Math.PI / 2;
          ey = Math.Atan2(-m20, m00);
          ez = 0;
        } else if (sx <= -0.99999) {
          ex = -Math.PI / 2;
          ey = Math.Atan2(-m20, m00);
          ez = 0;
        } else {
          ex = Math.Asin(sx);
          ey = Math.Atan2(m02, m22);
          ez = Math.Atan2(m10, m11);
        }
        return new Vector3(wrap(ex), wrap(ey), wrap(ez));
      }
      set {
        this = Euler(value);
      }
    }

    static float wrap(double radians) {
      double deg = radians * 180.0 / Math.PI;
      deg %= 360.0;
      if (deg < 0) deg += 360.0;
      if (deg >= 359.9999 || deg == 0) deg = 0;
      return (float)deg;
    }

    public static Quaternion Inverse(Quaternion q) {
      float n = q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w;
      if (n <= 0f) return identity;
      return new Quaternion(-q.x / n, -q.y / n, -q.z / n, q.w / n);
    }

    public static float Dot(Quaternion a, Quaternion b) {
      return a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) {
      return new Quaternion(
          a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
          a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
          a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
          a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    }

    public static Vector3 operator *(Quaternion q, Vector3 v) {
      // v' = v + 2w (u x v) + 2 u x (u x v), with u the vector part.
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = 2f * Vector3.Cross(u, v);
      return v + q.w * t + Vector3.Cross(u, t);
    }

    public static bool operator ==(Quaternion a, Quaternion b) {
      return Dot(a, b) > 0.999999f;
    }

    public static bool operator !=(Quaternion a, Quaternion b) {
      return !(a == b);
    }

    public bool Equals(Quaternion other) { return x.Equals(other.x) && y.Equals(other.y) && z.Equals(other.z) && w.Equals(other.w); }
    public override bool Equals(object other) { return other is Quaternion && Equals((Quaternion)other); }
    public override int GetHashCode() { return x.GetHashCode() ^ (y.GetHashCode() << 2) ^ (z.GetHashCode() >> 2) ^ (w.GetHashCode() >> 1); }

    public override string ToString() {
      return string.Format(CultureInfo.InvariantCulture, "({0:F5}, {1:F5}, {2:F5}, {3:F5})", x, y, z, w);
    }
  }
}
