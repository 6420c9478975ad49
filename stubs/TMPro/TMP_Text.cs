// Stand-in for TextMeshPro's TMP_Text, TextMeshProUGUI (the UI label) and TextMeshPro (the
// in-world label): each holds its string, size, alignment and spacing; the host prints the string.
// preferredHeight comes from plain metrics (each character half the font size wide, lines one font
// size high), wrapped to the RectTransform's width.
using UnityEngine;
using UnityEngine.UI;

namespace TMPro {
  public enum TextAlignmentOptions {
    TopLeft,
    Center,
    MidlineLeft
  }

  public abstract class TMP_Text : MaskableGraphic {
    [SerializeField] string text_value = "";
    [SerializeField] float font_size = 36f;
    [SerializeField] TextAlignmentOptions alignment_value = TextAlignmentOptions.TopLeft;
    [SerializeField] float line_spacing;

    public virtual string text {
      get { return text_value; }
      set { text_value = value ?? ""; }
    }

    public float fontSize {
      get { return font_size; }
      set { font_size = value; }
    }

    public virtual TextAlignmentOptions alignment {
      get { return alignment_value; }
      set { alignment_value = value; }
    }

    // Extra space between lines, in hundredths of the font size.
    public float lineSpacing {
      get { return line_spacing; }
      set { line_spacing = value; }
    }

    // Height the current text needs when wrapped to this label's width.
    public float preferredHeight {
      get {
        RectTransform rt = rectTransform;
        float box_width = rt != null ? rt.rect.width : 0f;
        return PlainTextMetrics.height(text_value, font_size, box_width, line_spacing);
      }
    }
  }

  public class TextMeshProUGUI : TMP_Text {
  }

  // Drawn in the world, not on a canvas, so pointer raycasts pass through it.
  public class TextMeshPro : TMP_Text {
    [SerializeField] int sorting_order;

    public TextMeshPro() {
      raycastTarget = false;
    }

    public int sortingOrder {
      get { return sorting_order; }
      set { sorting_order = value; }
    }
  }
}
