// Stand-in for UnityEngine.Animator and AnimatorStateInfo. There are no animation clips: Play
// enters the named state, SetTrigger enters a state named after the trigger (and records the
// trigger in the own fired_triggers list); a state lasts the own state_length seconds of game time
// (scaled by speed), so normalizedTime goes from 0 to 1 over that time and on. Own add_event
// stands in for a clip's animation event: when the named state has run its length, the method is
// sent to the Animator's GameObject (SendMessage), once per entry into the state.
using System;
using System.Collections.Generic;

namespace UnityEngine {
  public struct AnimatorStateInfo {
    internal string state_name;
    internal float normalized_time;

    public float normalizedTime { get { return normalized_time; } }

    public bool IsName(string name) {
      return state_name == name;
    }
  }

  public sealed class Animator : Behaviour {
    public float state_length = 1f;
    public readonly List<string> fired_triggers = new List<string>();
    string state_name = "";
    double state_start;

    readonly Dictionary<string, List<string>> state_events = new Dictionary<string, List<string>>();
    bool has_sent_events;
    static readonly List<Animator> with_events = new List<Animator>();
    static bool is_hooked;

    static Animator() {
      EngineLoop.on_reset += () => { with_events.Clear(); is_hooked = false; };
    }

    public float speed { get; set; } = 1f;

    void enter(string state) {
      state_name = state;
      state_start = Time.scaled_clock;
      has_sent_events = false;
    }

    public void add_event(string state, string method_name) {
      if (!state_events.ContainsKey(state)) {
        state_events[state] = new List<string>();
      }
      state_events[state].Add(method_name);
      if (!with_events.Contains(this)) {
        with_events.Add(this);
      }
      if (!is_hooked) {
        is_hooked = true;
        EngineLoop.after_update += send_due_events;
      }
    }

    static void send_due_events(float dt, float unscaled_dt) {
      with_events.RemoveAll(a => a == null);
      foreach (Animator a in with_events.ToArray()) {
        List<string> methods;
        if (a.has_sent_events || !a.isActiveAndEnabled || !a.state_events.TryGetValue(a.state_name, out methods)
            || a.GetCurrentAnimatorStateInfo(0).normalizedTime < 1f) {
          continue;
        }
        a.has_sent_events = true;
        foreach (string method in methods) {
          a.gameObject.SendMessage(method, SendMessageOptions.DontRequireReceiver);
        }
      }
    }

    public void Play(string stateName) {
      enter(stateName);
    }

    public void SetTrigger(string name) {
      fired_triggers.Add(name);
      enter(name);
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
      AnimatorStateInfo info = new AnimatorStateInfo();
      info.state_name = state_name;
      info.normalized_time = state_length <= 0f ? 1f : (float)((Time.scaled_clock - state_start) * speed / state_length);
      return info;
    }
  }
}
