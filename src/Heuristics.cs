using System;
using System.Collections.Generic;
using System.Linq;

// ... "heuristics" are super simple modules
// that decide the behavior of the computer-controlled players in-game play
internal class Heuristics
{
	// the most simple - "rank and always war" has the game play a card
	// that it has that matches the rank of the last played card,
	// otherwise, plays their lowest card ... so:
	// if that is a question mark card, it plays a random card
	// if a real card, it 
	// - takes a war (matching rank) if possible
	// - takes lowest winner (if no war)
	// - takes lowest loser (if neither war nor winner possible)
	public static CardModel NaiveRankAndAlwaysWar (List<CardModel> drawn_cards, List<CardModel> opponents_played_cards)
	{
		// if the drawn cards have something that can beat an opponents last-played card,
		// take the lowest winner we can find
		if (opponents_played_cards.Count > 0) {
			var card_to_beat = Util.GetLast (opponents_played_cards);
			if (!card_to_beat.is_hiding_identity) {
				// Only a face-up card can be compared by rank.
				return ChooseMinimalWinnerLoserOrWar (drawn_cards, card_to_beat);
			} else {
				// opponents card is a question mark - play whatever we want
				return Util.Choose<CardModel> (drawn_cards);
			}
		}

		// if opponents_cards.Count == 0
		// ... no played cards by opponent - first player and winning - has to "match" or beat their own last
		// for the naive function, this works to play the lowest card!
		// play our lowest card
		return (from card in drawn_cards
			orderby (card.def.rank + card.bonus)
			select card).First ();
	}

	static CardModel ChooseMinimalWinnerLoserOrWar (List<CardModel> drawn_cards, CardModel card_to_beat)
	{
		// Each entry is our rank plus bonus, minus the opponent's. For example, a 9 against a 7
		// with bonus 1 gives +1. The query is lazy and sorted ascending, so every First() takes
		// the smallest difference in its group.
		var adjusted = from card in drawn_cards
			select Tuple.Create (((int)card.def.rank + card.bonus - ((int)card_to_beat.def.rank + card_to_beat.bonus)), card) into tup
		orderby tup.Item1
			select tup;

		// equals - a war
		var wars = (from tup in adjusted
			where tup.Item1 == 0
			select tup).ToList ();

		if (wars.Count > 0) {
			// Ties are shuffled so matching cards are chosen at random.
			wars.Shuffle ();
			return wars.First ().Item2;
		}

		var winners = (from tup in adjusted
			where tup.Item1 > 0
			select tup);

		if (winners.Count () > 0) {
			// The smallest positive difference is the weakest card that still wins.
			return winners.First ().Item2;
		}

		var losers = (from tup in adjusted
			where tup.Item1 < 0
			select tup);

		if (losers.Count () > 0) {
			// The most negative difference is the lowest card, which loses the most cheaply.
			return losers.First ().Item2;
		}

		// This is reached only when drawn_cards is empty.
		return null;
	}
}
