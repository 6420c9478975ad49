/*
 * Keeps the game root scaled to the screen and shakes the camera. Update rescales whenever the
 * screen size changes, and the same scale also sets the orthographic size and 2D gravity. Shake
 * runs one decaying shake, and StartShake runs a steady one until StopShake. Both are coroutines
 * that step about 30 times a second in unscaled time and share the is_shaking flag.
 */
using System.Collections;
using UnityEngine;

using Lean;

public class CameraController : MonoBehaviour {

  public GameObject root_go;

  int base_width = 302;
  int base_height = 480;

  int current_width;
  int current_height;

  float current_scale;

  public Camera cam;

  bool is_shaking;

  bool is_shaking_continuous;

  void Start() {
    cam = gameObject.GetComponentInChildren<Camera>();

    if (root_go == null) {
      root_go = UnityUtil.GetRoot();
    }

    RescaleRoot();
  }
	
	void Update() {
    if (current_height != Screen.height || current_width != Screen.width) {
      RescaleRoot();
    }
  }

  public void StartShake() {
    is_shaking_continuous = true;
    StartCoroutine("DoShakeContinuous");
  }

  public void StopShake() {
    is_shaking_continuous = false;
  }

  public void Shake(float duration = 0.5f) {
    // Ignored while any shake is running, including a continuous one.
    if (is_shaking) return;

    StartCoroutine("DoShakeMomentary", duration);
  }

  public Vector2 GetWorldDimensions() {
    // this only works in ortho mode
    float height = cam.orthographicSize * 2;
    float width = height * cam.aspect;
    return new Vector2(width, height);
  }

  void RescaleRoot() {
    if (root_go == null) return;

    current_width = Screen.width;
    current_height = Screen.height;

    // determine the scale of the root go so that scaled 302x480 is as close to but less than the screen size
    current_scale = Mathf.Min((float)Screen.width / base_width, (float)Screen.height / base_height);

    // Snaps the scale down to steps of 0.5. A 1080x1920 screen gives min(3.58, 4.0) = 3.58, which
    // floors to 3.5.
    current_scale = Mathf.FloorToInt(current_scale/0.5f) * 0.5f;

    // set the scale of the root game object
    root_go.transform.localScale = new Vector3(current_scale, current_scale, current_scale);

    // set the orthographic size so that camera view is the same as the base resolution, scaled
    cam.orthographicSize = current_height / 100f / 2f;

    // Gravity scales with the root, so at scale 3.5 it is -11.445.
    Physics2D.gravity = new Vector2(0f, -3.27f * current_scale);
  }

  IEnumerator DoShakeMomentary(float duration) {
    is_shaking = true;

    float shake_start_time = Time.unscaledTime;
    float max_intensity = 0.25f;

    while (Time.unscaledTime - shake_start_time < duration) {
      // shake 
      float t = (Time.unscaledTime - shake_start_time) / duration;
      // Intensity eases from 0.25 down to 0 over the duration. The x offset is halved, the y
      // offset is quartered, and z comes from this controller's own transform.
      float intensity = Mathf.SmoothStep(max_intensity, 0f, t);
      Vector2 offset = intensity * Random.insideUnitCircle;
      cam.transform.localPosition = new Vector3(
          offset.x * 0.5f,
          offset.y * 0.25f,
          transform.localPosition.z);
      yield return UnityUtil.WaitForUnscaledSeconds(1f / 30f);
    }

    cam.transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

    is_shaking = false;
  }

  IEnumerator DoShakeContinuous() {
    is_shaking = true;

    float max_intensity = 0.125f;
    while (is_shaking_continuous) {
      // While paused, the camera is held at the origin instead of jittering, at this
      // controller's own z as in a momentary shake.
      if (UnityUtil.is_paused) {
        cam.transform.localPosition = new Vector3(0, 0, transform.localPosition.z);
      } else {
        Vector2 offset = max_intensity * Random.insideUnitCircle;
        cam.transform.localPosition = new Vector3(
            offset.x * 0.75f,
            offset.y * 0.5f,
            transform.localPosition.z);
      }

      yield return UnityUtil.WaitForUnscaledSeconds(1f / 30f);
    }

    cam.transform.localPosition = new Vector3(0, 0, transform.localPosition.z);

    is_shaking = false;
  }
}
