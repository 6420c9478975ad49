// Stand-in for UnityEngine.UI's Graphic and MaskableGraphic: a UI element's colour and whether it
// catches pointer raycasts. Nothing is drawn.
namespace UnityEngine.UI {
  [RequireComponent(typeof(RectTransform))]
  public abstract class Graphic : MonoBehaviour {
    [SerializeField] Color color_value = Color.white;
    [SerializeField] bool raycast_target = true;

    public virtual Color color {
      get { return color_value; }
      set { color_value = value; }
    }

    public virtual bool raycastTarget {
      get { return raycast_target; }
      set { raycast_target = value; }
    }

    public RectTransform rectTransform {
      get { return transform as RectTransform; }
    }
  }

  public abstract class MaskableGraphic : Graphic {
  }
}
