// Stand-in for UnityEngine's TextGenerator and TextGenerationSettings (namespace UnityEngine as in
// Unity, kept with the UI stand-ins): measures text with the plain metrics below, no real font.
namespace UnityEngine {
  public struct TextGenerationSettings {
    public int fontSize;
    public Vector2 generationExtents;
  }

  public class TextGenerator {
    // Width of the longest line of str.
    public float GetPreferredWidth(string str, TextGenerationSettings settings) {
      return UI.PlainTextMetrics.width(str, settings.fontSize);
    }
  }
}

namespace UnityEngine.UI {
  // Plain metrics shared by the text stand-ins: every character is half the font size wide, every
  // line one font size high (plus any extra line spacing).
  internal static class PlainTextMetrics {
    public static float char_width(float font_size) {
      return font_size * 0.5f;
    }

    public static float width(string str, float font_size) {
      if (string.IsNullOrEmpty(str)) {
        return 0f;
      }
      int longest = 0;
      foreach (string line in str.Split('\n')) {
        longest = Mathf.Max(longest, line.Length);
      }
      return longest * char_width(font_size);
    }

    // Number of lines str takes when wrapped to box_width (no wrapping when box_width <= 0).
    public static int line_count(string str, float font_size, float box_width) {
      if (string.IsNullOrEmpty(str)) {
        return 0;
      }
      string[] lines = str.Split('\n');
      if (box_width <= 0) {
        return lines.Length;
      }
      int per_line = Mathf.Max(1, Mathf.FloorToInt(box_width / char_width(font_size)));
      int count = 0;
      foreach (string line in lines) {
        count += line.Length == 0 ? 1 : (line.Length + per_line - 1) / per_line;
      }
      return count;
    }

    // Height of str wrapped to box_width; line_spacing is extra space between lines in hundredths
    // of the font size.
    public static float height(string str, float font_size, float box_width, float line_spacing) {
      int lines = line_count(str, font_size, box_width);
      if (lines == 0) {
        return 0f;
      }
      return lines * font_size + (lines - 1) * font_size * line_spacing / 100f;
    }
  }
}
