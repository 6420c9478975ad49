/// <summary>
/// Events for a drawn hand, with only the shared stack hooks.
/// </summary>
public class DrawnModelEvents : CardStackModelEvents {
	public DrawnModelEvents() { }
}
