// Stand-in for UnityEngine.GameObject: a named node with a tag, a layer, an active flag, exactly
// one Transform (a RectTransform when created with typeof(RectTransform) or when one is added or
// required: it then replaces the plain Transform, keeping its place in the hierarchy) and a list
// of components. Lookups really search the live hierarchy. Own: create_prefab builds a template
// that lives outside the scene (no lifecycle, not found by scene searches) for Instantiate.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public sealed class GameObject : Object {
    internal readonly List<Component> components = new List<Component>();
    internal Transform transform_field;
    internal bool active_self = true;
    internal bool prefab_root;
    string tag_value = "Untagged";

    /// <summary>
    /// Any int is stored here without a check, while Unity accepts only layers 0 to 31 and reports
    /// an error for any other value.
    /// </summary>
    public int layer;

    public GameObject() : this("New Game Object") {
    }

    public GameObject(string name) : this(name, false, null) {
    }

    public GameObject(string name, params Type[] components) : this(name, false, components) {
    }

    internal GameObject(string name, bool as_prefab, Type[] component_types) {
      this.name = name;
      prefab_root = as_prefab;
      bool rect = false;
      if (component_types != null) {
        foreach (Type t in component_types) if (t == typeof(RectTransform)) rect = true;
      }
      Transform tr = rect ? new RectTransform() : new Transform();
      tr.game_object = this;
      transform_field = tr;
      components.Add(tr);
      EngineLoop.register_object(this);
      if (component_types != null) {
        foreach (Type t in component_types) {
          if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
        }
      }
    }

    // Own: a template root that stays outside the scene. Objects parented under it are part of
    // the template; none of them gets Awake/OnEnable/Update, and scene searches skip them.
    public static GameObject create_prefab(string name, params Type[] component_types) {
      return new GameObject(name, true, component_types);
    }

    // Own: true for a template made by create_prefab and everything under it.
    public bool is_prefab {
      get { return transform_field.root.gameObject.prefab_root; }
    }

    public Transform transform {
      get { return transform_field; }
    }

    public GameObject gameObject {
      get { return this; }
    }

    public string tag {
      get { return tag_value; }
      // Null or empty is stored as Untagged and every other string is kept unchecked, while Unity
      // throws for a tag that is not defined in its tag list.
      set { tag_value = string.IsNullOrEmpty(value) ? "Untagged" : value; }
    }

    public bool activeSelf {
      get { return active_self; }
    }

    public bool activeInHierarchy {
      get {
        Transform t = transform_field;
        while (t != null) {
          if (!t.game_object.active_self) return false;
          t = t.parent_field;
        }
        return true;
      }
    }

    // Active, in the scene (not a template) and not destroyed: what the player loop serves.
    internal bool is_live {
      get { return !is_destroyed && activeInHierarchy && !is_prefab; }
    }

    public void SetActive(bool value) {
      if (is_destroyed || active_self == value) return;
      active_self = value;
      EngineLoop.refresh_tree(this);
    }

    // --- Components ---

    public T AddComponent<T>() where T : Component {
      return (T)AddComponent(typeof(T));
    }

    public Component AddComponent(Type type) {
      if (type == null) throw new ArgumentNullException("type");
      if (!typeof(Component).IsAssignableFrom(type) || type.IsAbstract) {
        throw new ArgumentException("AddComponent: " + type.Name + " is not a concrete component type");
      }
      if (typeof(Transform).IsAssignableFrom(type)) {
        if (type == typeof(RectTransform) && !(transform_field is RectTransform)) replace_transform(new RectTransform());
        return transform_field;
      }
      foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
        foreach (Type needed in new Type[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
          if (needed != null && GetComponent(needed) == null) AddComponent(needed);
        }
      }
      Component c = (Component)Activator.CreateInstance(type, true);
      c.game_object = this;
      components.Add(c);
      EngineLoop.register_component(c);
      if (is_live) EngineLoop.refresh_component(c);
      return c;
    }

    void replace_transform(Transform fresh) {
      Transform old = transform_field;
      fresh.game_object = this;
      fresh.take_place_of(old);
      components[components.IndexOf(old)] = fresh;
      transform_field = fresh;
      old.is_destroyed = true;
    }

    public T GetComponent<T>() {
      foreach (Component c in components) {
        if (c is T found && !c.is_destroyed) return found;
      }
      return default(T);
    }

    public Component GetComponent(Type type) {
      foreach (Component c in components) {
        if (type.IsInstanceOfType(c) && !c.is_destroyed) return c;
      }
      return null;
    }

    public T[] GetComponents<T>() {
      List<T> found = new List<T>();
      collect(this, typeof(T), found);
      return found.ToArray();
    }

    public T GetComponentInChildren<T>() {
      return GetComponentInChildren<T>(false);
    }

    public T GetComponentInChildren<T>(bool includeInactive) {
      Component c = find_in_children(this, typeof(T), includeInactive);
      return c == null ? default(T) : (T)(object)c;
    }

    public T[] GetComponentsInChildren<T>() {
      return GetComponentsInChildren<T>(false);
    }

    public T[] GetComponentsInChildren<T>(bool includeInactive) {
      List<T> found = new List<T>();
      collect_in_children(this, typeof(T), includeInactive, found);
      return found.ToArray();
    }

    public T GetComponentInParent<T>(bool includeInactive) {
      Component c = find_in_parent(this, typeof(T), includeInactive);
      return c == null ? default(T) : (T)(object)c;
    }

    internal static void collect<T>(GameObject go, Type type, List<T> into) {
      foreach (Component c in go.components) {
        if (!c.is_destroyed && type.IsInstanceOfType(c)) into.Add((T)(object)c);
      }
    }

    // The object it is called on is always searched, as Unity does; children switched off
    // (with their own) only with include_inactive.
    internal static Component find_in_children(GameObject go, Type type, bool include_inactive) {
      Component own = go.GetComponent(type);
      if (own != null) return own;
      foreach (Transform child in go.transform_field.children) {
        if (!include_inactive && !child.game_object.activeSelf) continue;
        Component c = find_in_children(child.game_object, type, include_inactive);
        if (c != null) return c;
      }
      return null;
    }

    internal static void collect_in_children<T>(GameObject go, Type type, bool include_inactive, List<T> into) {
      if (!include_inactive && !go.activeInHierarchy) return;
      collect(go, type, into);
      foreach (Transform child in go.transform_field.children) {
        collect_in_children(child.game_object, type, include_inactive, into);
      }
    }

    internal static Component find_in_parent(GameObject go, Type type, bool include_inactive) {
      for (Transform t = go.transform_field; t != null; t = t.parent_field) {
        if (!include_inactive && !t.game_object.activeInHierarchy) continue;
        Component c = t.game_object.GetComponent(type);
        if (c != null) return c;
      }
      return null;
    }

    // --- Messages ---

    public void SendMessage(string methodName, SendMessageOptions options) {
      SendMessage(methodName, null, options);
    }

    public void SendMessage(string methodName, object value, SendMessageOptions options) {
      bool received = false;
      if (activeInHierarchy && !is_destroyed) {
        foreach (Component c in components.ToArray()) {
          MonoBehaviour mb = c as MonoBehaviour;
          if (mb == null || mb.is_destroyed) continue;
          if (Messages.send(mb, methodName, value)) received = true;
        }
      }
      if (!received && options == SendMessageOptions.RequireReceiver) {
        Debug.LogError("SendMessage " + methodName + " has no receiver!");
      }
    }

    // --- Scene searches ---

    public static GameObject Find(string name) {
      if (string.IsNullOrEmpty(name)) return null;
      string[] parts = name.Trim('/').Split('/');
      bool from_root = name.StartsWith("/");
      foreach (GameObject go in EngineLoop.scene_objects()) {
        if (!go.activeInHierarchy) continue;
        if (matches_path(go, parts, from_root)) return go;
      }
      return null;
    }

    static bool matches_path(GameObject go, string[] parts, bool from_root) {
      Transform t = go.transform_field;
      for (int i = parts.Length - 1; i >= 0; i--) {
        if (t == null || t.game_object.name != parts[i]) return false;
        t = t.parent_field;
      }
      return !from_root || t == null;
    }

    /// <summary>
    /// The tag is compared as a plain string, so an undefined tag gives null here and an empty
    /// array from FindGameObjectsWithTag, while Unity throws for a tag that is not defined in its
    /// tag list.
    /// </summary>
    public static GameObject FindGameObjectWithTag(string tag) {
      foreach (GameObject go in EngineLoop.scene_objects()) {
        if (go.tag_value == tag && go.activeInHierarchy) return go;
      }
      return null;
    }

    public static GameObject[] FindGameObjectsWithTag(string tag) {
      List<GameObject> found = new List<GameObject>();
      foreach (GameObject go in EngineLoop.scene_objects()) {
        if (go.tag_value == tag && go.activeInHierarchy) found.Add(go);
      }
      return found.ToArray();
    }
  }

  public enum SendMessageOptions {
    RequireReceiver = 0,
    DontRequireReceiver = 1
  }
}
