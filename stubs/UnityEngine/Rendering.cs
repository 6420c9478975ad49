// Stand-ins for UnityEngine's art placeholders and view components. Nothing is drawn: Sprite and
// Material are blank named assets (own create_blank), Renderer/SpriteRenderer keep their settings
// and report bounds from the sprite size and the transform, Camera does orthographic maths from
// the Screen size, Canvas and CanvasGroup hold their settings.
using System.Collections.Generic;

namespace UnityEngine {
  public sealed class Sprite : Object {
    Rect rect_value;
    float pixels_per_unit = 100f;

    Sprite() {
    }

    // Own: a blank sprite of that name and pixel size, 100 pixels per world unit.
    public static Sprite create_blank(string name, float width = 100f, float height = 100f) {
      Sprite s = new Sprite();
      s.name = name;
      s.rect_value = new Rect(0f, 0f, width, height);
      return s;
    }

    public Rect rect {
      get { return rect_value; }
    }

    public Bounds bounds {
      get { return new Bounds(Vector3.zero, new Vector3(rect_value.width / pixels_per_unit, rect_value.height / pixels_per_unit, 0.2f)); }
    }
  }

  public sealed class Material : Object {
    readonly Dictionary<string, int> ints = new Dictionary<string, int>();

    Material() {
    }

    public Material(Material source) {
      name = source.name;
      ints = new Dictionary<string, int>(source.ints);
    }

    // Own: a blank material of that name.
    public static Material create_blank(string name) {
      Material m = new Material();
      m.name = name;
      return m;
    }

    public void SetInt(string name, int value) { ints[name] = value; }
    public int GetInt(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
  }

  public class Renderer : Component {
    Material shared_material;
    Material own_material;

    public int sortingOrder { get; set; }

    // As in Unity, reading material gives this renderer its own copy of the shared material.
    public Material material {
      get {
        if (own_material == null) {
          own_material = shared_material == null ? Material.create_blank("Default") : new Material(shared_material);
          shared_material = own_material;
        }
        return own_material;
      }
      set { shared_material = value; own_material = value; }
    }

    internal virtual Vector3 local_size() {
      return Vector3.zero;
    }

    public Bounds bounds {
      get {
        Vector3 s = Vector3.Scale(local_size(), transform.lossyScale);
        return new Bounds(transform.position, new Vector3(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z)));
      }
    }
  }

  public sealed class SpriteRenderer : Renderer {
    public Sprite sprite { get; set; }
    public Color color { get; set; } = Color.white;

    internal override Vector3 local_size() {
      return sprite == null ? Vector3.zero : sprite.bounds.size;
    }
  }

  public sealed class Camera : Behaviour {
    float aspect_value = -1f;

    public float orthographicSize { get; set; } = 5f;

    // The first enabled camera on an active object tagged "MainCamera".
    public static Camera main {
      get {
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
          Camera c = go.GetComponent<Camera>();
          if (c != null && c.enabled) return c;
        }
        return null;
      }
    }

    public float aspect {
      get { return aspect_value > 0f ? aspect_value : (float)Screen.width / Screen.height; }
      set { aspect_value = value; }
    }

    public Vector3 WorldToViewportPoint(Vector3 position) {
      Vector3 rel = position - transform.position;
      float h = 2f * orthographicSize, w = h * aspect;
      return new Vector3(rel.x / w + 0.5f, rel.y / h + 0.5f, rel.z);
    }

    public Vector3 ViewportToWorldPoint(Vector3 position) {
      float h = 2f * orthographicSize, w = h * aspect;
      Vector3 cam = transform.position;
      return new Vector3(cam.x + (position.x - 0.5f) * w, cam.y + (position.y - 0.5f) * h, cam.z + position.z);
    }

    public Vector3 WorldToScreenPoint(Vector3 position) {
      Vector3 v = WorldToViewportPoint(position);
      return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
    }

    public Vector3 ScreenToWorldPoint(Vector3 position) {
      return ViewportToWorldPoint(new Vector3(position.x / Screen.width, position.y / Screen.height, position.z));
    }
  }

  public enum RenderMode {
    ScreenSpaceOverlay = 0,
    ScreenSpaceCamera = 1,
    WorldSpace = 2
  }

  public sealed class Canvas : Behaviour {
    public RenderMode renderMode { get; set; } = RenderMode.ScreenSpaceOverlay;
    public Camera worldCamera { get; set; }
    public string sortingLayerName { get; set; } = "Default";
    public int sortingOrder { get; set; }
  }

  public sealed class CanvasGroup : Behaviour {
    public float alpha { get; set; } = 1f;
    public bool interactable { get; set; } = true;
    public bool blocksRaycasts { get; set; } = true;
  }
}
