/// <summary>
/// Defines the played-card stack, where PlayedModel hands its own PlayedModelEvents to the base
/// stack and renders its cards as text.
/// </summary>
public class PlayedModelEvents : CardStackModelEvents
{
	public PlayedModelEvents()
	{
	}
}

public class PlayedModel : CardStackModel
{
	public PlayedModelEvents events = new PlayedModelEvents();

	public PlayedModel()
	{
	}

	protected override CardStackModelEvents GetCardStackModelEvents()
	{
		return events;
	}

	public override string ToString()
	{
		string s = string.Empty;
		// Each card gets a trailing ", ", so two cards give "A, B, " and an empty stack gives an
		// empty string.
		foreach (CardModel card in cards)
			s += card.ToString() + ", ";

		return s;
	}
}
