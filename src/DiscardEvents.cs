/// <summary>
/// Events for a discard pile, with only the shared stack hooks.
/// </summary>
public class DiscardEvents : CardStackModelEvents {
	public DiscardEvents() { }
}
