/*
 * Deck-specific hooks on top of the shared stack hooks: the default draw handler completes at once
 * and the shuffle handler does nothing.
 */
using System;
using System.Collections.Generic;

public class DeckEvents : CardStackModelEvents {

	public delegate void OnDrawFun(CardModel card, Action on_complete);
	public OnDrawFun on_draw = delegate(CardModel card, Action on_complete) {
		on_complete();
	};
	public delegate void OnShuffleFun(List<CardModel> cards);
	public OnShuffleFun on_shuffle = delegate(List<CardModel> cards) { };
}
