using UnityEngine;

/// <summary>
/// On the root canvas: holds the full-screen blocker that stops input while the game is busy.
/// </summary>
public class RootCanvasController : MonoBehaviour {
	public Blocker blocker;
}
