/*
 * Swaps scenes by instantiating a scene prefab picked from a list and handing the outgoing and
 * incoming scenes to a transition that is stepped every physics tick. ChangeScene throws if a
 * transition is already running or no prefab matches. When the transition reports completion, the
 * old scene is destroyed, the new one becomes current, and the callbacks fire.
 */
using UnityEngine;
using System.Collections.Generic;

public class FabSceneManager : MonoBehaviour {
	public List<GameObject> scene_fabs;
	public FabScene current_scene = null;
	private FabScene next_scene = null;
	private IFabSceneTransition active_transition = null;
	public System.Action on_transition = delegate {};

	void FixedUpdate () {
		if(active_transition != null) {
			active_transition.Step(Time.fixedDeltaTime);
		}
	}

	public void ChangeScene(string scene_name, IFabSceneTransition transition, System.Action on_complete = null) {
		if(active_transition != null) {
			throw new System.Exception("there is a limit of 1 active fab scene transition at any time");
		}
		GameObject scene_fab = scene_fabs.Find(delegate(GameObject candidate) {
			// A prefab named "forest_scene" matches the name "forest"; every "_scene" occurrence
			// anywhere in the name is removed before comparing.
			return candidate.name.Replace("_scene", string.Empty) == scene_name;
		});
		if(scene_fab) {
			GameObject scene = Instantiate(scene_fab, new Vector3(10000, 0, 0), Quaternion.identity, transform);
			scene.name = scene.name.Replace("(Clone)", string.Empty);
			next_scene = scene.GetComponent<FabScene>();
			next_scene.is_transitioning = true;
			if(current_scene != null) {
				current_scene.is_transitioning = true;
			}
			active_transition = transition;
			active_transition.Run(current_scene, next_scene, delegate {
				if(current_scene != null) {
					Destroy(current_scene.gameObject);
				}
				current_scene = next_scene;
				next_scene = null;
				current_scene.is_transitioning = false;
				// Cleared before the callbacks run, so on_complete or on_transition can start
				// another ChangeScene without hitting the one-transition limit.
				active_transition = null;
				current_scene.on_transition_in_complete();
				Util.CallIfNotNull(on_complete);
				if(on_transition != null) {
					on_transition();
				}
			});
		} else {
			throw new System.Exception("Scene \"" + scene_name + "\" not found.");
		}
	}
}
