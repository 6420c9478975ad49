// Stand-in for UnityEngine.Time: clocks advanced by the player loop (EngineLoop), one fixed step
// per frame. deltaTime = step * timeScale; the unscaled clocks (unscaledTime and
// realtimeSinceStartup) advance by the step whatever the scale. Inside FixedUpdate, deltaTime is
// fixedDeltaTime, as in Unity.
namespace UnityEngine {
  public static class Time {
    internal static double scaled_clock;
    internal static double unscaled_clock;
    internal static float delta;
    internal static float unscaled_delta;
    internal static bool in_fixed_update;
    static float time_scale = 1f;
    static float fixed_delta = 0.02f;
    static int frame_count;

    public static float time {
      get { return (float)scaled_clock; }
    }

    public static float unscaledTime {
      get { return (float)unscaled_clock; }
    }

    public static float realtimeSinceStartup {
      get { return (float)unscaled_clock; }
    }

    public static float deltaTime {
      get { return in_fixed_update ? fixed_delta : delta; }
    }

    public static float unscaledDeltaTime {
      get { return unscaled_delta; }
    }

    public static float fixedDeltaTime {
      get { return fixed_delta; }
      set { fixed_delta = value > 0.0001f ? value : 0.0001f; }
    }

    public static float timeScale {
      get { return time_scale; }
      set { time_scale = value < 0f ? 0f : value; }
    }

    public static int frameCount {
      get { return frame_count; }
    }

    internal static void begin_frame(float step) {
      frame_count++;
      unscaled_delta = step;
      delta = step * time_scale;
      unscaled_clock += step;
      scaled_clock += delta;
    }

    internal static void reset() {
      scaled_clock = 0;
      unscaled_clock = 0;
      delta = 0f;
      unscaled_delta = 0f;
      in_fixed_update = false;
      time_scale = 1f;
      fixed_delta = 0.02f;
      frame_count = 0;
    }
  }
}
