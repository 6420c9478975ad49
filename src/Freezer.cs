using UnityEngine;

/// <summary>
/// Sits on the GUI camera and holds the screen still while the scene under it is hidden and
/// something else (a dialog) is shown. There is no picture to hold here, so freezing is a flag;
/// both calls finish at once and then call on_complete (which may be null).
/// </summary>
public class Freezer : MonoBehaviour
{
    bool is_frozen;

    public bool IsFrozen()
    {
        return is_frozen;
    }

    public void Freeze(System.Action on_complete)
    {
        is_frozen = true;
        Util.CallIfNotNull(on_complete);
    }

    public void Unfreeze(System.Action on_complete)
    {
        is_frozen = false;
        Util.CallIfNotNull(on_complete);
    }
}
