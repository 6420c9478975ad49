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
    bool paused;
    double play_start;
    float paused_at;
    double one_shot_end = -1;

    public AudioClip clip { get; set; }
    public float volume { get; set; } = 1f;
    public float pitch { get; set; } = 1f;
    public bool loop { get; set; }
    public bool mute { get; set; }
    public bool playOnAwake { get; set; } = true;
    public bool ignoreListenerPause { get; set; }
    public Audio.AudioMixerGroup outputAudioMixerGroup { get; set; }

    // Own: how many times Play and PlayOneShot were called, for tests.
    public int play_count;

    internal override void engine_awake() {
      if (playOnAwake && clip != null) Play();
    }

    float elapsed() {
      if (!playing) return 0f;
      if (paused) return paused_at;
      return (float)((Time.unscaled_clock - play_start) * pitch);
    }

    public float time {
      get {
        float t = elapsed();
        if (clip == null || clip.length <= 0f) return 0f;
        return loop ? t % clip.length : Mathf.Min(t, clip.length);
      }
      set {
        play_start = Time.unscaled_clock - value / (pitch == 0f ? 1f : pitch);
        paused_at = value;
      }
    }

    public bool isPlaying {
      get {
        if (Time.unscaled_clock < one_shot_end) return true;
        if (!playing || paused || clip == null) return false;
        return loop || elapsed() < clip.length;
      }
    }

    public void Play() {
      play_count++;
      playing = true;
      paused = false;
      play_start = Time.unscaled_clock;
    }

    public void Stop() {
      playing = false;
      paused = false;
      one_shot_end = -1;
    }

    public void Pause() {
      if (!playing || paused) return;
      paused_at = elapsed();
      paused = true;
    }

    public void UnPause() {
      if (!paused) return;
      paused = false;
      play_start = Time.unscaled_clock - paused_at / (pitch == 0f ? 1f : pitch);
    }

    public void PlayOneShot(AudioClip clip, float volumeScale = 1f) {
      if (clip == null) return;
      play_count++;
      double end = Time.unscaled_clock + clip.length;
      if (end > one_shot_end) one_shot_end = end;
    }
  }

  public sealed class AudioListener : Behaviour {
    public static float volume { get; set; } = 1f;
    public static bool pause { get; set; }
  }
}
