/*
 * Plays clips from a fixed pool of audio sources and routes each one to a named mixer group. Start
 * fills the pool, Play takes the last free source, and Update returns stopped sources to the free
 * list. Play returns null when the pool is empty, when the same clip started within 1/16 s, or
 * when the channel's throttle window has not passed. Both timing checks use real time, so time
 * scale does not affect them. Muting writes the exposed "<channel>_volume" mixer parameter.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Audio;

public class AudioPlayer : MonoBehaviour {

  public AudioMixer mixer;

  public GameObject audio_emitter_prefab;

  private List<AudioSource> available_sources = new List<AudioSource>();
  private List<AudioSource> unavailable_sources = new List<AudioSource>();

    // maps source to starting time
  private Dictionary<AudioSource, float> clip_playback_start_times = new Dictionary<AudioSource, float>();

  private Dictionary<string, float> throttled_channels = new Dictionary<string, float>();

  // maps channel to time
  private Dictionary<string, float> channel_playback_start_times = new Dictionary<string, float>();

  void Start() {
    // The pool size is fixed, so once all 15 sources are busy, Play returns null until one stops.
    int num_sources = 15;
    for (int i = 0; i < num_sources; i++) {
      GameObject new_source = Instantiate<GameObject>(audio_emitter_prefab);
      new_source.transform.SetParent(transform, false);
      available_sources.Add(new_source.GetComponent<AudioSource>());
    }
  }
	
	void Update () {
    // Iterates backwards so that RemoveAt does not shift entries still to be visited. A looping
    // source keeps playing, so it never returns here unless it is stopped elsewhere.
    for (int i = unavailable_sources.Count - 1; i >= 0; i--) {
      if (!unavailable_sources[i].isPlaying) {
        available_sources.Add(unavailable_sources[i]);
        unavailable_sources.RemoveAt(i);
      }
    }
  }

  public AudioSource Play(AudioClip clip, float volume = 1f, string channel = "sfx", bool loop = false, bool ignore_pause = false) {

    
    // A channel is throttled only after SetChannelThrottleTime registered it and it has played
    // once. With a 0.1 s throttle and a start at 5.00 s, a request at 5.05 s is refused.
    bool is_channel_throttled = false;
    if (throttled_channels.ContainsKey(channel)) {
      if (channel_playback_start_times.ContainsKey(channel)) {
        float start_time = channel_playback_start_times[channel];
        float throttle_time = throttled_channels[channel];

        if (Time.realtimeSinceStartup - start_time < throttle_time) {
          is_channel_throttled = true;
        }
      }
    }

    // if the requested clip isn't already playing... 
    // and we have a source available...
    float last_playback_start_time = GetClipsLastPlaybackStartTime(clip);
    // Only sources still in the busy list count. A repeat of the same clip within 0.0625 s of its
    // latest start there is refused.
    float throttle_time_for_clip = 1f / 16f;
    bool is_clip_throttled =
        last_playback_start_time != -1 && 
        Time.realtimeSinceStartup - last_playback_start_time < throttle_time_for_clip;

    if (available_sources.Count > 0 && !is_clip_throttled && !is_channel_throttled) {
      // grab the last available source
      AudioSource source_to_play = available_sources[available_sources.Count - 1];

      // set up
      source_to_play.clip = clip;

      // look up mixer group
      var mixer_groups = source_to_play.outputAudioMixerGroup.audioMixer.FindMatchingGroups(channel);
      // FindMatchingGroups can return several matches, so only the group whose name equals the
      // channel exactly is kept. The search runs in the mixer the source already outputs to, so
      // the emitter prefab must route to a group in it.
      AudioMixerGroup group = null;
      for (int i = 0; i < mixer_groups.Length; ++i) {
        if (mixer_groups[i].name == channel) {
          group = mixer_groups[i];
          break;
        }
      }
      if (group == null || mixer_groups.Length < 1) {
        throw new System.Exception("mixer group not found");
      }
      source_to_play.outputAudioMixerGroup = group;

      source_to_play.volume = volume;
      source_to_play.loop = loop;
      source_to_play.ignoreListenerPause = ignore_pause;

      // play
      source_to_play.Play();

      // record its start time
      float playback_start_time = Time.realtimeSinceStartup;

      // Keyed by source and overwritten on reuse, so each entry holds that source's latest start.
      clip_playback_start_times[source_to_play] = playback_start_time;

      // record the playback time for this channel type in general
      channel_playback_start_times[channel] = playback_start_time;
      unavailable_sources.Add(source_to_play);


      // remove from available
      available_sources.RemoveAt(available_sources.Count - 1);

      // return the source
      return source_to_play;
    }

    // Callers get null whenever nothing was played, whether because of throttling or an empty
    // pool.
    return null;
  }

  public AudioSource PlayRaw(AudioClip clip, float volume = 1f) {
    return Play(clip, volume, ChannelNames.sfx, false, true);
  }

  private List<AudioSource> GetSourcesPlayingClip(AudioClip clip) {
    List<AudioSource> sources = new List<AudioSource>();
    for (int i = unavailable_sources.Count - 1; i >= 0; i--) {
      if (unavailable_sources[i].clip == clip) {
        sources.Add(unavailable_sources[i]);
      }
    }

    return sources;
  }

  public bool IsPlayingClip(AudioClip clip) {
    List<AudioSource> srcs = GetSourcesPlayingClip(clip);  
    return srcs.Count > 0;
  }

  private float GetClipsLastPlaybackStartTime(AudioClip clip) {
    List<AudioSource> srcs = GetSourcesPlayingClip(clip);
    if (srcs.Count == 0) {
      return -1;
    }

    float last_playback_start_time = 0f;
    for (int i = 0; i < srcs.Count; i++) {
      float src_playback_start_time = clip_playback_start_times[srcs[i]];
      if (src_playback_start_time > last_playback_start_time) {
        last_playback_start_time = src_playback_start_time;
      }
    }

    return last_playback_start_time;
  }

  public void SetChannelThrottleTime(string channel_name, float time) {
    throttled_channels[channel_name] = time;
  }

  public void MuteChannel(string channel, bool do_mute = true) {
    // -80 dB stands for silence and 0 dB for full level. IsChannelMute checks for exactly -80, so
    // any other value reads as unmuted.
    mixer.SetFloat(channel + "_volume", do_mute ? -80 : 0);
  }

  public bool IsChannelMute(string channel) {
    float volume;
    mixer.GetFloat(channel + "_volume", out volume);
    return volume == -80;
  }
}
