using System;
using System.Collections.Generic;

/// <summary>
/// Base of the deck, drawn, played and discard stacks. The last card in the list is the top of the
/// stack. A card belongs to one stack at a time, named by its stack_id: adding a card to a stack
/// takes it out of the stack it was in.
/// </summary>
public abstract class CardStackModel {
	protected List<CardModel> cards = new List<CardModel>();
	protected StackID stack_id = StackID.NONE;
	protected IGameModel game;

	public void Init(StackID stack_id, IGameModel game) {
		this.stack_id = stack_id;
		this.game = game;
	}

	/// <summary>
	/// A copy, so callers may change the list without touching the stack.
	/// </summary>
	public List<CardModel> GetCards() {
		return new List<CardModel>(cards);
	}

	public int GetNumCards() {
		return cards.Count;
	}

	public void AddCard(CardModel card, Action on_complete) {
		InsertCard(card, -1, on_complete);
	}

	public void AddCards(List<CardModel> new_cards, Action on_complete = null) {
		AddAll(new_cards, false, on_complete);
	}

	/// <summary>
	/// The cards keep their order and go under the cards already in the stack.
	/// </summary>
	public void AddCardsToBottom(List<CardModel> new_cards, Action on_complete) {
		AddAll(new_cards, true, on_complete);
	}

	public void RemoveCard(int id) {
		int idx = cards.FindIndex(card => card.id == id);
		if (idx < 0) {
			return;
		}
		CardModel removed = cards[idx];
		cards.RemoveAt(idx);
		removed.stack_id = StackID.NONE;
		GetCardStackModelEvents().on_remove_card(removed);
	}

	public void RemoveAllCards() {
		foreach (CardModel card in GetCards()) {
			RemoveCard(card.id);
		}
	}

	/// <summary>
	/// Each card takes the other's stack and place; both moves start at once.
	/// </summary>
	public void SwapCards(CardModel a, CardModel b, Action on_complete) {
		CardStackModel a_stack = game.GetStack(a.stack_id);
		CardStackModel b_stack = game.GetStack(b.stack_id);
		int a_idx = a_stack.cards.IndexOf(a);
		int b_idx = b_stack.cards.IndexOf(b);

		int num_outstanding = 2;
		Action on_moved = () => {
			num_outstanding--;
			if (num_outstanding == 0) {
				Util.CallIfNotNull(on_complete);
			}
		};
		b_stack.InsertCard(a, b_idx, on_moved);
		a_stack.InsertCard(b, a_idx, on_moved);
	}

	/// <summary>
	/// Like SwapCards, but the second card moves only once the first has arrived.
	/// </summary>
	public void SwapCardsSerial(CardModel a, CardModel b, Action on_complete) {
		CardStackModel a_stack = game.GetStack(a.stack_id);
		CardStackModel b_stack = game.GetStack(b.stack_id);
		int a_idx = a_stack.cards.IndexOf(a);
		int b_idx = b_stack.cards.IndexOf(b);

		b_stack.InsertCard(a, b_idx, () => {
			a_stack.InsertCard(b, a_idx, () => Util.CallIfNotNull(on_complete));
		});
	}

	protected abstract CardStackModelEvents GetCardStackModelEvents();

	void AddAll(List<CardModel> new_cards, bool to_bottom, Action on_complete) {
		if (new_cards.Count == 0) {
			Util.CallIfNotNull(on_complete);
			return;
		}
		int num_outstanding = new_cards.Count;
		for (int i = 0; i < new_cards.Count; i++) {
			InsertCard(new_cards[i], to_bottom ? i : -1, () => {
				num_outstanding--;
				if (num_outstanding == 0) {
					Util.CallIfNotNull(on_complete);
				}
			});
		}
	}

	/// <summary>
	/// Puts the card at idx (-1 for the top), after taking it out of its previous stack, and
	/// completes once every on_add_card handler has called back.
	/// </summary>
	void InsertCard(CardModel card, int idx, Action on_complete) {
		CardStackModel previous = (game != null && card.stack_id != StackID.NONE) ? game.GetStack(card.stack_id) : null;
		if (previous != null && previous.cards.Contains(card)) {
			previous.RemoveCard(card.id);
		}

		if (idx < 0 || idx > cards.Count) {
			idx = cards.Count;
		}
		cards.Insert(idx, card);
		card.stack_id = stack_id;

		Util.OnAllComplete(GetCardStackModelEvents().on_add_card, new object[] { card }, () => Util.CallIfNotNull(on_complete));
	}
}
