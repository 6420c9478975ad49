using UnityEngine;

/// <summary>
/// Orthographic size is half the view height in units, at 100 pixels per unit; 1080 pixels gives
/// 5.4.
/// </summary>
public class GUICamera : MonoBehaviour {

	// Use this for initialization
	void Start () {
		// set GUI camera size to match screen resolution
		GetComponent<Camera>().orthographicSize = Screen.height / 100f / 2f;
	}
}
