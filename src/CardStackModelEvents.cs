/*
 * Add and remove hooks for card stacks; the default add handler completes at once and the remove
 * handler does nothing.
 */
using System;

public class CardStackModelEvents {
	public delegate void OnAddCardFun(CardModel card, Action on_complete);
	public OnAddCardFun on_add_card = delegate(CardModel card, Action on_complete) {
		on_complete();
	};

	public delegate void OnRemoveCardFun(CardModel card);
	public OnRemoveCardFun on_remove_card = delegate(CardModel a) { };
}
