/*
 * Models a player's deck, which refills the drawn hand to three cards taken from the end of its
 * list. When the deck cannot cover the shortfall, it first adds the discard pile's cards to its
 * bottom and shuffles. Each drawn card passes through the hand's add step and the deck's on_draw
 * handlers, and on_complete fires once, after the last of these finishes.
 */
using System;

public class DeckModel : CardStackModel {

	public DeckEvents events = new DeckEvents();

	System.Random shuffle_generator = new System.Random();

	public DeckModel() : base() { }

	public void Shuffle() {
		cards.Shuffle(shuffle_generator);
		events.on_shuffle(cards);
	}

    /// <summary>
    /// A fixed seed makes later shuffles repeatable.
    /// </summary>
    public void SetShuffleSeed(int seed)
    {
        shuffle_generator = new System.Random(seed);
    }

	public void Draw(DrawnModel drawn, DiscardModel discard, Action on_complete) {
		// With 1 card in hand and 2 left in the deck, 2 >= 2, so the discard pile is folded in
		// before drawing; a full hand of 3 completes at once.
		int target_num_to_draw = 3 - drawn.GetNumCards();
		if (target_num_to_draw >= GetNumCards()) {
			AddCardsToBottom(discard.GetCards(), () => { 
				Shuffle();
				DrawImpl(drawn, target_num_to_draw, on_complete);
			});
		} else if (target_num_to_draw > 0) {
			DrawImpl(drawn, target_num_to_draw, on_complete);
		} else {
			on_complete();
		}
	}

	void DrawImpl(DrawnModel hand, int target_num_to_draw, Action on_complete) {
		// Caps the draw at what the deck holds, which may be less than needed even after a refill.
		int num_left = Math.Min(target_num_to_draw, GetNumCards());
		if (num_left == 0) {
			on_complete();
			return;
		}

		bool has_drawn_all = false;
		int num_outstanding_draws = 0;
		for (int i = 0; i < num_left; i++) {
			num_outstanding_draws++;

			CardModel card = cards.GetLast();
			cards.RemoveLast();
			events.on_remove_card(card);
			if (i == num_left - 1) {
				has_drawn_all = true;
			}

			hand.AddCard(card, () => {
				Util.OnAllComplete(events.on_draw, new object[] { card }, () => {
					// Each card is counted in before its callbacks and out after them; the
					// callback that sees the last card issued and at most one outstanding is the
					// final one, whether callbacks run at once or later.
					if (has_drawn_all && num_outstanding_draws <= 1) {
						on_complete();
					}
					num_outstanding_draws -= 1;
				});
			});
		}
	}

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
