// Stand-in for UnityEngine.EventSystems' ExecuteEvents: sends an event to every enabled component
// of a GameObject that implements the handler interface, or to the nearest such object up the
// hierarchy.
using System;
using System.Collections.Generic;

namespace UnityEngine.EventSystems {
  public static class ExecuteEvents {
    public delegate void EventFunction<T1>(T1 handler, BaseEventData eventData);

    static readonly EventFunction<IPointerDownHandler> pointer_down =
      (handler, data) => handler.OnPointerDown((PointerEventData)data);
    static readonly EventFunction<IPointerUpHandler> pointer_up =
      (handler, data) => handler.OnPointerUp((PointerEventData)data);
    static readonly EventFunction<IPointerClickHandler> pointer_click =
      (handler, data) => handler.OnPointerClick((PointerEventData)data);
    static readonly EventFunction<IPointerEnterHandler> pointer_enter =
      (handler, data) => handler.OnPointerEnter((PointerEventData)data);
    static readonly EventFunction<IPointerExitHandler> pointer_exit =
      (handler, data) => handler.OnPointerExit((PointerEventData)data);

    public static EventFunction<IPointerDownHandler> pointerDownHandler {
      get { return pointer_down; }
    }

    public static EventFunction<IPointerUpHandler> pointerUpHandler {
      get { return pointer_up; }
    }

    public static EventFunction<IPointerClickHandler> pointerClickHandler {
      get { return pointer_click; }
    }

    public static EventFunction<IPointerEnterHandler> pointerEnterHandler {
      get { return pointer_enter; }
    }

    public static EventFunction<IPointerExitHandler> pointerExitHandler {
      get { return pointer_exit; }
    }

    // Calls functor on each handler of the target; a handler that throws is logged and the rest
    // still run. True when the target had at least one handler.
    public static bool Execute<T>(GameObject target, BaseEventData eventData, EventFunction<T> functor)
    where T : IEventSystemHandler {
      List<T> handlers = handlers_on<T>(target);
      foreach (T handler in handlers) {
        try {
          functor(handler, eventData);
        } catch (Exception e) {
          Debug.LogException(e);
        }
      }
      return handlers.Count > 0;
    }

    // Executes on the first object, from root upward through its parents, that handles T, and
    // returns that object (null when none does).
    public static GameObject ExecuteHierarchy<T>(GameObject root, BaseEventData eventData, EventFunction<T> callbackFunction)
    where T : IEventSystemHandler {
      GameObject handler_go = GetEventHandler<T>(root);
      if (handler_go == null) {
        return null;
      }
      Execute(handler_go, eventData, callbackFunction);
      return handler_go;
    }

    public static bool CanHandleEvent<T>(GameObject go) where T : IEventSystemHandler {
      return handlers_on<T>(go).Count > 0;
    }

    // The first object, from root upward through its parents, that has an enabled handler of T.
    public static GameObject GetEventHandler<T>(GameObject root) where T : IEventSystemHandler {
      if (root == null) {
        return null;
      }
      Transform t = root.transform;
      while (t != null) {
        if (CanHandleEvent<T>(t.gameObject)) {
          return t.gameObject;
        }
        t = t.parent;
      }
      return null;
    }

    static List<T> handlers_on<T>(GameObject go) where T : IEventSystemHandler {
      List<T> result = new List<T>();
      if (go == null || !go.activeInHierarchy) {
        return result;
      }
      foreach (Component c in go.GetComponents<Component>()) {
        if (!(c is T)) {
          continue;
        }
        if (c is Behaviour b && !b.isActiveAndEnabled) {
          continue;
        }
        result.Add((T)(object)c);
      }
      return result;
    }
  }
}
