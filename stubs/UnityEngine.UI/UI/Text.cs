// Stand-in for UnityEngine.UI's Text (the legacy label): holds its string and font size; the host
// prints the string.
namespace UnityEngine.UI {
  public class Text : MaskableGraphic {
    [SerializeField] string text_value = "";
    [SerializeField] int font_size = 14;

    public virtual string text {
      get { return text_value; }
      set { text_value = value ?? ""; }
    }

    // The settings TextGenerator measures with: this label's font size within the given extents.
    public TextGenerationSettings GetGenerationSettings(Vector2 extents) {
      TextGenerationSettings settings = new TextGenerationSettings();
      settings.fontSize = font_size;
      settings.generationExtents = extents;
      return settings;
    }
  }
}
