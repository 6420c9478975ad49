/*
 * Steps an Image through a list of sprites at fps frames per second, in scaled or unscaled time.
 * Start shows the first frame at native size. Update accumulates time and advances whole frames,
 * carrying the remainder over. A non-looping run halts on the last frame and calls the callback
 * passed to Play. Stop rewinds to frame 0, while Pause keeps the current frame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class AnimatedImage : MonoBehaviour {

  public List<Sprite> frames;
  public float fps;
  public bool is_looping = true;

  [SerializeField]
  private bool is_playing = true;
  public bool use_unscaled_time;

  private float time_accum;
  private int cur_frame_idx;

  private Action on_complete_play;

  private float spf {
    get {
      return 1f / fps;
    }
  }

  void Start() {
    if (frames.Count > 0) {
      GetComponent<Image>().sprite = frames[0];
      GetComponent<Image>().SetNativeSize();
    }
  }

  public void Stop() {
    is_playing = false;
    SetFrameIdx(0);
  }

  public void Pause() {
    is_playing = false;
  }

  public void Play(Action on_complete = null) {
    is_playing = true;
    this.on_complete_play = on_complete;
  }

  public bool IsPlaying() {
    return is_playing;
  }

  public void SetFrameIdx(int idx) {
    cur_frame_idx = idx;
    GetComponent<Image>().sprite = frames[idx];
  }

  void Update() {
    if (!is_playing) return;

    time_accum += use_unscaled_time ? Time.unscaledDeltaTime : Time.deltaTime;

    if (time_accum > spf) {
      if (!is_looping && cur_frame_idx == frames.Count - 1) {
        is_playing = false;
        time_accum = 0;
        if (on_complete_play != null) {
          on_complete_play();
        }
        return;
      }

      // Catches up after a long frame. At fps 10 (spf 0.1) with 0.25 s accumulated, two frames
      // advance and 0.05 s carries over. With fps 0, spf is infinite and frames never advance.
      // A non-looping run stops at the last frame rather than wrapping past it.
      int num_skipped_frames = Mathf.FloorToInt(time_accum / spf);
      cur_frame_idx = is_looping ? Util.Wrap(cur_frame_idx + num_skipped_frames, 0, frames.Count - 1) : Mathf.Min(cur_frame_idx + num_skipped_frames, frames.Count - 1);
      GetComponent<Image>().sprite = frames[cur_frame_idx];
      time_accum -= (num_skipped_frames * spf);
    }
  }
}
