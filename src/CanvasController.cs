/*
 * Turns its canvas into a world-space canvas sized to the safe area and kept in step with the
 * root's scale. Rescale runs in Start, and Update runs it again whenever the root's lossy x scale
 * changes, such as after CameraController rescales the root.
 */
using UnityEngine;
using UnityEngine.UI;

using Lean;

public class CanvasController : MonoBehaviour {

  float synced_root_scale;

  // Use this for initialization
  void Start() {
    GetComponent<Canvas>().worldCamera = UnityUtil.GetGUICamera();
    Rescale();
  }


  public void Rescale() {
    // sync with root scale
    GameObject root = UnityUtil.GetRoot();

    GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;

    synced_root_scale = root.transform.lossyScale.x;

    GetComponent<RectTransform>().sizeDelta = new Vector2(
        PPScreen.safe_area.width / synced_root_scale,
        PPScreen.safe_area.height / synced_root_scale);

    // World units per screen pixel: an orthographic size of 9.6 over 1920 pixels gives 0.01.
    float unit_scale = 
        GetComponent<Canvas>().worldCamera.orthographicSize * 2 / Screen.height;

    transform.localScale = 
        unit_scale
        * new Vector3(1f, 1f, 1f);

    GetComponent<RectTransform>().anchoredPosition = 
        new Vector2(
        0,
        PPScreen.safe_area.y / (synced_root_scale * 100f) / 2f
        );

    GetComponent<CanvasScaler>().dynamicPixelsPerUnit = 8f;
  }

  void Update() {
    float root_scale = UnityUtil.GetRoot().transform.lossyScale.x;
    if (root_scale != synced_root_scale) {
      Rescale();
    }
	}
}
