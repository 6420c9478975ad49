/*
 * Sends an FPS estimate to analytics every 30 seconds of unscaled time. Timing starts at the first
 * scene transition, because ttl starts at -1. Unpausing suspends sampling for 1 second.
 */
using UnityEngine;

public class PerformanceReporter
  : MonoBehaviour
{
  private float reporting_interval = 30f;
  private float avg_dt = 0;
  private float suspend_ttl = 0;
  private float ttl = -1;

  void Start()
  {
    GetComponent<FabSceneManager>().on_transition += () =>
    {
      ttl = reporting_interval;
    };
    GetComponent<RootController>().on_pause += (bool is_paused) =>
    {
      if (is_paused == false)
        suspend_ttl = 1f;
    };
  }

  void Update()
  {
    if (suspend_ttl > 0f)
    {
      // Frames of 1 second or more do not count down the suspension, so a single long frame on
      // resume cannot end it.
      if (Time.unscaledDeltaTime < 1f)
        suspend_ttl -= Time.unscaledDeltaTime;

      return;
    }

    // Moving average with weight 0.1: an average of 0.016 and a frame of 0.026 give 0.017.
    avg_dt += (Time.unscaledDeltaTime - avg_dt) * 0.1f;
    if (ttl > 0f)
    {
      ttl -= Time.unscaledDeltaTime;
      if (ttl <= 0f)
      {
        // An average of 0.02 seconds reports 50 FPS.
        PPAnalytics.FPS(GetComponent<FabSceneManager>().current_scene.name, (int)(1f / avg_dt));
        ttl = reporting_interval;
      }
    }
  }
}
