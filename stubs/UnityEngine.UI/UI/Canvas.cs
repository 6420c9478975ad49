// Stand-in for UnityEngine.UI's CanvasScaler and GraphicRaycaster. The scaler only keeps its
// setting; a disabled GraphicRaycaster stops EventSystem.RaycastAll from hitting the graphics
// under it.
namespace UnityEngine.UI {
  public class CanvasScaler : MonoBehaviour {
    [SerializeField] float dynamic_pixels_per_unit = 1f;

    public float dynamicPixelsPerUnit {
      get { return dynamic_pixels_per_unit; }
      set { dynamic_pixels_per_unit = value; }
    }
  }

  public class GraphicRaycaster : MonoBehaviour {
  }
}
