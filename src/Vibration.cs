/// <summary>
/// One vibration asked for during a frame; Vibrator collapses them into one.
/// </summary>
public class Vibration {
}
