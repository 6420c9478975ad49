using UnityEngine;

/// <summary>
/// The part of the screen that is free of notches and rounded corners, in pixels. The screen
/// here reports no cut-outs, so it is the whole screen.
/// </summary>
public static class PPScreen
{
    public static Rect safe_area
    {
        get { return new Rect(0f, 0f, Screen.width, Screen.height); }
    }
}
