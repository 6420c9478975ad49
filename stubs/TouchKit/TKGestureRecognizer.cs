// TouchKit's recognizer enums, as they came with the game's sources (moved here from src/ so the
// TouchKit stand-in can use them).
using UnityEngine;

/// <summary>
/// recognizer states are the same as UIGestureRecognizerState.
/// </summary>
public enum TKGestureRecognizerState
{
	Possible = 0,
	Began = 1,
	FailedOrEnded = 2,
	RecognizedAndStillRecognizing = 3,
	Recognized = 4,
}


[System.Flags]
public enum TKSwipeDirection
{
	Left = 1 << 0,
	Right = 1 << 1,
	Up = 1 << 2,
	Down = 1 << 4,
	Horizontal = Left | Right,
	Vertical = Up | Down,
	All = Horizontal | Vertical
}
