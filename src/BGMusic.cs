/*
 * Cross-fades background music between two looping sources created in Awake. FadeIn starts the
 * requested clip on whichever source is idle, fades it up from silence, and routes it to the named
 * mixer group. It then fades the previously active source to silence and stops it, and the new
 * source becomes active. All fades run in unscaled time.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;

public class BGMusic : MonoBehaviour {

  public GameObject audio_emitter_prefab;

  public bool is_mute = false;

  AudioSource active_source;
  AudioSource source_0;
  AudioSource source_1;

  void Awake() {
    // instantiate 2 audiosources and store references
    GameObject source_obj_0 = Instantiate(audio_emitter_prefab);
    source_obj_0.transform.SetParent(transform, false);
    source_0 = source_obj_0.GetComponent<AudioSource>();
    source_0.loop = true;

    GameObject source_obj_1 = Instantiate(audio_emitter_prefab);
    source_obj_1.transform.SetParent(transform, false);
    source_1 = source_obj_1.GetComponent<AudioSource>();
    source_1.loop = true;

    Mute(is_mute);
  }

  public void FadeIn(
      AudioClip clip,
      float fade_time = 3f,
      string channel = "bgm",
      float volume = 1) {

    // pick the audio source we're not using
    AudioSource source = (source_0 == active_source) ? source_1 : source_0;

    // if the clip is already playing, don't do anything
    if (active_source != null && active_source.clip == clip) {
      FadeTo(volume, fade_time);
      return;
    }

    // start playing and being fading in the incoming clip
    source.DOKill();
    source.clip = clip;
    source.Play();
    source.volume = volume;

    // From() makes this tween run from 0 up to the volume just set.
    source.DOFade(0, fade_time).From().SetUpdate(true);

    // lookup the mixer
    var mixer_groups = source.outputAudioMixerGroup.audioMixer.FindMatchingGroups(channel);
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

    // set the channel
    source.outputAudioMixerGroup = group;

    if (active_source != null) {
      active_source.DOKill();

      // Copied into a local because active_source is reassigned below, before this fade completes.
      AudioSource active_source_closure = active_source;
      active_source.DOFade(0, fade_time).SetUpdate(true).
          OnComplete(() => {
            active_source_closure.Stop();
          });
    }

    active_source = source;
  }

  public void FadeTo(float gain, float time) {
    // Needs an active source, so FadeIn must have run first.
    active_source.DOKill();
    active_source.DOFade(gain, time).SetUpdate(true);
  }

  public void Mute(bool mute) {
    is_mute = mute;
    source_0.mute = is_mute;
    source_1.mute = is_mute;
  }

  public AudioClip GetNowPlaying() {
    return active_source != null ? active_source.clip : null;
  }
}
