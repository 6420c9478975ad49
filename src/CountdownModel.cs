/*
 * Counts a timer down by the step size while unpaused and fires on_timeout once when it reaches
 * zero. Pausing can be tagged, so several callers can hold the timer paused independently.
 */
using System;
using System.Collections.Generic;

public class CountdownModel {

	public float max_time;
	public float time;
	public bool has_timed_out = false;
	public bool is_paused = true;
	/// <summary>
	/// While any tag is held, unpausing does not take effect.
	/// </summary>
	HashSet<string> tagged_pauses = new HashSet<string>();
	public delegate void OnTimeoutFun(Action on_complete);
	public OnTimeoutFun on_timeout;

	public CountdownModel() { }

	/// <summary>
	/// Tagged pauses and the on_timeout handler are not copied.
	/// </summary>
	public CountdownModel(CountdownModel b) {
		max_time = b.max_time;
		time = b.time;
		is_paused = b.is_paused;
		has_timed_out = b.has_timed_out;
	}

	public void Step(float dt) {
		if (!is_paused) {
			// Fires only on the step that crosses zero: time 0.5 with dt 0.7 fires and leaves time
			// at 0, while a timer already at 0 never fires.
			if (time > 0.0f && time - dt <= 0.0f && !has_timed_out) {
				has_timed_out = true;
				Util.CallIfNotNull(on_timeout, new Action(() => { }));
			}

			time = Math.Max(0.0f, time - dt);
		}
	}

	public void SetMaxTime(float max_time) {
		this.max_time = max_time;
	}

	public void SetTime(float time) {
		this.time = time;
	}

	public void AddTime(float time) {
		this.time += time;
	}

	/// <summary>
	/// With tags a and b paused, releasing a leaves the timer paused and releasing b too unpauses
	/// it; an untagged unpause is ignored while tags remain.
	/// </summary>
	public void SetPaused(bool is_paused, string tag = "") {
		if (tag != string.Empty) {
			if (is_paused) {
				tagged_pauses.Add(tag);
			} else {
				tagged_pauses.Remove(tag);
			}
		}
		
		// * check if any other tags are paused
		if (is_paused || tagged_pauses.Count == 0) {
			this.is_paused = is_paused;
		}
	}

	public void ClearTaggedPauses() {
		tagged_pauses.Clear();
	}

	/// <summary>
	/// Tagged pauses survive a reset; ClearTaggedPauses removes them.
	/// </summary>
	public void Reset() {
		time = max_time;
		is_paused = true;
		has_timed_out = false;
	}

}
