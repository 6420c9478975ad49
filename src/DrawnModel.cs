/// <summary>
/// A player's drawn hand stack that exposes DrawnModelEvents as its events and prints as a
/// comma-separated list of its cards.
/// </summary>
public class DrawnModel : CardStackModel {
	public DrawnModelEvents events = new DrawnModelEvents();

	public DrawnModel() : base() { }

	protected override CardStackModelEvents GetCardStackModelEvents() {
		return events;
	}

    public override string ToString() {
        string str = string.Empty;
        foreach (CardModel c in cards) {
            str += c.ToString() + ", ";
        }
        return str;
    }
}
