// Stand-in for UnityEngine.Transform: the hierarchy (parent, ordered children) and local
// position/rotation/scale. World values apply the parent chain simply:
// position = parent.position + parent.rotation * (parent.lossyScale (x) localPosition),
// rotation = parent.rotation * localRotation, lossyScale = parent.lossyScale (x) localScale.
// Enumerating a Transform walks a snapshot of its children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
  public class Transform : Component, IEnumerable {
    internal Transform parent_field;
    internal readonly List<Transform> children = new List<Transform>();
    internal Vector3 local_position_field = Vector3.zero;
    internal Quaternion local_rotation_field = Quaternion.identity;
    internal Vector3 local_scale_field = Vector3.one;
    bool has_changed = true;

    internal Transform() {
    }

    // --- Local values ---

    internal virtual Vector3 get_local_position() {
      return local_position_field;
    }

    internal virtual void set_local_position(Vector3 value) {
      local_position_field = value;
    }

    public Vector3 localPosition {
      get { return get_local_position(); }
      set { set_local_position(value); mark_changed(); }
    }

    public Quaternion localRotation {
      get { return local_rotation_field; }
      set { local_rotation_field = value; mark_changed(); }
    }

    public Vector3 localScale {
      get { return local_scale_field; }
      set { local_scale_field = value; mark_changed(); }
    }

    public Vector3 localEulerAngles {
      get { return local_rotation_field.eulerAngles; }
      set { localRotation = Quaternion.Euler(value); }
    }

    // --- World values ---

    public Vector3 position {
      get {
        if (parent_field == null) return localPosition;
        return parent_field.local_to_world(localPosition);
      }
      set {
        localPosition = parent_field == null ? value : parent_field.world_to_local(value);
      }
    }

    public Quaternion rotation {
      get {
        if (parent_field == null) return local_rotation_field;
        return parent_field.rotation * local_rotation_field;
      }
      set {
        localRotation = parent_field == null ? value : Quaternion.Inverse(parent_field.rotation) * value;
      }
    }

    public Vector3 eulerAngles {
      get { return rotation.eulerAngles; }
      set { rotation = Quaternion.Euler(value); }
    }

    public Vector3 lossyScale {
      get {
        if (parent_field == null) return local_scale_field;
        // Scales multiply per axis and ignore the parent's rotation, unlike Unity, which takes
        // lossyScale from the world matrix, so the results differ under a rotated parent with
        // uneven scale.
        return Vector3.Scale(parent_field.lossyScale, local_scale_field);
      }
    }

    // A point in this transform's local space to world space, and back.
    internal Vector3 local_to_world(Vector3 local) {
      return position + rotation * Vector3.Scale(lossyScale, local);
    }

    internal Vector3 world_to_local(Vector3 world) {
      Vector3 unrotated = Quaternion.Inverse(rotation) * (world - position);
      return divide(unrotated, lossyScale);
    }

    static Vector3 divide(Vector3 v, Vector3 by) {
      return new Vector3(by.x == 0f ? 0f : v.x / by.x, by.y == 0f ? 0f : v.y / by.y, by.z == 0f ? 0f : v.z / by.z);
    }

    public bool hasChanged {
      get { return has_changed; }
      set { has_changed = value; }
    }

    internal void mark_changed() {
      has_changed = true;
      foreach (Transform child in children) child.mark_changed();
    }

    // --- Hierarchy ---

    public Transform parent {
      get { return parent_field; }
      set { SetParent(value, true); }
    }

    public void SetParent(Transform parent) {
      SetParent(parent, true);
    }

    public void SetParent(Transform parent, bool worldPositionStays) {
      if (is_destroyed) return;
      if (parent != null && parent.is_destroyed) parent = null;
      if (parent == parent_field) return;
      for (Transform t = parent; t != null; t = t.parent_field) {
        if (t == this) {
          Debug.LogError("SetParent: " + name + " cannot become a child of its own descendant");
          return;
        }
      }
      Vector3 world_position = position;
      Quaternion world_rotation = rotation;
      Vector3 world_scale = lossyScale;
      bool was_live = game_object.is_live;

      detach();
      parent_field = parent;
      if (parent != null) parent.children.Add(this);
      else EngineLoop.roots.Add(game_object);

      if (worldPositionStays) {
        position = world_position;
        rotation = world_rotation;
        // Keeps the world scale by dividing per axis, which ignores rotation as lossyScale does,
        // so under a rotated parent with uneven scale the kept scale can differ from Unity's.
        localScale = parent == null ? world_scale : divide(world_scale, parent.lossyScale);
      }
      mark_changed();
      if (was_live != game_object.is_live) EngineLoop.refresh_tree(game_object);
    }

    // Takes this transform out of its parent's children (or out of the scene roots).
    internal void detach() {
      if (parent_field != null) parent_field.children.Remove(this);
      else EngineLoop.roots.Remove(game_object);
      parent_field = null;
    }

    // Used when a RectTransform replaces the plain Transform of a GameObject.
    internal void take_place_of(Transform old) {
      parent_field = old.parent_field;
      if (parent_field != null) {
        parent_field.children[parent_field.children.IndexOf(old)] = this;
      }
      children.AddRange(old.children);
      foreach (Transform child in children) child.parent_field = this;
      old.children.Clear();
      old.parent_field = null;
      localPosition = old.localPosition;
      local_rotation_field = old.local_rotation_field;
      local_scale_field = old.local_scale_field;
    }

    // Copies the local pose (for Instantiate); RectTransform adds its layout values.
    internal virtual void copy_pose_from(Transform source) {
      local_position_field = source.local_position_field;
      local_rotation_field = source.local_rotation_field;
      local_scale_field = source.local_scale_field;
    }

    public Transform root {
      get {
        Transform t = this;
        while (t.parent_field != null) t = t.parent_field;
        return t;
      }
    }

    public int childCount {
      get { return children.Count; }
    }

    public Transform GetChild(int index) {
      if (index < 0 || index >= children.Count) {
        throw new UnityException("Transform child out of bounds");
      }
      return children[index];
    }

    // Finds a direct child by name, or a descendant by a relative "a/b" path; inactive ones too.
    public Transform Find(string n) {
      Transform current = this;
      foreach (string part in n.Split('/')) {
        if (part.Length == 0) continue;
        Transform next = null;
        foreach (Transform child in current.children) {
          if (child.game_object.name == part) { next = child; break; }
        }
        if (next == null) return null;
        current = next;
      }
      return current;
    }

    List<GameObject> root_list() {
      return EngineLoop.roots;
    }

    public int GetSiblingIndex() {
      if (parent_field != null) return parent_field.children.IndexOf(this);
      return root_list().IndexOf(game_object);
    }

    public void SetSiblingIndex(int index) {
      if (parent_field != null) {
        List<Transform> list = parent_field.children;
        list.Remove(this);
        list.Insert(Mathf.Clamp(index, 0, list.Count), this);
      } else {
        List<GameObject> list = root_list();
        list.Remove(game_object);
        list.Insert(Mathf.Clamp(index, 0, list.Count), game_object);
      }
    }

    public void SetAsFirstSibling() {
      SetSiblingIndex(0);
    }

    public void SetAsLastSibling() {
      SetSiblingIndex(int.MaxValue);
    }

    public IEnumerator GetEnumerator() {
      return children.ToArray().GetEnumerator();
    }
  }
}
