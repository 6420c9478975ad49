// Stand-in for UnityEngine.EventSystems' BaseEventData, PointerEventData and RaycastResult: plain
// records of one pointer event and of one raycast hit.
namespace UnityEngine.EventSystems {
  public class BaseEventData {
    readonly EventSystem event_system;

    public BaseEventData(EventSystem eventSystem) {
      event_system = eventSystem;
    }
  }

  public class PointerEventData : BaseEventData {
    public Vector2 position;
    public Vector2 pressPosition;
    public RaycastResult pointerCurrentRaycast;
    public int clickCount;

    public PointerEventData(EventSystem eventSystem) : base(eventSystem) {
    }
  }

  public struct RaycastResult {
    public GameObject gameObject;
    public Vector2 screenPosition;
  }
}
