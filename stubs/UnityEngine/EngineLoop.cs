// Own driver standing in for Unity's player loop: it keeps the registry of GameObjects, sends the
// lifecycle messages (Awake/OnEnable on activation, Start before the first Update, FixedUpdate,
// Update, LateUpdate, OnDisable/OnDestroy on deactivation and destruction), runs coroutines,
// carries out Destroy at the end of the frame, and advances Time one fixed step per frame.
// Messages are found by name on public or private methods (base classes too), cached per type.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine {
  public static class EngineLoop {
    // Seconds per frame.
    public static float fixed_step = 1f / 60f;

    // Own: when true, an exception thrown by a message or coroutine leaves Step(); when false (as
    // in Unity) it is logged with Debug.LogException and the frame goes on.
    public static bool rethrow_exceptions;

    // Raised each frame after Update and the coroutines, with (deltaTime, unscaledDeltaTime).
    public static event Action<float, float> after_update;

    // Own: raised each frame after the Start calls, before FixedUpdate and Update: where the
    // frame's input is handled, as Unity's input and event system do.
    public static event Action before_update;

    // Raised at the end of Reset, for stand-ins to clear their own state.
    public static event Action on_reset;

    internal static readonly List<GameObject> objects = new List<GameObject>();
    internal static readonly List<GameObject> roots = new List<GameObject>();
    internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
    internal static readonly List<AsyncOperation> operations = new List<AsyncOperation>();
    static readonly List<MonoBehaviour> to_start = new List<MonoBehaviour>();
    static readonly List<KeyValuePair<Object, double>> pending_destroys = new List<KeyValuePair<Object, double>>();
    static double fixed_accumulator;

    // --- The frame ---

    public static void Step() {
      Time.begin_frame(fixed_step);
      foreach (AsyncOperation op in operations.ToArray()) {
        if (op.isDone) { operations.Remove(op); continue; }
        guarded(op.tick);
      }
      run_starts();
      if (before_update != null) guarded(before_update);

      fixed_accumulator += Time.deltaTime;
      while (fixed_accumulator + 1e-7 >= Time.fixedDeltaTime) {
        fixed_accumulator -= Time.fixedDeltaTime;
        Time.in_fixed_update = true;
        try {
          send_to_all("FixedUpdate");
        } finally {
          Time.in_fixed_update = false;
        }
      }

      send_to_all("Update");
      Coroutines.run_frame();
      if (after_update != null) {
        float dt = Time.deltaTime, udt = Time.unscaledDeltaTime;
        foreach (Action<float, float> handler in after_update.GetInvocationList()) {
          guarded(() => handler(dt, udt));
        }
      }
      send_to_all("LateUpdate");
      Coroutines.run_end_of_frame();
      run_destroys();
      Input.end_frame();
      behaviours.RemoveAll(b => b.is_destroyed);
      objects.RemoveAll(o => o.is_destroyed);
    }

    // Steps until that many seconds of frame (unscaled) time have passed, so it ends even while
    // the game is paused with timeScale 0.
    public static void RunFor(float seconds) {
      int frames = (int)Math.Ceiling(seconds / fixed_step - 1e-4);
      for (int i = 0; i < frames; i++) Step();
    }

    // Destroys every object, clears the loop's state and before_update and after_update subscribers, and resets
    // Time, Input, Screen, Application, AudioListener, Resources and scene registrations; then
    // raises on_reset.
    public static void Reset() {
      foreach (GameObject go in roots.ToArray()) {
        if (!go.is_destroyed) guarded(() => destroy_now(go));
      }
      foreach (GameObject go in objects) go.is_destroyed = true;
      Coroutines.clear();
      objects.Clear();
      roots.Clear();
      behaviours.Clear();
      operations.Clear();
      to_start.Clear();
      pending_destroys.Clear();
      fixed_accumulator = 0;
      after_update = null;
      before_update = null;
      Time.reset();
      Input.reset();
      Screen.reset();
      Application.reset();
      AudioListener.volume = 1f;
      AudioListener.pause = false;
      Resources.reset();
      SceneManagement.SceneManager.reset();
      if (on_reset != null) on_reset();
    }

    // Start for every behaviour enabled since the last pass, including those enabled by a Start.
    static void run_starts() {
      while (to_start.Count > 0) {
        MonoBehaviour[] batch = to_start.ToArray();
        to_start.Clear();
        foreach (MonoBehaviour b in batch) {
          if (b.started || b.is_destroyed || !b.live_enabled) continue;
          b.started = true;
          Messages.call(b, "Start", null);
        }
      }
    }

    // Behaviours added during the pass wait for the next frame; none are removed from the list
    // before the end of the frame.
    static void send_to_all(string message) {
      int count = behaviours.Count;
      for (int i = 0; i < count && i < behaviours.Count; i++) {
        MonoBehaviour b = behaviours[i];
        if (!b.started || b.is_destroyed || !b.live_enabled) continue;
        Messages.call(b, message, null);
      }
    }

    static void run_destroys() {
      while (true) {
        Object due = null;
        for (int i = 0; i < pending_destroys.Count; i++) {
          if (pending_destroys[i].Value <= Time.scaled_clock + 1e-9) {
            due = pending_destroys[i].Key;
            pending_destroys.RemoveAt(i);
            break;
          }
        }
        if ((object)due == null) return;
        if (!due.is_destroyed) destroy_now(due);
      }
    }

    // --- Registry ---

    internal static void register_object(GameObject go) {
      objects.Add(go);
      roots.Add(go);
    }

    internal static void register_component(Component c) {
      MonoBehaviour b = c as MonoBehaviour;
      if (b != null) behaviours.Add(b);
    }

    // GameObjects of the scene (not templates, not destroyed), in creation order.
    internal static IEnumerable<GameObject> scene_objects() {
      foreach (GameObject go in objects.ToArray()) {
        if (!go.is_destroyed && !go.is_prefab) yield return go;
      }
    }

    internal static IEnumerable<Object> find_objects(Type type) {
      bool want_objects = type.IsAssignableFrom(typeof(GameObject));
      foreach (GameObject go in scene_objects()) {
        if (!go.activeInHierarchy) continue;
        if (want_objects) {
          yield return go;
          continue;
        }
        foreach (Component c in go.components.ToArray()) {
          if (!c.is_destroyed && type.IsInstanceOfType(c)) yield return c;
        }
      }
    }

    // --- Activation ---

    // Brings every component under go in line with its active state: Awake (once) and OnEnable
    // when it became active, OnDisable and the end of its coroutines when it became inactive.
    internal static void refresh_tree(GameObject go) {
      if (go.is_destroyed) return;
      foreach (Component c in go.components.ToArray()) refresh_component(c);
      foreach (Transform child in go.transform_field.children.ToArray()) {
        if (child.parent_field == go.transform_field) refresh_tree(child.game_object);
      }
    }

    internal static void refresh_component(Component c) {
      if (c.is_destroyed || c.game_object == null) return;
      bool live = c.game_object.is_live;
      MonoBehaviour mb = c as MonoBehaviour;
      if (live && !c.awoken) {
        c.awoken = true;
        if (mb != null) Messages.call(mb, "Awake", null);
        guarded(c.engine_awake);
        if (c.is_destroyed || c.game_object.is_destroyed) return;
        live = c.game_object.is_live;
      }
      Behaviour b = c as Behaviour;
      if (b != null) {
        bool should = b.enabled_flag && live && b.awoken;
        if (should && !b.live_enabled) {
          b.live_enabled = true;
          if (mb != null && !mb.started) to_start.Add(mb);
          if (mb != null) Messages.call(mb, "OnEnable", null);
        } else if (!should && b.live_enabled) {
          b.live_enabled = false;
          if (mb != null) Messages.call(mb, "OnDisable", null);
        }
      }
      if (!live && mb != null) Coroutines.stop_all(mb);
    }

    // --- Destruction ---

    internal static void schedule_destroy(Object obj, float delay) {
      pending_destroys.Add(new KeyValuePair<Object, double>(obj, Time.scaled_clock + Math.Max(0f, delay)));
    }

    internal static void destroy_now(Object obj) {
      if (obj.is_destroyed) return;
      GameObject go = obj as GameObject;
      if (go != null) {
        destroy_game_object(go);
        return;
      }
      if (obj is Transform) {
        Debug.LogError("Destroying the Transform of " + obj.name + " is not allowed; destroy the GameObject instead");
        return;
      }
      Component c = obj as Component;
      if (c != null) {
        destroy_component(c);
        return;
      }
      obj.is_destroyed = true;
    }

    static void collect_tree(GameObject go, List<GameObject> into) {
      into.Add(go);
      foreach (Transform child in go.transform_field.children) collect_tree(child.game_object, into);
    }

    static void destroy_game_object(GameObject go) {
      List<GameObject> tree = new List<GameObject>();
      collect_tree(go, tree);
      foreach (GameObject g in tree) {
        foreach (Component c in g.components.ToArray()) {
          Behaviour b = c as Behaviour;
          if (b != null && b.live_enabled) {
            b.live_enabled = false;
            if (b is MonoBehaviour) Messages.call((MonoBehaviour)b, "OnDisable", null);
          }
          if (c is MonoBehaviour) Coroutines.stop_all((MonoBehaviour)c);
        }
      }
      foreach (GameObject g in tree) {
        foreach (Component c in g.components.ToArray()) {
          if (c.awoken && c is MonoBehaviour) Messages.call((MonoBehaviour)c, "OnDestroy", null);
        }
      }
      if (!go.is_destroyed) go.transform_field.detach();
      foreach (GameObject g in tree) {
        g.is_destroyed = true;
        foreach (Component c in g.components) {
          c.is_destroyed = true;
          if (c is MonoBehaviour) Coroutines.stop_all((MonoBehaviour)c);
        }
      }
    }

    static void destroy_component(Component c) {
      MonoBehaviour mb = c as MonoBehaviour;
      Behaviour b = c as Behaviour;
      if (b != null && b.live_enabled) {
        b.live_enabled = false;
        if (mb != null) Messages.call(mb, "OnDisable", null);
      }
      if (mb != null) {
        Coroutines.stop_all(mb);
        if (c.awoken) Messages.call(mb, "OnDestroy", null);
        Coroutines.stop_all(mb);
      }
      if (c.game_object != null) c.game_object.components.Remove(c);
      c.is_destroyed = true;
    }

    // --- Errors ---

    internal static void report(Exception e) {
      if (rethrow_exceptions) ExceptionDispatchInfo.Capture(e).Throw();
      Debug.LogException(e);
    }

    internal static void guarded(Action action) {
      try {
        action();
      } catch (Exception e) {
        report(e);
      }
    }
  }

  // Finds and sends messages by method name, as Unity does for script callbacks and SendMessage.
  internal static class Messages {
    static readonly Dictionary<(Type, string, Type, bool), MethodInfo> cache = new Dictionary<(Type, string, Type, bool), MethodInfo>();
    const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

    // The most derived method of that name taking no argument, or one argument that accepts
    // value (any reference-type argument when value is null and allow_any_single is set).
    internal static MethodInfo find_method(Type type, string name, object value, bool allow_any_single) {
      var key = (type, name, value == null ? null : value.GetType(), allow_any_single);
      MethodInfo found;
      lock (cache) {
        if (cache.TryGetValue(key, out found)) return found;
      }
      found = search(type, name, value, allow_any_single);
      lock (cache) {
        cache[key] = found;
      }
      return found;
    }

    static MethodInfo search(Type type, string name, object value, bool allow_any_single) {
      MethodInfo fallback = null;
      for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType) {
        foreach (MethodInfo m in t.GetMethods(flags)) {
          if (m.Name != name || m.IsGenericMethodDefinition) continue;
          ParameterInfo[] ps = m.GetParameters();
          if (value != null) {
            if (ps.Length == 1 && ps[0].ParameterType.IsInstanceOfType(value)) return m;
            if (ps.Length == 0 && fallback == null) fallback = m;
          } else {
            if (ps.Length == 0) return m;
            if (ps.Length == 1 && allow_any_single && fallback == null
                && (!ps[0].ParameterType.IsValueType || ps[0].HasDefaultValue)) {
              fallback = m;
            }
          }
        }
      }
      return fallback;
    }

    // Sends a lifecycle message; an IEnumerator Start runs as a coroutine. Returns whether the
    // behaviour has such a method. Messages without an argument go through compiled calls cached
    // per type.
    internal static bool call(MonoBehaviour b, string name, object arg) {
      if (arg == null) {
        Func<MonoBehaviour, object> hook = b.hooks.get(name);
        if (hook == null) return false;
        object result;
        try {
          result = hook(b);
        } catch (Exception e) {
          EngineLoop.report(e);
          return true;
        }
        run_returned(b, result);
        return true;
      }
      MethodInfo m = find_method(b.GetType(), name, arg, false);
      if (m == null) return false;
      invoke(b, m, arg);
      return true;
    }

    static void run_returned(MonoBehaviour b, object result) {
      IEnumerator routine = result as IEnumerator;
      if (routine != null && !b.is_destroyed && b.game_object.is_live) b.start_coroutine(routine, null);
    }

    static readonly Dictionary<Type, Hooks> hooks_by_type = new Dictionary<Type, Hooks>();

    internal static Hooks hooks_for(Type type) {
      lock (hooks_by_type) {
        Hooks h;
        if (!hooks_by_type.TryGetValue(type, out h)) {
          h = new Hooks(type);
          hooks_by_type[type] = h;
        }
        return h;
      }
    }

    // The parameterless messages of one script type, compiled on first use.
    internal sealed class Hooks {
      readonly Type type;
      readonly Dictionary<string, Func<MonoBehaviour, object>> by_name = new Dictionary<string, Func<MonoBehaviour, object>>();

      internal Hooks(Type type) {
        this.type = type;
      }

      internal Func<MonoBehaviour, object> get(string name) {
        lock (by_name) {
          Func<MonoBehaviour, object> hook;
          if (!by_name.TryGetValue(name, out hook)) {
            hook = compile(name);
            by_name[name] = hook;
          }
          return hook;
        }
      }

      Func<MonoBehaviour, object> compile(string name) {
        MethodInfo m = find_method(type, name, null, false);
        if (m == null) return null;
        ParameterExpression target = Expression.Parameter(typeof(MonoBehaviour), "target");
        Expression call = Expression.Call(Expression.Convert(target, m.DeclaringType), m);
        Expression body = m.ReturnType == typeof(void)
            ? (Expression)Expression.Block(call, Expression.Constant(null, typeof(object)))
            : Expression.Convert(call, typeof(object));
        return Expression.Lambda<Func<MonoBehaviour, object>>(body, target).Compile();
      }
    }

    // SendMessage: a method taking the value, or taking nothing.
    internal static bool send(MonoBehaviour b, string name, object value) {
      MethodInfo m = find_method(b.GetType(), name, value, true);
      if (m == null) return false;
      invoke(b, m, value);
      return true;
    }

    static void invoke(MonoBehaviour b, MethodInfo m, object arg) {
      ParameterInfo[] ps = m.GetParameters();
      object[] args = null;
      if (ps.Length == 1) args = new object[] { arg ?? (ps[0].HasDefaultValue ? ps[0].DefaultValue : null) };
      object result;
      try {
        result = m.Invoke(b, args);
      } catch (TargetInvocationException e) {
        EngineLoop.report(e.InnerException ?? e);
        return;
      }
      run_returned(b, result);
    }
  }
}
