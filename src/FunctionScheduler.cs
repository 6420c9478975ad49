using System;
using UnityEngine;

/// <summary>
/// On the root: calls functions after a delay in game time, so delays stop while the game is
/// paused (Time.timeScale 0).
/// </summary>
public class FunctionScheduler : MonoBehaviour {
	FunctionSchedulerModel model = new FunctionSchedulerModel();

	public void CallDelayed(Action f, float seconds) {
		model.CallDelayed(f, seconds);
	}

	void Update() {
		model.Step(Time.deltaTime);
	}
}
