using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

/// <summary>
/// An on/off switch. A click flips isOn while the toggle is active, enabled and interactable.
/// onValueChanged is raised whenever isOn changes, whether by a click or by code.
/// </summary>
public class PPToggle : Selectable, IPointerClickHandler
{
    public event System.Action<bool> onValueChanged;

    [SerializeField] bool is_on;

    public bool isOn
    {
        get { return is_on; }
        set
        {
            if (is_on == value)
            {
                return;
            }
            is_on = value;
            if (onValueChanged != null)
            {
                onValueChanged(is_on);
            }
        }
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!isActiveAndEnabled || !IsInteractable())
        {
            return;
        }
        isOn = !isOn;
    }
}
