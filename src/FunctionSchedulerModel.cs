using System;
using System.Collections.Generic;

/// <summary>
/// Calls functions after a delay measured by Step, so delays stop when the caller steps with 0.
/// </summary>
public class FunctionSchedulerModel {
	class Scheduled {
		public float time_left;
		public Action f;
	}

	List<Scheduled> scheduled = new List<Scheduled>();

	public void CallDelayed(Action f, float seconds) {
		scheduled.Add(new Scheduled { time_left = seconds, f = f });
	}

	/// <summary>
	/// Due functions run in the order they were scheduled; one scheduled while stepping waits for
	/// the next step.
	/// </summary>
	public void Step(float dt) {
		List<Scheduled> due = new List<Scheduled>();
		foreach (Scheduled s in new List<Scheduled>(scheduled)) {
			s.time_left -= dt;
			if (s.time_left <= 0.0f) {
				due.Add(s);
				scheduled.Remove(s);
			}
		}
		foreach (Scheduled s in due) {
			s.f();
		}
	}
}
