using System;
using UnityEngine;

/// <summary>
/// The transitions FabSceneManager.ChangeScene runs. The manager spawns the next scene at
/// x = 10000, out of view, steps the transition every fixed update and, in on_complete, destroys
/// the current scene (null for the first one) and promotes the next.
/// </summary>
public static class FabSceneTransitions {
	/// <summary>
	/// Puts the next scene in place over the current one and fades it in from transparent.
	/// </summary>
	public class FadeIn : IFabSceneTransition {
		const float duration = 0.5f;

		CanvasGroup group;
		Action on_complete;
		float elapsed;

		public void Run(FabScene current_scene, FabScene next_scene, Action on_complete) {
			this.on_complete = on_complete;
			next_scene.transform.localPosition = Vector3.zero;
			group = next_scene.GetComponent<CanvasGroup>();
			if (group == null) {
				group = next_scene.gameObject.AddComponent<CanvasGroup>();
			}
			group.alpha = 0f;
			elapsed = 0f;
		}

		public void Step(float dt) {
			if (on_complete == null) {
				return;
			}
			elapsed += dt;
			group.alpha = Mathf.Clamp01(elapsed / duration);
			if (elapsed >= duration) {
				// Cleared first, so a step after the end does nothing.
				Action f = on_complete;
				on_complete = null;
				f();
			}
		}
	}

	/// <summary>
	/// Closes the curtains fully, swaps the scenes behind them, then opens the curtains as far as
	/// asked (NONE leaves them closed for the next scene to open). on_complete runs once the
	/// curtains have stopped. While the curtains are still busy with an earlier move, each step
	/// asks again.
	/// </summary>
	public class CurtainsTransition : IFabSceneTransition {
		enum Phase {
			WAITING,
			CLOSE,
			CLOSING,
			OPEN,
			OPENING,
			DONE,
		}

		Curtains curtains;
		Curtains.Openness openness;
		FabScene current_scene;
		FabScene next_scene;
		Action on_complete;
		Phase phase = Phase.WAITING;

		public CurtainsTransition(Curtains curtains, Curtains.Openness openness) {
			this.curtains = curtains;
			this.openness = openness;
		}

		public void Run(FabScene current_scene, FabScene next_scene, Action on_complete) {
			this.current_scene = current_scene;
			this.next_scene = next_scene;
			this.on_complete = on_complete;
			Close();
		}

		public void Step(float dt) {
			if (phase == Phase.CLOSE) {
				Close();
			} else if (phase == Phase.OPEN) {
				Open();
			}
		}

		void Close() {
			phase = Phase.CLOSING;
			curtains.Close(true, (bool success) => {
				if (!success) {
					phase = Phase.CLOSE;
					return;
				}
				Swap();
				if (openness == Curtains.Openness.NONE) {
					Finish();
				} else {
					Open();
				}
			});
		}

		void Open() {
			phase = Phase.OPENING;
			curtains.Open(openness == Curtains.Openness.FULL, (bool success) => {
				if (!success) {
					phase = Phase.OPEN;
					return;
				}
				Finish();
			});
		}

		// The current scene goes out of view where the next one came from; the manager destroys it
		// when the transition completes.
		void Swap() {
			if (current_scene != null) {
				current_scene.transform.localPosition = new Vector3(10000, 0, 0);
			}
			next_scene.transform.localPosition = Vector3.zero;
		}

		void Finish() {
			phase = Phase.DONE;
			on_complete();
		}
	}
}
