// Stand-in for UnityEngine.MonoBehaviour: a script component. The player loop (EngineLoop) sends
// it Awake, OnEnable, Start, FixedUpdate, Update, LateUpdate, OnDisable and OnDestroy by name
// through reflection; it runs coroutines (see Coroutines.cs).
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {
  public class MonoBehaviour : Behaviour {
    internal bool started;
    internal readonly List<Coroutine> coroutines = new List<Coroutine>();
    Messages.Hooks hooks_value;

    internal Messages.Hooks hooks {
      get {
        if (hooks_value == null) hooks_value = Messages.hooks_for(GetType());
        return hooks_value;
      }
    }

    public Coroutine StartCoroutine(IEnumerator routine) {
      return start_coroutine(routine, null);
    }

    public Coroutine StartCoroutine(string methodName) {
      return StartCoroutine(methodName, null);
    }

    public Coroutine StartCoroutine(string methodName, object value) {
      MethodInfo method = Messages.find_method(GetType(), methodName, value, true);
      if (method == null) {
        Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such method on " + GetType().Name);
        return null;
      }
      if (!can_start_coroutine()) return null;
      object result;
      try {
        result = method.Invoke(this, method.GetParameters().Length == 0 ? null : new object[] { value });
      } catch (TargetInvocationException e) {
        EngineLoop.report(e.InnerException ?? e);
        return null;
      }
      IEnumerator routine = result as IEnumerator;
      if (routine == null) {
        Debug.LogError("Coroutine '" + methodName + "' couldn't be started: it does not return an IEnumerator");
        return null;
      }
      return start_coroutine(routine, methodName);
    }

    bool can_start_coroutine() {
      if (is_destroyed || game_object == null || !game_object.is_live) {
        string who = game_object == null ? GetType().Name : game_object.name;
        Debug.LogError("Coroutine couldn't be started because the game object '" + who + "' is inactive!");
        return false;
      }
      return true;
    }

    internal Coroutine start_coroutine(IEnumerator routine, string method_name) {
      if (routine == null) throw new System.ArgumentNullException("routine");
      if (!can_start_coroutine()) return null;
      return Coroutines.start(this, routine, method_name);
    }

    public void StopCoroutine(Coroutine routine) {
      if (routine != null && routine.owner == this) Coroutines.stop(routine);
    }

    public void StopCoroutine(string methodName) {
      foreach (Coroutine c in coroutines.ToArray()) {
        if (c.method_name == methodName) Coroutines.stop(c);
      }
    }
  }
}
