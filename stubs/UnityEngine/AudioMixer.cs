// Stand-in for UnityEngine.Audio's mixer types. An AudioMixer (own create_blank, which gives it a
// "Master" group) holds groups (own add_group), exposed parameters (own expose; SetFloat and
// GetFloat work on exposed names only) and snapshots; the own current_snapshot is the one last
// transitioned to.
using System;
using System.Collections.Generic;

namespace UnityEngine.Audio {
  public sealed class AudioMixer : Object {
    readonly List<AudioMixerGroup> groups = new List<AudioMixerGroup>();
    readonly List<AudioMixerSnapshot> snapshots = new List<AudioMixerSnapshot>();
    readonly Dictionary<string, float> defaults = new Dictionary<string, float>();
    readonly Dictionary<string, float> values = new Dictionary<string, float>();

    public AudioMixerSnapshot current_snapshot;

    AudioMixer() {
    }

    public static AudioMixer create_blank(string name) {
      AudioMixer mixer = new AudioMixer();
      mixer.name = name;
      mixer.groups.Add(new AudioMixerGroup(mixer, "Master", "Master"));
      return mixer;
    }

    // Own: a group under Master (or under parent_path, e.g. "Master/music").
    public AudioMixerGroup add_group(string name, string parent_path = "Master") {
      AudioMixerGroup group = new AudioMixerGroup(this, name, parent_path + "/" + name);
      groups.Add(group);
      return group;
    }

    // Own: exposes a parameter with its default value.
    public void expose(string parameter, float default_value) {
      defaults[parameter] = default_value;
      values[parameter] = default_value;
    }

    // Groups whose path contains subPath, ignoring case.
    public AudioMixerGroup[] FindMatchingGroups(string subPath) {
      List<AudioMixerGroup> found = new List<AudioMixerGroup>();
      foreach (AudioMixerGroup g in groups) {
        if (g.path.IndexOf(subPath ?? "", StringComparison.OrdinalIgnoreCase) >= 0) found.Add(g);
      }
      return found.ToArray();
    }

    public AudioMixerSnapshot FindSnapshot(string name) {
      foreach (AudioMixerSnapshot s in snapshots) {
        if (s.name == name) return s;
      }
      return null;
    }

    public bool SetFloat(string name, float value) {
      if (!defaults.ContainsKey(name)) return false;
      values[name] = value;
      return true;
    }

    public bool GetFloat(string name, out float value) {
      return values.TryGetValue(name, out value);
    }

    // The heaviest snapshot becomes current (the blend itself is not modelled).
    public void TransitionToSnapshots(AudioMixerSnapshot[] snapshots, float[] weights, float timeToReach) {
      AudioMixerSnapshot best = null;
      float best_weight = float.NegativeInfinity;
      for (int i = 0; i < snapshots.Length; i++) {
        float w = weights != null && i < weights.Length ? weights[i] : 0f;
        if (snapshots[i] != null && w > best_weight) {
          best = snapshots[i];
          best_weight = w;
        }
      }
      if (best != null) current_snapshot = best;
    }
  }

  public sealed class AudioMixerGroup : Object {
    readonly AudioMixer mixer;
    internal readonly string path;

    internal AudioMixerGroup(AudioMixer mixer, string name, string path) {
      this.mixer = mixer;
      this.name = name;
      this.path = path;
    }

    public AudioMixer audioMixer {
      get { return mixer; }
    }
  }

  public sealed class AudioMixerSnapshot : Object {
    readonly AudioMixer mixer;

    internal AudioMixerSnapshot(AudioMixer mixer, string name) {
      this.mixer = mixer;
      this.name = name;
    }
  }
}
