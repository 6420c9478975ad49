// Stand-in for UnityEngine.Animator and AnimatorStateInfo. There are no animation clips: Play
// enters the named state, SetTrigger enters a state named after the trigger (and records the
// trigger in the own fired_triggers list); a state lasts the own state_length seconds of game time
// (scaled by speed), so normalizedTime goes from 0 to 1 over that time and on. Parameters set
// with SetBool/SetInteger/SetFloat can be read back.
using System.Collections.Generic;

namespace UnityEngine {
  public struct AnimatorStateInfo {
    internal string state_name;
    internal float normalized_time;
    internal float state_length;

    public float normalizedTime { get { return normalized_time; } }
    public float length { get { return state_length; } }

    public bool IsName(string name) {
      return state_name == name;
    }
  }

  public sealed class Animator : Behaviour {
    public float state_length = 1f;
    public readonly List<string> fired_triggers = new List<string>();
    string state_name = "";
    double state_start;
    readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
    readonly Dictionary<string, int> ints = new Dictionary<string, int>();
    readonly Dictionary<string, float> floats = new Dictionary<string, float>();

    public float speed { get; set; } = 1f;

    void enter(string state) {
      state_name = state;
      state_start = Time.scaled_clock;
    }

    public void Play(string stateName) {
      enter(stateName);
    }

    public void SetTrigger(string name) {
      fired_triggers.Add(name);
      enter(name);
    }

    public void SetBool(string name, bool value) { bools[name] = value; }
    public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    public void SetInteger(string name, int value) { ints[name] = value; }
    public int GetInteger(string name) { int v; return ints.TryGetValue(name, out v) ? v : 0; }
    public void SetFloat(string name, float value) { floats[name] = value; }
    public float GetFloat(string name) { float v; return floats.TryGetValue(name, out v) ? v : 0f; }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) {
      AnimatorStateInfo info = new AnimatorStateInfo();
      info.state_name = state_name;
      info.state_length = state_length;
      info.normalized_time = state_length <= 0f ? 1f : (float)((Time.scaled_clock - state_start) * speed / state_length);
      return info;
    }
  }
}
