// Stand-in for UnityEngine.Object: the base of every engine object. A destroyed object compares
// equal to null and is false as a bool; Instantiate deep-copies (see Cloning.cs); Destroy waits
// for the end of the frame, DestroyImmediate acts at once; FindObjectOfType(s) searches the
// components (or GameObjects) of active scene objects.
using System.Collections.Generic;

namespace UnityEngine {
  public class Object {
    internal bool is_destroyed;
    string own_name = "";

    public string name {
      get { return read_name(); }
      set { write_name(value); }
    }

    internal virtual string read_name() { return own_name; }
    internal virtual void write_name(string value) { own_name = value ?? ""; }

    public static bool operator ==(Object a, Object b) {
      bool a_null = (object)a == null || a.is_destroyed;
      bool b_null = (object)b == null || b.is_destroyed;
      if (a_null || b_null) return a_null && b_null;
      return ReferenceEquals(a, b);
    }

    public static bool operator !=(Object a, Object b) {
      return !(a == b);
    }

    public static implicit operator bool(Object o) {
      return (object)o != null && !o.is_destroyed;
    }

    public override bool Equals(object other) {
      if (other == null) return this == null;
      Object o = other as Object;
      return (object)o != null && this == o;
    }

    public override int GetHashCode() {
      return base.GetHashCode();
    }

    public override string ToString() {
      return name + " (" + GetType().FullName + ")";
    }

    internal Object shallow_copy() {
      Object copy = (Object)MemberwiseClone();
      copy.is_destroyed = false;
      return copy;
    }

    // --- Instantiate ---

    public static Object Instantiate(Object original) {
      return Cloning.instantiate(original, null, false, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Transform parent) {
      return Cloning.instantiate(original, parent, false, false, Vector3.zero, Quaternion.identity);
    }

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation, Transform parent) {
      return Cloning.instantiate(original, parent, true, true, position, rotation);
    }

    public static T Instantiate<T>(T original) where T : Object {
      return (T)Instantiate((Object)original);
    }

    public static T Instantiate<T>(T original, Transform parent) where T : Object {
      return (T)Instantiate((Object)original, parent);
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
      return (T)Instantiate((Object)original, position, rotation, parent);
    }

    // --- Destroy ---

    public static void Destroy(Object obj, float t = 0f) {
      if ((object)obj == null || obj.is_destroyed) return;
      EngineLoop.schedule_destroy(obj, t);
    }

    public static void DestroyImmediate(Object obj) {
      if ((object)obj == null || obj.is_destroyed) return;
      EngineLoop.destroy_now(obj);
    }

    // --- Find ---

    public static T FindObjectOfType<T>() where T : Object {
      foreach (Object o in EngineLoop.find_objects(typeof(T))) return (T)o;
      return null;
    }

    public static T[] FindObjectsOfType<T>() where T : Object {
      List<T> found = new List<T>();
      foreach (Object o in EngineLoop.find_objects(typeof(T))) found.Add((T)o);
      return found.ToArray();
    }
  }
}
