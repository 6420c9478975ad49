// Stand-in for UnityEngine.UI's layout components (LayoutGroup, VerticalLayoutGroup,
// GridLayoutGroup, LayoutElement): they hold the settings the game reads and writes; no layout pass
// moves children headless.
namespace UnityEngine.UI {
  public abstract class LayoutGroup : MonoBehaviour {
    [SerializeField] RectOffset padding_value = new RectOffset();

    public RectOffset padding {
      get { return padding_value; }
      // Only stores the offset; Unity's setter also marks the layout dirty so it gets rebuilt,
      // which this stub never does.
      set { padding_value = value; }
    }
  }

  public class VerticalLayoutGroup : LayoutGroup {
  }

  public class GridLayoutGroup : LayoutGroup {
    [SerializeField] Vector2 cell_size = new Vector2(100f, 100f);
    [SerializeField] Vector2 spacing_value = Vector2.zero;

    public Vector2 cellSize {
      get { return cell_size; }
      set { cell_size = value; }
    }

    public Vector2 spacing {
      get { return spacing_value; }
      set { spacing_value = value; }
    }
  }

  public class LayoutElement : MonoBehaviour {
    [SerializeField] bool ignore_layout;
    [SerializeField] float preferred_width = -1f;
    [SerializeField] float preferred_height = -1f;

    public virtual bool ignoreLayout {
      get { return ignore_layout; }
      set { ignore_layout = value; }
    }

    // -1 means unset.
    public virtual float preferredWidth {
      get { return preferred_width; }
      set { preferred_width = value; }
    }

    public virtual float preferredHeight {
      get { return preferred_height; }
      set { preferred_height = value; }
    }
  }
}
