// Stand-in for UnityEngine.RectTransform and RectTransformUtility: a Transform laid out by
// anchors. The anchored position is what is stored; localPosition is derived from it and from the
// parent's rect (a parent without a RectTransform counts as a zero-size rect at its origin):
// localPosition.xy = parentRect.min + parentRect.size (x) lerp(anchorMin, anchorMax, pivot) + anchoredPosition.
// rect.size = parentRect.size (x) (anchorMax - anchorMin) + sizeDelta, placed so the pivot is at 0.
namespace UnityEngine {
  public sealed class RectTransform : Transform {
    Vector2 anchored_position = Vector2.zero;
    float local_z;
    Vector2 anchor_min = new Vector2(0.5f, 0.5f);
    Vector2 anchor_max = new Vector2(0.5f, 0.5f);
    Vector2 pivot_value = new Vector2(0.5f, 0.5f);
    Vector2 size_delta = new Vector2(100f, 100f);

    internal RectTransform() {
    }

    Rect parent_rect() {
      RectTransform p = parent_field as RectTransform;
      return p == null ? new Rect(0f, 0f, 0f, 0f) : p.rect;
    }

    Vector2 anchor_reference() {
      Rect pr = parent_rect();
      Vector2 anchor = new Vector2(
          Mathf.LerpUnclamped(anchor_min.x, anchor_max.x, pivot_value.x),
          Mathf.LerpUnclamped(anchor_min.y, anchor_max.y, pivot_value.y));
      return pr.min + Vector2.Scale(pr.size, anchor);
    }

    internal override Vector3 get_local_position() {
      Vector2 xy = anchor_reference() + anchored_position;
      return new Vector3(xy.x, xy.y, local_z);
    }

    internal override void set_local_position(Vector3 value) {
      anchored_position = new Vector2(value.x, value.y) - anchor_reference();
      local_z = value.z;
    }

    internal override void copy_pose_from(Transform source) {
      base.copy_pose_from(source);
      RectTransform r = source as RectTransform;
      if (r == null) {
        anchored_position = new Vector2(source.local_position_field.x, source.local_position_field.y);
        local_z = source.local_position_field.z;
        return;
      }
      anchored_position = r.anchored_position;
      local_z = r.local_z;
      anchor_min = r.anchor_min;
      anchor_max = r.anchor_max;
      pivot_value = r.pivot_value;
      size_delta = r.size_delta;
    }

    public Vector2 anchoredPosition {
      get { return anchored_position; }
      set { anchored_position = value; mark_changed(); }
    }

    public Vector2 anchorMin {
      get { return anchor_min; }
      set { anchor_min = value; mark_changed(); }
    }

    public Vector2 anchorMax {
      get { return anchor_max; }
      set { anchor_max = value; mark_changed(); }
    }

    public Vector2 pivot {
      get { return pivot_value; }
      set { pivot_value = value; mark_changed(); }
    }

    public Vector2 sizeDelta {
      get { return size_delta; }
      set { size_delta = value; mark_changed(); }
    }

    public Rect rect {
      get {
        Vector2 parent_size = parent_rect().size;
        float w = parent_size.x * (anchor_max.x - anchor_min.x) + size_delta.x;
        float h = parent_size.y * (anchor_max.y - anchor_min.y) + size_delta.y;
        return new Rect(-pivot_value.x * w, -pivot_value.y * h, w, h);
      }
    }

    // Lower-left corner relative to the lower-left anchor; setting it keeps the upper-right corner.
    public Vector2 offsetMin {
      get { return anchored_position - Vector2.Scale(size_delta, pivot_value); }
      set {
        Vector2 shift = value - offsetMin;
        size_delta -= shift;
        anchored_position += Vector2.Scale(shift, Vector2.one - pivot_value);
        mark_changed();
      }
    }

    // The rect's corners in world space (bottom left, top left, top right, bottom right): the
    // rect scaled by lossyScale around the position; rotation is not applied.
    public void GetWorldCorners(Vector3[] fourCornersArray) {
      Rect r = rect;
      Vector3 p = position;
      Vector3 s = lossyScale;
      fourCornersArray[0] = new Vector3(p.x + r.xMin * s.x, p.y + r.yMin * s.y, p.z);
      fourCornersArray[1] = new Vector3(p.x + r.xMin * s.x, p.y + r.yMax * s.y, p.z);
      fourCornersArray[2] = new Vector3(p.x + r.xMax * s.x, p.y + r.yMax * s.y, p.z);
      fourCornersArray[3] = new Vector3(p.x + r.xMax * s.x, p.y + r.yMin * s.y, p.z);
    }
  }

  public static class RectTransformUtility {
    // With no camera the world point is taken as a screen point (overlay canvas).
    public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint) {
      if (cam == null) return new Vector2(worldPoint.x, worldPoint.y);
      Vector3 s = cam.WorldToScreenPoint(worldPoint);
      return new Vector2(s.x, s.y);
    }

    public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint) {
      Vector3 world;
      if (cam == null) {
        world = new Vector3(screenPoint.x, screenPoint.y, rect.position.z);
      } else {
        world = cam.ScreenToWorldPoint(new Vector3(screenPoint.x, screenPoint.y, rect.position.z - cam.transform.position.z));
      }
      Vector3 local = rect.world_to_local(world);
      localPoint = new Vector2(local.x, local.y);
      return true;
    }
  }
}
