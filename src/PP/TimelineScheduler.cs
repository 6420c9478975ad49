using System;
using System.Collections.Generic;
using System.Linq;

namespace PP {
	/// <summary>
	/// Calls functions at set times on its own clock, which starts at 0 and moves only by Step;
	/// UnityUtil.RunTimeline steps it until nothing is left.
	/// </summary>
	public class TimelineScheduler {
		class Scheduled {
			public float time;
			public Action f;
		}

		List<Scheduled> scheduled = new List<Scheduled>();
		float now;

		/// <summary>
		/// f runs on the first Step that reaches time (seconds from the start of the timeline).
		/// </summary>
		public void Schedule(float time, Action f) {
			scheduled.Add(new Scheduled { time = time, f = f });
		}

		public bool HasPendingTimes() {
			return scheduled.Count > 0;
		}

		/// <summary>
		/// Due functions run in time order, equal times in the order they were scheduled; one
		/// scheduled while stepping waits for the next step.
		/// </summary>
		public void Step(float dt) {
			now += dt;
			List<Scheduled> due = scheduled.FindAll(s => s.time <= now);
			scheduled.RemoveAll(s => s.time <= now);
			// OrderBy is stable, so equal times keep the order they were scheduled in.
			foreach (Scheduled s in due.OrderBy(x => x.time)) {
				s.f();
			}
		}
	}
}
