// Stand-in for UnityEngine.UI's Selectable, SpriteState and Button: interactable state (also
// switched off by a parent CanvasGroup), pointer down/inside tracking, and Button's onClick raised
// by a pointer click.
using System;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
  [Serializable]
  public struct SpriteState {
    public Sprite pressedSprite;
  }

  public class Selectable : MonoBehaviour, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler, IPointerExitHandler {
    [SerializeField] bool interactable_value = true;
    [SerializeField] SpriteState sprite_state;
    [NonSerialized] bool pointer_down;
    [NonSerialized] bool pointer_inside;

    public bool interactable {
      get { return interactable_value; }
      set { interactable_value = value; }
    }

    public SpriteState spriteState {
      get { return sprite_state; }
      set { sprite_state = value; }
    }

    // Interactable itself and not switched off by an enabled CanvasGroup up the hierarchy.
    public virtual bool IsInteractable() {
      if (!interactable_value) {
        return false;
      }
      Transform t = transform;
      while (t != null) {
        CanvasGroup group = t.GetComponent<CanvasGroup>();
        if (group != null && group.enabled && !group.interactable) {
          return false;
        }
        t = t.parent;
      }
      return true;
    }

    // Held down with the pointer still over it.
    protected bool IsPressed() {
      return isActiveAndEnabled && pointer_down && pointer_inside;
    }

    public virtual void OnPointerDown(PointerEventData eventData) {
      pointer_down = true;
    }

    public virtual void OnPointerUp(PointerEventData eventData) {
      pointer_down = false;
    }

    public virtual void OnPointerEnter(PointerEventData eventData) {
      pointer_inside = true;
    }

    public virtual void OnPointerExit(PointerEventData eventData) {
      pointer_inside = false;
    }

    protected virtual void OnDisable() {
      pointer_down = false;
      pointer_inside = false;
    }
  }

  public class Button : Selectable, IPointerClickHandler {
    [Serializable]
    public class ButtonClickedEvent : UnityEvent {
    }

    [SerializeField] ButtonClickedEvent on_click = new ButtonClickedEvent();

    public ButtonClickedEvent onClick {
      get { return on_click; }
      set { on_click = value; }
    }

    public virtual void OnPointerClick(PointerEventData eventData) {
      if (!isActiveAndEnabled || !IsInteractable()) {
        return;
      }
      on_click.Invoke();
    }
  }
}
