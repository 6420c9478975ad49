// Stand-in for UnityEngine.UI's ScrollRect and Scrollbar. Nothing is dragged headless, so the
// scroll view only keeps the velocity it is given.
namespace UnityEngine.UI {
  public class ScrollRect : MonoBehaviour {
    [SerializeField] Vector2 velocity_value;

    public Vector2 velocity {
      get { return velocity_value; }
      set { velocity_value = value; }
    }
  }

  public class Scrollbar : Selectable {
  }
}
