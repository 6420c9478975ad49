// Stand-in for UnityEngine.Component and UnityEngine.Behaviour: a part attached to one
// GameObject, forwarding name and lookups to it. Behaviour adds the enabled flag;
// switching it on a live object sends OnEnable/OnDisable.

namespace UnityEngine {
  public class Component : Object {
    internal GameObject game_object;
    internal bool awoken;

    // Called once by the loop when the component first wakes on an active object (after a
    // script's Awake); stand-in components override it (e.g. AudioSource's playOnAwake).
    internal virtual void engine_awake() {
    }

    public GameObject gameObject {
      get { return game_object; }
    }

    public Transform transform {
      get { return game_object == null ? null : game_object.transform_field; }
    }

    internal override string read_name() {
      return game_object == null ? base.read_name() : game_object.name;
    }

    internal override void write_name(string value) {
      if (game_object == null) base.write_name(value);
      else game_object.name = value;
    }

    public T GetComponent<T>() {
      return game_object.GetComponent<T>();
    }

    public T[] GetComponents<T>() {
      return game_object.GetComponents<T>();
    }

    public T GetComponentInChildren<T>() {
      return game_object.GetComponentInChildren<T>(false);
    }

    public T GetComponentInParent<T>() {
      return game_object.GetComponentInParent<T>(false);
    }
  }

  public class Behaviour : Component {
    internal bool enabled_flag = true;
    // True between the OnEnable and the OnDisable the loop sent.
    internal bool live_enabled;

    public bool enabled {
      get { return enabled_flag; }
      set {
        if (enabled_flag == value) return;
        enabled_flag = value;
        if (game_object != null && !is_destroyed) EngineLoop.refresh_component(this);
      }
    }

    public bool isActiveAndEnabled {
      get { return enabled_flag && game_object != null && game_object.is_live; }
    }
  }
}
