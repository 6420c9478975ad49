// Stand-in for UnityEngine.UI's Image: holds its sprite and fill amount; SetNativeSize sizes the
// RectTransform to the sprite.
namespace UnityEngine.UI {
  public class Image : MaskableGraphic {
    [SerializeField] Sprite sprite_value;
    [SerializeField] float fill_amount = 1f;

    public Sprite sprite {
      get { return sprite_value; }
      set { sprite_value = value; }
    }

    // Kept within 0..1.
    public float fillAmount {
      get { return fill_amount; }
      set { fill_amount = Mathf.Clamp01(value); }
    }

    // Makes the RectTransform as large as the sprite's rect; without a sprite nothing changes.
    public virtual void SetNativeSize() {
      if (sprite_value == null || rectTransform == null) {
        return;
      }
      Rect r = sprite_value.rect;
      rectTransform.sizeDelta = new Vector2(r.width, r.height);
    }
  }
}
