// Stand-in for UnityEngine.EventSystems' EventSystem: holds the current event system and
// "raycasts" a screen point against the UI graphics (nothing renders, so a hit is a plain rectangle
// test). An own hook lets the host click an object directly.
using System.Collections.Generic;
using UnityEngine.UI;

namespace UnityEngine.EventSystems {
  public class EventSystem : MonoBehaviour {
    static EventSystem current_system;

    // The first enabled event system. When the scene has none, one is made on first use, since
    // the game reaches for it without building one itself.
    public static EventSystem current {
      get {
        if (current_system == null) {
          EventSystem found = FindObjectOfType<EventSystem>();
          if (found == null) {
            found = new GameObject("EventSystem").AddComponent<EventSystem>();
          }
          current_system = found;
        }
        return current_system;
      }
      set { current_system = value; }
    }

    protected virtual void OnEnable() {
      if (current_system == null) {
        current_system = this;
      }
    }

    protected virtual void OnDisable() {
      if (current_system == this) {
        current_system = null;
      }
    }

    // Fills raycastResults (cleared first) with every hit at eventData.position, topmost first.
    // A graphic is hit when it is active and enabled, a raycast target, not under a CanvasGroup
    // that blocks no raycasts, its nearest GraphicRaycaster up the hierarchy (if any) is enabled,
    // and its screen rectangle (world position plus its rect, scaled) contains the point. Topmost
    // is the later one in hierarchy order (a child over its parent, a later sibling over an
    // earlier one); a higher root Canvas sortingOrder goes over everything of a lower one.
    public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults) {
      raycastResults.Clear();
      Vector2 point = eventData.position;
      List<Graphic> hits = new List<Graphic>();
      foreach (Graphic g in FindObjectsOfType<Graphic>()) {
        if (is_hit(g, point)) {
          hits.Add(g);
        }
      }
      List<KeyValuePair<List<int>, Graphic>> keyed = new List<KeyValuePair<List<int>, Graphic>>();
      foreach (Graphic g in hits) {
        keyed.Add(new KeyValuePair<List<int>, Graphic>(draw_order(g.transform), g));
      }
      // Stable sort, topmost first.
      List<KeyValuePair<List<int>, Graphic>> sorted = new List<KeyValuePair<List<int>, Graphic>>();
      foreach (var kv in keyed) {
        int at = 0;
        while (at < sorted.Count && compare_order(sorted[at].Key, kv.Key) >= 0) {
          at++;
        }
        sorted.Insert(at, kv);
      }
      foreach (var kv in sorted) {
        RaycastResult r = new RaycastResult();
        r.gameObject = kv.Value.gameObject;
        r.screenPosition = point;
        raycastResults.Add(r);
      }
    }

    // Own hook: a whole tap on target as a finger would make it, sent straight to target (and its
    // parents for enter/exit and for finding the handlers), skipping the raycast, so whatever lies
    // over it does not matter: enter, down (the nearest handler up the hierarchy), up to that same
    // object, click when the click handler of target is still that object, and exit. True when a
    // click handler took it.
    public bool send_click(GameObject target) {
      if (target == null) {
        return false;
      }
      PointerEventData data = new PointerEventData(this);
      data.position = screen_center(target);
      data.pressPosition = data.position;
      data.pointerCurrentRaycast = new RaycastResult { gameObject = target, screenPosition = data.position };

      send_up_chain(target, data, ExecuteEvents.pointerEnterHandler);
      GameObject pressed = ExecuteEvents.ExecuteHierarchy(target, data, ExecuteEvents.pointerDownHandler);
      if (pressed == null) {
        pressed = ExecuteEvents.GetEventHandler<IPointerClickHandler>(target);
      }
      bool clicked = false;
      if (pressed != null) {
        ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerUpHandler);
        if (ExecuteEvents.GetEventHandler<IPointerClickHandler>(target) == pressed) {
          data.clickCount = 1;
          clicked = ExecuteEvents.Execute(pressed, data, ExecuteEvents.pointerClickHandler);
        }
      }
      send_up_chain(target, data, ExecuteEvents.pointerExitHandler);
      return clicked;
    }

    static void send_up_chain<T>(GameObject go, BaseEventData data, ExecuteEvents.EventFunction<T> fn)
    where T : IEventSystemHandler {
      Transform t = go.transform;
      while (t != null) {
        ExecuteEvents.Execute(t.gameObject, data, fn);
        t = t.parent;
      }
    }

    static bool is_hit(Graphic g, Vector2 point) {
      if (g == null || !g.isActiveAndEnabled || !g.raycastTarget) {
        return false;
      }
      Transform t = g.transform;
      bool raycaster_seen = false;
      while (t != null) {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        if (group != null && group.enabled && !group.blocksRaycasts) {
          return false;
        }
        if (!raycaster_seen) {
          GraphicRaycaster raycaster = t.GetComponent<GraphicRaycaster>();
          if (raycaster != null) {
            if (!raycaster.enabled) {
              return false;
            }
            raycaster_seen = true;
          }
        }
        t = t.parent;
      }
      RectTransform rt = g.transform as RectTransform;
      if (rt == null) {
        return false;
      }
      Vector4 box = screen_box(rt);
      return point.x >= box.x && point.x <= box.z && point.y >= box.y && point.y <= box.w;
    }

    // (xMin, yMin, xMax, yMax) of a RectTransform on screen.
    static Vector4 screen_box(RectTransform rt) {
      Vector3[] c = new Vector3[4];
      rt.GetWorldCorners(c);
      return new Vector4(Mathf.Min(c[0].x, c[2].x), Mathf.Min(c[0].y, c[2].y), Mathf.Max(c[0].x, c[2].x), Mathf.Max(c[0].y, c[2].y));
    }

    static Vector2 screen_center(GameObject go) {
      RectTransform rt = go.transform as RectTransform;
      if (rt == null) {
        return new Vector2(go.transform.position.x, go.transform.position.y);
      }
      Vector4 box = screen_box(rt);
      return new Vector2((box.x + box.z) / 2, (box.y + box.w) / 2);
    }

    // Root canvas sortingOrder, then the sibling indices from the root down to t.
    static List<int> draw_order(Transform t) {
      List<int> key = new List<int>();
      Canvas root_canvas = null;
      Transform at = t;
      while (at != null) {
        key.Insert(0, at.GetSiblingIndex());
        Canvas c = at.GetComponent<Canvas>();
        if (c != null) {
          root_canvas = c;
        }
        at = at.parent;
      }
      key.Insert(0, root_canvas != null ? root_canvas.sortingOrder : 0);
      return key;
    }

    // Lexicographic; a parent (a prefix) comes before its children.
    static int compare_order(List<int> a, List<int> b) {
      int n = Mathf.Min(a.Count, b.Count);
      for (int i = 0; i < n; i++) {
        if (a[i] != b[i]) {
          return a[i].CompareTo(b[i]);
        }
      }
      return a.Count.CompareTo(b.Count);
    }
  }
}
