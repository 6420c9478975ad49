// Own helper for the platform service stand-ins (web requests, billing, ads): runs their answers on
// the player loop's next frame, on the main thread, the way the real services call back.
using System;
using System.Collections.Concurrent;
using System.Runtime.ExceptionServices;
using System.Threading;
using UnityEngine;

namespace Stubs.Services {
  internal static class ServiceQueue {
    static readonly ConcurrentQueue<Entry> queue = new ConcurrentQueue<Entry>();
    static readonly object hook_lock = new object();
    static bool is_hooked;
    static readonly object flight_lock = new object();
    static int in_flight;
    static int generation_value;

    struct Entry {
      public int generation;
      public Action action;
    }

    static ServiceQueue() {
      EngineLoop.on_reset += OnReset;
    }

    // Bumped by each EngineLoop.Reset; answers posted for an older generation are dropped.
    public static int generation {
      get { return generation_value; }
    }

    // Runs the action on the next frame (any thread may post).
    public static void Post(Action action) {
      Post(generation_value, action);
    }

    // Runs the action on the next frame unless the loop was reset since `for_generation`.
    public static void Post(int for_generation, Action action) {
      if (for_generation != generation_value) {
        return;
      }
      EnsureHooked();
      queue.Enqueue(new Entry { generation = for_generation, action = action });
    }

    static void EnsureHooked() {
      lock (hook_lock) {
        if (!is_hooked) {
          EngineLoop.after_update += Drain;
          is_hooked = true;
        }
      }
    }

    // Own: work under way on another thread (a request sent). Until it ends, each frame waits for
    // it in real time (at most max_wait_seconds), so its answer comes in the next frame however
    // long the other side took, as the loop's time is its own.
    public static void BeginWork() {
      lock (flight_lock) {
        in_flight++;
      }
      EnsureHooked();
    }

    public static void EndWork() {
      lock (flight_lock) {
        in_flight--;
        Monitor.PulseAll(flight_lock);
      }
    }

    const double max_wait_seconds = 30.0;

    static void WaitForWork() {
      DateTime until = DateTime.UtcNow.AddSeconds(max_wait_seconds);
      lock (flight_lock) {
        while (in_flight > 0 && DateTime.UtcNow < until) {
          Monitor.Wait(flight_lock, until - DateTime.UtcNow);
        }
      }
    }

    // Runs what was queued before this frame; what those actions post waits for the next frame.
    // The first exception thrown goes on to the loop (which logs or rethrows it, as set there)
    // after the rest have run; later ones are logged.
    static void Drain(float delta_time, float unscaled_delta_time) {
      WaitForWork();
      ExceptionDispatchInfo first_failure = null;
      int count = queue.Count;
      for (int i = 0; i < count; i++) {
        Entry entry;
        if (!queue.TryDequeue(out entry)) {
          break;
        }
        if (entry.generation != generation_value) {
          continue;
        }
        try {
          entry.action();
        } catch (Exception ex) {
          if (first_failure == null) {
            first_failure = ExceptionDispatchInfo.Capture(ex);
          } else {
            Debug.LogException(ex);
          }
        }
      }
      if (first_failure != null) {
        first_failure.Throw();
      }
    }

    static void OnReset() {
      lock (hook_lock) {
        is_hooked = false;
      }
      generation_value++;
      Entry dropped;
      while (queue.TryDequeue(out dropped)) {
      }
    }
  }
}
