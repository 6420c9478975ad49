// Stand-in for UnityEngine.Input, Touch, TouchPhase and KeyCode. There is no device: the host or
// a test feeds the current frame's touches with the own feed_touches and key presses with
// press_key; both are cleared when the frame ends (EngineLoop.Step).
using System.Collections.Generic;

namespace UnityEngine {
  public enum TouchPhase {
    Began = 0,
    Moved = 1,
    Stationary = 2,
    Ended = 3,
    Canceled = 4
  }

  public enum KeyCode {
    None = 0,
    Escape = 27,
    A = 97
  }

  public struct Touch {
    public int fingerId { get; set; }
    public Vector2 position { get; set; }
    public Vector2 deltaPosition { get; set; }
    public float deltaTime { get; set; }
    public int tapCount { get; set; }
    public TouchPhase phase { get; set; }
  }

  public static class Input {
    static Touch[] frame_touches = new Touch[0];
    static readonly HashSet<KeyCode> keys_down = new HashSet<KeyCode>();

    public static Touch[] touches {
      get { return (Touch[])frame_touches.Clone(); }
    }

    public static int touchCount {
      get { return frame_touches.Length; }
    }

    public static bool GetKeyDown(KeyCode key) {
      return keys_down.Contains(key);
    }

    // Own: the touches of the coming frame.
    public static void feed_touches(params Touch[] touches) {
      frame_touches = touches == null ? new Touch[0] : (Touch[])touches.Clone();
    }

    // Own: a key pressed down in the coming frame.
    public static void press_key(KeyCode key) {
      keys_down.Add(key);
    }

    internal static void end_frame() {
      if (frame_touches.Length > 0) frame_touches = new Touch[0];
      keys_down.Clear();
    }

    internal static void reset() {
      end_frame();
    }
  }
}
