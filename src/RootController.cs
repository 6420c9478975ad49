using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// On the root: tells listeners when the application pauses, and brings in the first screen as
/// the loading screen goes: the intro for a player who has not seen it, else the main menu.
/// </summary>
public class RootController : MonoBehaviour {
	public Action<bool> on_pause = delegate { };

	IEnumerator Start() {
		// The loading screen goes once its overlay has covered it.
		yield return UnityUtil.WaitForCond(() => {
			LoadingScreen loading_screen = FindObjectOfType<LoadingScreen>();
			return loading_screen == null || loading_screen.overlay.color.a >= 1f;
		});

		string first_scene = WarUtil.GetProfile().data.has_seen_intro ? "main_menu" : "intro";
		GetComponent<FabSceneManager>().ChangeScene(first_scene, new FabSceneTransitions.FadeIn());
	}

	void OnApplicationPause(bool is_paused) {
		on_pause(is_paused);
	}
}
