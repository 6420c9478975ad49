// Stand-in for UnityEngine.EventSystems' handler interfaces: a component implementing one of them
// receives that event when ExecuteEvents sends it to the component's GameObject.
namespace UnityEngine.EventSystems {
  public interface IEventSystemHandler {
  }

  public interface IPointerDownHandler : IEventSystemHandler {
    void OnPointerDown(PointerEventData eventData);
  }

  public interface IPointerUpHandler : IEventSystemHandler {
    void OnPointerUp(PointerEventData eventData);
  }

  public interface IPointerClickHandler : IEventSystemHandler {
    void OnPointerClick(PointerEventData eventData);
  }

  public interface IPointerEnterHandler : IEventSystemHandler {
    void OnPointerEnter(PointerEventData eventData);
  }

  public interface IPointerExitHandler : IEventSystemHandler {
    void OnPointerExit(PointerEventData eventData);
  }
}
