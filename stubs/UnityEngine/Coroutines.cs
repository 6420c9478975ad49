// Stand-in for Unity's coroutine machinery: YieldInstruction, WaitForSeconds,
// WaitForSecondsRealtime, WaitForEndOfFrame, CustomYieldInstruction, AsyncOperation and the
// Coroutine handle, plus the runner the player loop drives. A coroutine runs at once up to its
// first yield; then: null or any other value waits one frame; WaitForSeconds waits scaled time,
// WaitForSecondsRealtime unscaled time; WaitForEndOfFrame resumes at the end of the frame; a
// nested IEnumerator (a CustomYieldInstruction is one) runs to its end before the outer one goes
// on; a Coroutine handle or an AsyncOperation is waited for until done.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
  public class YieldInstruction {
  }

  public sealed class WaitForSeconds : YieldInstruction {
    internal readonly float seconds;

    public WaitForSeconds(float seconds) {
      this.seconds = seconds;
    }
  }

  public sealed class WaitForSecondsRealtime : YieldInstruction {
    internal readonly float seconds;

    public WaitForSecondsRealtime(float time) {
      seconds = time;
    }
  }

  public sealed class WaitForEndOfFrame : YieldInstruction {
  }

  public abstract class CustomYieldInstruction : IEnumerator {
    public abstract bool keepWaiting { get; }

    public object Current {
      get { return null; }
    }

    public bool MoveNext() {
      return keepWaiting;
    }

    public virtual void Reset() {
    }
  }

  // Own hooks for the stand-ins that make operations (scene loads, web requests): report_progress
  // and mark_done; tick() is called once a frame while the operation is registered with the loop.
  public class AsyncOperation : YieldInstruction {
    float progress_value;
    bool done;

    public event Action<AsyncOperation> completed;

    public virtual bool isDone {
      get { return done; }
    }

    public virtual float progress {
      get { return progress_value; }
    }

    public bool allowSceneActivation { get; set; } = true;

    public void report_progress(float value) {
      progress_value = Mathf.Clamp01(value);
    }

    public void mark_done() {
      if (done) return;
      done = true;
      progress_value = 1f;
      if (completed != null) completed(this);
    }

    protected internal virtual void tick() {
    }
  }

  public sealed class Coroutine : YieldInstruction {
    internal MonoBehaviour owner;
    internal string method_name;
    internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
    internal bool done;

    internal enum Wait { NextFrame, ScaledTime, UnscaledTime, EndOfFrame, Handle, Operation }
    internal Wait wait;
    internal double wait_until;
    internal int yield_frame;
    internal Coroutine wait_handle;
    internal AsyncOperation wait_operation;

    internal Coroutine() {
    }
  }

  internal static class Coroutines {
    internal static readonly List<Coroutine> running = new List<Coroutine>();

    internal static Coroutine start(MonoBehaviour owner, IEnumerator routine, string method_name) {
      Coroutine c = new Coroutine();
      c.owner = owner;
      c.method_name = method_name;
      c.stack.Push(routine);
      running.Add(c);
      owner.coroutines.Add(c);
      advance(c);
      return c;
    }

    internal static void stop(Coroutine c) {
      if (c.done) return;
      c.done = true;
      running.Remove(c);
      c.owner.coroutines.Remove(c);
    }

    internal static void stop_all(MonoBehaviour owner) {
      if (owner.coroutines.Count == 0) return;
      foreach (Coroutine c in owner.coroutines.ToArray()) stop(c);
    }

    // Runs the coroutine until it yields something to wait for, or ends.
    static void advance(Coroutine c) {
      while (!c.done) {
        IEnumerator top = c.stack.Peek();
        bool moved;
        try {
          moved = top.MoveNext();
        } catch (Exception e) {
          stop(c);
          EngineLoop.report(e);
          return;
        }
        if (c.done) return;
        if (!moved) {
          c.stack.Pop();
          if (c.stack.Count == 0) {
            stop(c);
            return;
          }
          continue;
        }
        object yielded = top.Current;
        c.yield_frame = Time.frameCount;
        c.wait_handle = null;
        c.wait_operation = null;
        if (yielded is WaitForSeconds) {
          c.wait = Coroutine.Wait.ScaledTime;
          c.wait_until = Time.scaled_clock + ((WaitForSeconds)yielded).seconds;
        } else if (yielded is WaitForSecondsRealtime) {
          c.wait = Coroutine.Wait.UnscaledTime;
          c.wait_until = Time.unscaled_clock + ((WaitForSecondsRealtime)yielded).seconds;
        } else if (yielded is WaitForEndOfFrame) {
          c.wait = Coroutine.Wait.EndOfFrame;
        } else if (yielded is Coroutine) {
          c.wait = Coroutine.Wait.Handle;
          c.wait_handle = (Coroutine)yielded;
        } else if (yielded is AsyncOperation) {
          c.wait = Coroutine.Wait.Operation;
          c.wait_operation = (AsyncOperation)yielded;
        } else if (yielded is IEnumerator) {
          c.stack.Push((IEnumerator)yielded);
          continue;
        } else {
          c.wait = Coroutine.Wait.NextFrame;
        }
        return;
      }
    }

    static bool ready(Coroutine c) {
      switch (c.wait) {
        case Coroutine.Wait.NextFrame:
          return Time.frameCount > c.yield_frame;
        case Coroutine.Wait.ScaledTime:
          return Time.frameCount > c.yield_frame && Time.scaled_clock + 1e-9 >= c.wait_until;
        case Coroutine.Wait.UnscaledTime:
          return Time.frameCount > c.yield_frame && Time.unscaled_clock + 1e-9 >= c.wait_until;
        case Coroutine.Wait.Handle:
          return c.wait_handle.done;
        case Coroutine.Wait.Operation:
          return c.wait_operation.isDone;
        default:
          return false;
      }
    }

    static bool owner_gone(Coroutine c) {
      return c.owner.is_destroyed || c.owner.game_object == null || !c.owner.game_object.is_live;
    }

    // The per-frame pass after Update.
    internal static void run_frame() {
      foreach (Coroutine c in running.ToArray()) {
        if (c.done || c.wait == Coroutine.Wait.EndOfFrame) continue;
        if (owner_gone(c)) { stop(c); continue; }
        if (ready(c)) advance(c);
      }
    }

    // The pass at the end of the frame, for WaitForEndOfFrame.
    internal static void run_end_of_frame() {
      foreach (Coroutine c in running.ToArray()) {
        if (c.done || c.wait != Coroutine.Wait.EndOfFrame) continue;
        if (owner_gone(c)) { stop(c); continue; }
        advance(c);
      }
    }

    internal static void clear() {
      foreach (Coroutine c in running) c.done = true;
      running.Clear();
    }
  }
}
