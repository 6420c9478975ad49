using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.UI;

namespace Host {
  /// <summary>
  /// Fills what the Unity editor would have saved in a scene or prefab: every serialized reference
  /// of a game component (public or [SerializeField] fields of an engine object type, lists and
  /// arrays of them, and those inside [Serializable] objects the code made) gets a blank
  /// placeholder named after its field. A GameObject, Transform or component field gets a child
  /// object of that name carrying the component (and what the code looks up beside it), filled in
  /// turn down to max_depth; a Sprite, AudioClip or Material a blank asset; a ScriptableObject a
  /// blank instance; a prefab field (`*_fab`, `*_prefab`) a template built once per prefab by
  /// Prefabs. Fields that already hold something are left as they are, so hand-written parts go
  /// in first.
  /// </summary>
  public class Filler {
    public const int max_depth = 6;
    const BindingFlags field_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    static readonly Assembly game = typeof(FabScene).Assembly;

    public AudioMixer mixer;
    public Prefabs prefabs;

    /// <summary>
    /// Components the code looks up on the object of a field (field.GetComponent&lt;T&gt;()), by field
    /// name, or by "Owner.field" where one owner's field differs.
    /// </summary>
    public readonly Dictionary<string, Type[]> extras = new Dictionary<string, Type[]>();

    /// <summary>
    /// Elements made for an empty list or array field, by field name ("Owner.field" first);
    /// default_count otherwise.
    /// </summary>
    public readonly Dictionary<string, int> counts = new Dictionary<string, int>();
    public int default_count = 5;

    /// <summary>
    /// Fields whose placeholder sits in a frame of its own (named field_frame, with these
    /// components), by field name or "Owner.field": the code shows, hides or moves it with its
    /// frame through transform.parent.
    /// </summary>
    public readonly Dictionary<string, Type[]> framed = new Dictionary<string, Type[]>();

    /// <summary>
    /// "Owner.field" of references left empty in the scenes: ones the code fills itself.
    /// </summary>
    public readonly HashSet<string> left_empty = new HashSet<string>();

    /// <summary>
    /// Run on each component the filler places or fills, by its type (base types too), after its
    /// fields are filled: the hand-written values the filler can't know.
    /// </summary>
    public readonly Dictionary<Type, Action<Component>> setups = new Dictionary<Type, Action<Component>>();

    /// <summary>
    /// Run on each component the filler fills, by its type, before its fields are filled: fields
    /// that refer to a component on the same object rather than to a placeholder of their own.
    /// </summary>
    public readonly Dictionary<Type, Action<Component>> presets = new Dictionary<Type, Action<Component>>();

    /// <summary>
    /// Components a field of their type refers to instead of a new placeholder, while an object
    /// that holds them is built (a list pointing at the screen it is part of).
    /// </summary>
    public readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();

    public static bool is_game_type(Type t) {
      return t.Assembly == game;
    }

    /// <summary>
    /// Fills the serialized references of c. Child placeholders go under children_parent (c's own
    /// transform when null).
    /// </summary>
    public void Fill(Component c, Transform children_parent = null, int depth = 0) {
      if (c == null) {
        return;
      }
      Action<Component> preset;
      if (presets.TryGetValue(c.GetType(), out preset)) {
        preset(c);
      }
      if (depth <= max_depth && is_game_type(c.GetType())) {
        fill_fields(c, c.GetType(), children_parent ?? c.transform, depth);
      }
      run_setups(c);
    }

    void run_setups(Component c) {
      for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType) {
        Action<Component> setup;
        if (setups.TryGetValue(t, out setup)) {
          setup(c);
        }
      }
    }

    void fill_fields(object target, Type type, Transform parent, int depth) {
      for (Type t = type; t != null && is_game_type(t); t = t.BaseType) {
        foreach (FieldInfo f in t.GetFields(field_flags)) {
          if (!is_serialized(f) || left_empty.Contains(t.Name + "." + f.Name)) {
            continue;
          }
          object current = f.GetValue(target);
          object filled = fill_value(f.FieldType, f.Name, f.Name, current, parent, type, depth);
          if (!ReferenceEquals(filled, current)) {
            f.SetValue(target, filled);
          }
        }
      }
    }

    static bool is_serialized(FieldInfo f) {
      if (f.IsStatic || f.IsInitOnly || f.IsLiteral || (f.Attributes & FieldAttributes.NotSerialized) != 0) {
        return false;
      }
      return f.IsPublic || f.IsDefined(typeof(SerializeField), true);
    }

    static bool is_list(Type t) {
      return t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
    }

    static bool is_serializable_class(Type t) {
      return t.IsClass && !t.IsAbstract && is_game_type(t) && !typeof(UnityEngine.Object).IsAssignableFrom(t)
          && !typeof(Delegate).IsAssignableFrom(t) && t.IsDefined(typeof(SerializableAttribute), false);
    }

    static bool is_fillable_element(Type t) {
      return typeof(UnityEngine.Object).IsAssignableFrom(t);
    }

    // field names the entry in the tables, name the placeholder (field_i for list elements).
    object fill_value(Type type, string field, string name, object current, Transform parent, Type owner, int depth) {
      if (typeof(UnityEngine.Object).IsAssignableFrom(type)) {
        UnityEngine.Object o = current as UnityEngine.Object;
        if (o != null) {
          return current;
        }
        return make(type, field, name, parent, owner, depth);
      }
      if (type.IsArray && type.GetArrayRank() == 1) {
        Type e = type.GetElementType();
        Array array = current as Array;
        if (array != null && array.Length > 0 || !is_fillable_element(e)) {
          return current ?? Array.CreateInstance(e, 0);
        }
        int n = count_for(owner, field);
        Array made = Array.CreateInstance(e, n);
        for (int i = 0; i < n; i++) {
          made.SetValue(fill_value(e, field, name + "_" + i, null, parent, owner, depth), i);
        }
        return made;
      }
      if (is_list(type)) {
        Type e = type.GetGenericArguments()[0];
        IList list = current as IList;
        if (list != null && list.Count > 0 || !is_fillable_element(e)) {
          return current ?? Activator.CreateInstance(type);
        }
        IList made = list ?? (IList)Activator.CreateInstance(type);
        int n = count_for(owner, field);
        for (int i = 0; i < n; i++) {
          made.Add(fill_value(e, field, name + "_" + i, null, parent, owner, depth));
        }
        return made;
      }
      if (type == typeof(AnimationCurve)) {
        return current ?? AnimationCurve.Linear(0f, 0f, 1f, 1f);
      }
      // A [Serializable] class the code set up is filled inside; one it leaves null stays so.
      if (current != null && is_serializable_class(type) && depth < max_depth) {
        fill_fields(current, type, parent, depth + 1);
      }
      return current;
    }

    int count_for(Type owner, string name) {
      int n;
      if (counts.TryGetValue(owner.Name + "." + name, out n) || counts.TryGetValue(name, out n)) {
        return n;
      }
      return default_count;
    }

    public Type[] extras_for(Type owner, string name) {
      Type[] found;
      if (extras.TryGetValue(owner.Name + "." + name, out found) || extras.TryGetValue(name, out found)) {
        return found;
      }
      return Type.EmptyTypes;
    }

    Transform frame_for(Type owner, string field, string name, Transform parent) {
      Type[] frame;
      if (parent == null || !(framed.TryGetValue(owner.Name + "." + field, out frame) || framed.TryGetValue(field, out frame))) {
        return parent;
      }
      return Child(name + "_frame", parent, frame).transform;
    }

    UnityEngine.Object make(Type type, string field, string name, Transform parent, Type owner, int depth) {
      parent = frame_for(owner, field, name, parent);
      if (type == typeof(Sprite)) {
        return Sprite.create_blank(name);
      }
      if (type == typeof(AudioClip)) {
        return AudioClip.create_blank(name, 1f);
      }
      if (type == typeof(Material)) {
        return Material.create_blank(name);
      }
      if (type == typeof(AudioMixer)) {
        return mixer;
      }
      if (typeof(ScriptableObject).IsAssignableFrom(type)) {
        ScriptableObject so = ScriptableObject.CreateInstance(type);
        so.name = name;
        if (depth < max_depth) {
          fill_fields(so, type, parent, depth + 1);
        }
        return so;
      }
      if (type == typeof(GameObject)) {
        if (Prefabs.is_prefab_field(field)) {
          return prefabs.For(owner, field);
        }
        GameObject go = Child(name, parent, extras_for(owner, field));
        fill_all(go, depth + 1);
        return go;
      }
      if (typeof(Component).IsAssignableFrom(type)) {
        Component existing;
        if (shared.TryGetValue(type, out existing) && existing != null) {
          return existing;
        }
        if (type.IsAbstract || parent == null) {
          return null;
        }
        GameObject go = Child(name, parent, extras_for(owner, field), is_ui(type));
        if (typeof(Transform).IsAssignableFrom(type)) {
          fill_all(go, depth + 1);
          return go.transform;
        }
        Component c = go.GetComponent(type) ?? go.AddComponent(type);
        if (typeof(Selectable).IsAssignableFrom(type) && go.GetComponent<Graphic>() == null) {
          go.AddComponent<Image>();
        }
        fill_all(go, depth + 1);
        return c;
      }
      return null;
    }

    // Fills every component of a placeholder (the placed one and its extras).
    void fill_all(GameObject go, int depth) {
      foreach (Component c in go.GetComponents<Component>()) {
        if (!(c is Transform)) {
          Fill(c, null, depth);
        }
      }
    }

    static bool is_ui(Type t) {
      return typeof(Graphic).IsAssignableFrom(t) || typeof(Selectable).IsAssignableFrom(t)
          || typeof(RectTransform) == t || typeof(LayoutGroup).IsAssignableFrom(t) || typeof(ScrollRect) == t;
    }

    /// <summary>
    /// A new object under parent (a RectTransform one under a RectTransform, or when it holds UI),
    /// with those components added, not yet filled. Added under its parent before any component,
    /// so nothing wakes while the parent is inactive or a template; without a parent it starts
    /// inactive, for the caller to activate when it is built.
    /// </summary>
    public static GameObject Child(string name, Transform parent, Type[] components, bool rect = false) {
      bool want_rect = rect || parent is RectTransform;
      foreach (Type t in components) {
        if (is_ui(t)) {
          want_rect = true;
        }
      }
      GameObject go = want_rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
      if (parent != null) {
        go.transform.SetParent(parent, false);
      } else {
        go.SetActive(false);
      }
      foreach (Type t in components) {
        if (go.GetComponent(t) == null) {
          go.AddComponent(t);
        }
      }
      return go;
    }
  }
}
