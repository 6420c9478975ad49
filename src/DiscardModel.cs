/// <summary>
/// A discard pile stack that exposes DiscardEvents as its stack events.
/// </summary>
public class DiscardModel : CardStackModel {
	public DiscardEvents events = new DiscardEvents();

	public DiscardModel() : base() { }

	protected override CardStackModelEvents GetCardStackModelEvents() {
		return events;
	}
}
