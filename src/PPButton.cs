using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// The game's own button. It is not a UnityEngine.UI.Button, so WarUtil looks for it apart. A
/// click raises onClick while the button is active, enabled and interactable (a parent CanvasGroup
/// that is not interactable switches it off too).
/// </summary>
[RequireComponent(typeof(Image))]
public class PPButton : Selectable, IPointerClickHandler
{
    public UnityEvent onClick = new UnityEvent();

    /// <summary>
    /// True while a pointer is held down on the button and still over it.
    /// </summary>
    public new bool IsPressed()
    {
        return base.IsPressed();
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isActiveAndEnabled || !IsInteractable())
        {
            return;
        }
        onClick.Invoke();
    }
}
