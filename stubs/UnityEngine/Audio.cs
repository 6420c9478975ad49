// Stand-ins for UnityEngine's sound types. Nothing is heard: AudioClip is a blank named clip with
// a length (own create_blank); AudioSource keeps its settings and counts play time in unscaled
// frame time, so isPlaying stays true until the clip's length has passed (always, when looping);
// AudioListener holds the master volume and pause flag.
namespace UnityEngine {
  public sealed class AudioClip : Object {
    float length_value;

    AudioClip() {
    }

    // Own: a blank clip of that name lasting length seconds.
    public static AudioClip create_blank(string name, float length) {
      AudioClip clip = new AudioClip();
      clip.name = name;
      clip.length_value = length;
      return clip;
    }

    public float length {
      get { return length_value; }
    }
  }

  public sealed class AudioSource : Behaviour {
    bool playing;
    double play_start;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool mute { get; set; }
    public bool playOnAwake { get; set; } = true;
    public bool ignoreListenerPause { get; set; }
    public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

    // Own: how many times Play was called, for tests.
    public int play_count;

    internal override void engine_awake() {
      if (playOnAwake && clip != null) Play();
    }

    float elapsed() {
      if (!playing) return 0f;
      return (float)((Time.unscaled_clock - play_start) * pitch);
    }

    public bool isPlaying {
      get {
        if (!playing || clip == null) return false;
        return loop || elapsed() < clip.length;
      }
    }

    public void Play() {
      play_count++;
      playing = true;
      play_start = Time.unscaled_clock;
    }

    public void Stop() {
      playing = false;
    }
  }

  public sealed class AudioListener : Behaviour {
    public static float volume { get; set; } = 1f;
    public static bool pause { get; set; }
  }
}
