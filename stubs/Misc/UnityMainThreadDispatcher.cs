// Stand-in for UnityMainThreadDispatcher: a scene component that takes actions from any thread
// and runs them on the main thread, once per frame after Update.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UnityMainThreadDispatcher : MonoBehaviour {
  static readonly Queue<Action> queue = new Queue<Action>();
  static volatile UnityMainThreadDispatcher instance;
  static bool hooked;

  static UnityMainThreadDispatcher() {
    EngineLoop.on_reset += () => {
      lock (queue) queue.Clear();
      instance = null;
      hooked = false;
    };
  }

  public static bool Exists() {
    return instance != null;
  }

  public static UnityMainThreadDispatcher Instance() {
    var current = instance;
    if (current == null) throw new Exception("UnityMainThreadDispatcher: no dispatcher in the scene; add one to a GameObject");
    return current;
  }

  public void Enqueue(Action action) {
    if (action == null) return;
    lock (queue) queue.Enqueue(action);
  }

  void Awake() {
    instance = this;
    if (!hooked) {
      hooked = true;
      EngineLoop.after_update += drain;
    }
  }

  void OnDestroy() {
    if (instance == this) instance = null;
  }

  // Runs the actions queued before this frame's drain began; ones they queue wait a frame.
  static void drain(float delta_time, float unscaled_delta_time) {
    Action[] actions;
    lock (queue) {
      actions = queue.ToArray();
      queue.Clear();
    }
    foreach (var action in actions) {
      try {
        action();
      } catch (Exception e) {
        Debug.LogException(e);
      }
    }
  }
}
