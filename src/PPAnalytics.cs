/*
 * Reports analytics events shared by every game through Unity Analytics. Each static method sends
 * one custom event under a fixed name, with a dictionary of one or two parameters built from its
 * arguments. Nothing is kept between calls, so they can come in any order.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

/// <summary>
/// Analytics events every game reports; WarAnalytics adds the game's own.
/// </summary>
public class PPAnalytics {
	public static void View(string what) {
		Analytics.CustomEvent("view", new Dictionary<string, object>() { { "what", what } });
	}

	public static void ErrorDialog(string error_id) {
		Analytics.CustomEvent("error_dialog", new Dictionary<string, object>() { { "error_id", error_id } });
	}

	public static void FPS(string scene_name, int fps) {
		// Scene and frame rate go as two parameters of one event, the rate as an int.
		Analytics.CustomEvent("fps", new Dictionary<string, object>() { { "scene", scene_name }, { "fps", fps } });
	}

	public static void IAP(string what) {
		Analytics.CustomEvent("iap", new Dictionary<string, object>() { { "what", what } });
	}

	public static void IAPFailed(string reason) {
		Analytics.CustomEvent("iap_failed", new Dictionary<string, object>() { { "reason", reason } });
	}

	public static void WatchAd(string placement_name) {
		Analytics.CustomEvent("watch_ad", new Dictionary<string, object>() { { "placement", placement_name } });
	}
}
