// Stand-in for UnityEngine.Events' UnityAction delegate and UnityEvent: a list of runtime
// listeners called in the order they were added. Persistent (inspector) listeners do not exist here.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events {
  public delegate void UnityAction();

  [Serializable]
  public abstract class UnityEventBase {
    // Runtime listeners belong to this event object only, so they are kept outside its fields:
    // a copy made by Instantiate starts without them, as in Unity.
    static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> listener_table =
      new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

    List<Delegate> listeners {
      get { return listener_table.GetValue(this, _ => new List<Delegate>()); }
    }

    protected void add_listener(Delegate call) {
      if (call == null) {
        throw new ArgumentNullException("call");
      }
      listeners.Add(call);
    }

    // A snapshot, so listeners added or removed while invoking take effect from the next Invoke.
    protected Delegate[] listener_snapshot() {
      return listeners.ToArray();
    }

    public void RemoveAllListeners() {
      listeners.Clear();
    }
  }

  [Serializable]
  public class UnityEvent : UnityEventBase {
    public void AddListener(UnityAction call) {
      add_listener(call);
    }

    public void Invoke() {
      foreach (Delegate d in listener_snapshot()) {
        ((UnityAction)d)();
      }
    }
  }
}
