// Stand-in for what Unity's Instantiate does: copies a GameObject hierarchy (or the hierarchy of a
// component, returning the copy's matching component) with new GameObjects, Transforms and
// components. Field values are copied much as Unity's serialization would:
// - stand-in components (declared in this assembly) copy all their fields, private ones too;
// - game scripts copy public and [SerializeField] fields that are not [NonSerialized] or
//   readonly and whose type Unity would save; their other fields keep what the constructor gave;
// - a reference to an Object inside the copied hierarchy is re-pointed at its counterpart, arrays,
//   List<T> and (in stand-ins) Dictionary<K, V> are copied element-wise with the same re-pointing,
//   [Serializable] classes are copied field by field, other references are shared.
// Awake/OnEnable then run on the copy's active objects. Other assets (ScriptableObject, Sprite,
// ...) are copied as a new object with the same field values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine {
  internal static class Cloning {
    const BindingFlags field_flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
    /// <summary>
    /// Beyond this nesting depth copy_value returns the original reference instead of a copy;
    /// Unity's serializer instead stops at a depth limit of ten.
    /// </summary>
    const int max_depth = 8;

    internal static Object instantiate(Object original, Transform parent, bool world_stays, bool use_pose, Vector3 position, Quaternion rotation) {
      if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
      GameObject source = original as GameObject;
      if (source == null && original is Component) source = ((Component)original).game_object;
      if (source == null) return copy_asset(original);
      if ((object)parent != null && parent.is_destroyed) parent = null;

      Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
      List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
      GameObject copy = copy_tree(source, map, pairs);
      foreach (KeyValuePair<Component, Component> pair in pairs) {
        copy_fields(pair.Key, pair.Value, map, 0);
      }
      copy.name = source.name + "(Clone)";

      Transform src_t = source.transform_field;
      Transform dst_t = copy.transform_field;
      if (parent != null) {
        dst_t.detach();
        dst_t.parent_field = parent;
        parent.children.Add(dst_t);
        if (use_pose) {
          dst_t.position = position;
          dst_t.rotation = rotation;
        } else if (world_stays) {
          dst_t.position = src_t.position;
          dst_t.rotation = src_t.rotation;
          Vector3 p = parent.lossyScale, s = src_t.lossyScale;
          dst_t.localScale = new Vector3(p.x == 0f ? 0f : s.x / p.x, p.y == 0f ? 0f : s.y / p.y, p.z == 0f ? 0f : s.z / p.z);
        }
      } else if (use_pose) {
        dst_t.position = position;
        dst_t.rotation = rotation;
      } else if (src_t.parent_field != null) {
        dst_t.position = src_t.position;
        dst_t.rotation = src_t.rotation;
      }
      dst_t.hasChanged = true;
      EngineLoop.refresh_tree(copy);

      if (original is Component) return map[original];
      return copy;
    }

    static Object copy_asset(Object original) {
      Object copy;
      if (original is ScriptableObject) {
        copy = (Object)create_instance(original.GetType());
        copy_fields(original, copy, new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance), 0);
      } else {
        copy = original.shallow_copy();
      }
      copy.name = original.name + "(Clone)";
      return copy;
    }

    // New objects and components for the whole tree, linked but not yet woken.
    static GameObject copy_tree(GameObject source, Dictionary<Object, Object> map, List<KeyValuePair<Component, Component>> pairs) {
      Type[] transform_type = source.transform_field is RectTransform ? new Type[] { typeof(RectTransform) } : null;
      GameObject go = new GameObject(source.name, false, transform_type);
      go.active_self = source.active_self;
      go.tag = source.tag;
      go.layer = source.layer;
      map[source] = go;
      map[source.transform_field] = go.transform_field;
      go.transform_field.copy_pose_from(source.transform_field);

      foreach (Component c in source.components) {
        if (c is Transform || c.is_destroyed) continue;
        Component fresh = (Component)create_instance(c.GetType());
        fresh.game_object = go;
        Behaviour b = c as Behaviour;
        if (b != null) ((Behaviour)fresh).enabled_flag = b.enabled_flag;
        go.components.Add(fresh);
        EngineLoop.register_component(fresh);
        map[c] = fresh;
        pairs.Add(new KeyValuePair<Component, Component>(c, fresh));
      }

      foreach (Transform child in source.transform_field.children) {
        if (child.is_destroyed) continue;
        GameObject child_copy = copy_tree(child.game_object, map, pairs);
        Transform t = child_copy.transform_field;
        t.detach();
        t.parent_field = go.transform_field;
        go.transform_field.children.Add(t);
      }
      return go;
    }

    static object create_instance(Type type) {
      if (type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null) {
        return Activator.CreateInstance(type, true);
      }
      return RuntimeHelpers.GetUninitializedObject(type);
    }

    static bool is_engine_base(Type t) {
      return t == typeof(MonoBehaviour) || t == typeof(Behaviour) || t == typeof(Component)
          || t == typeof(Object) || t == typeof(object);
    }

    static bool is_stand_in(Type t) {
      return t.Assembly == typeof(Object).Assembly;
    }

    static void copy_fields(object src, object dst, Dictionary<Object, Object> map, int depth) {
      for (Type t = src.GetType(); t != null && !is_engine_base(t); t = t.BaseType) {
        bool stand_in = is_stand_in(t);
        foreach (FieldInfo f in t.GetFields(field_flags)) {
          if (f.IsLiteral) continue;
          if (!stand_in && !is_serialized(f)) continue;
          f.SetValue(dst, copy_value(f.GetValue(src), map, depth));
        }
      }
    }

    static bool is_serialized(FieldInfo f) {
      if (f.IsNotSerialized || f.IsInitOnly) return false;
      if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true)) return false;
      return is_serializable_type(f.FieldType);
    }

    static bool is_serializable_type(Type t) {
      if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
      if (t.IsValueType) return Nullable.GetUnderlyingType(t) == null;
      if (t.IsArray) return t.GetArrayRank() == 1 && is_serializable_type(t.GetElementType());
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
        return is_serializable_type(t.GetGenericArguments()[0]);
      }
      return is_serializable_class(t);
    }

    static bool is_serializable_class(Type t) {
      return t.IsClass && !t.IsAbstract && !typeof(Delegate).IsAssignableFrom(t)
          && t.Assembly != typeof(object).Assembly
          && t.IsDefined(typeof(SerializableAttribute), false);
    }

    static object copy_value(object value, Dictionary<Object, Object> map, int depth) {
      if (value == null) return null;
      Object obj = value as Object;
      if ((object)obj != null) {
        Object counterpart;
        return map.TryGetValue(obj, out counterpart) ? counterpart : obj;
      }
      Type t = value.GetType();
      if (t.IsValueType || value is string || depth >= max_depth) return value;
      Array array = value as Array;
      if (array != null && t.GetArrayRank() == 1) {
        Array copy = Array.CreateInstance(t.GetElementType(), array.Length);
        for (int i = 0; i < array.Length; i++) copy.SetValue(copy_value(array.GetValue(i), map, depth + 1), i);
        return copy;
      }
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) {
        IList list = (IList)Activator.CreateInstance(t);
        foreach (object item in (IList)value) list.Add(copy_value(item, map, depth + 1));
        return list;
      }
      if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>)) {
        IDictionary dict = (IDictionary)Activator.CreateInstance(t);
        foreach (DictionaryEntry e in (IDictionary)value) dict[e.Key] = copy_value(e.Value, map, depth + 1);
        return dict;
      }
      if (is_serializable_class(t)) {
        object copy = create_instance(t);
        copy_fields(value, copy, map, depth + 1);
        return copy;
      }
      return value;
    }
  }
}
