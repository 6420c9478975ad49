/*
 * Shows a deck model's cards as a face-down stack and keeps it in step with the model. Init places
 * cards already in the model without waiting, then subscribes to the model's add, remove and
 * shuffle events. Added cards slide to the deck's origin and become InDeck cards. Removed cards
 * are reparented to the game view and freed. A touch on the deck asks the game model to draw.
 */
using DG.Tweening;
using UnityEngine;
using System;
using System.Collections.Generic;

public class DeckView : CardStack {

	private DeckModel model;
	private GameView game;

	public DeckView () { 
		
	}

	public void Init( DeckModel model, GameView game ) {
		this.model = model;
		this.game = game;

		foreach( CardModel card in model.GetCards() ) {
			// An empty callback, since nothing waits on the cards present at Init.
			OnModelAddCard( card, delegate() { } );
		}

		model.events.on_add_card += OnModelAddCard;
		model.events.on_remove_card += OnModelRemoveCard;
		model.events.on_shuffle += OnModelShuffle;

		transform.GetComponent<eageramoeba.DetectResize.alignElement>().GUICamera = UnityUtil.GetGUICamera();

		// Paired with the unregister in OnDestroy.
		PPTouchKit.RegisterForEvents( gameObject );
	}

	private void OnDestroy() {
		PPTouchKit.UnregisterForEvents( gameObject );
	}

	private void OnModelAddCard( CardModel card, Action on_complete ) {
		CardView card_view = game.GetCard( card );

		// on_complete still runs for a card with no view, so a caller waiting on it is not left
		// hanging.
		if( card_view == null) {
			on_complete();
			return;
		}

		card_view.transform.SetParent( transform, true );

		float move_time = 0.2f;
		// The slide is skipped when the card already lies on the deck's outer side. Example: the
		// deck sits below the center (local y -3) and the card is at or below the deck, so it
		// snaps into place.
		bool under_center_line = transform.localPosition.y < 0f && card_view.transform.position.y <= transform.position.y;	
		bool over_center_line = transform.localPosition.y > 0f && card_view.transform.position.y >= transform.position.y;
		if( under_center_line || over_center_line ) {
			move_time = 0f;
		}

		card_view.transform.DOLocalMove( Vector3.zero, move_time )
			.OnComplete( () => {
				card_view.transform.localPosition = Vector3.zero;
				card_view.SetFacing( Facing.DOWN );
				card_view.GetComponent<BoxCollider2D>().enabled = false;
				card_view.GetComponent<StateMachine>().SetState<CardStates.InDeck>();
				on_complete();
			} );
	}

	private void OnModelRemoveCard( CardModel card ) {
		CardView card_view = game.GetCard( card );

		if( card_view == null ) {
			return;
		}

		// A card taken out while it still slides in is first put in place, so the slide neither
		// goes on under its new parent nor turns it back into a deck card when it ends.
		card_view.transform.DOComplete();
		card_view.transform.SetParent( game.transform, true );
		card_view.GetComponent<BoxCollider2D>().enabled = true;
		card_view.GetComponent<StateMachine>().SetState<CardStates.Free>();
	}

	/// <summary>
	/// Sibling order and sort order both follow the list index, so cards[0] sits at the bottom of
	/// the stack.
	/// </summary>
	private void OnModelShuffle( List<CardModel> cards ) {
		for( int i = 0; i < cards.Count; i++ ) {
			CardView card_view = game.GetCard( cards[i] );

			if( card_view == null ) {
				continue;
			}

			card_view.transform.SetSiblingIndex( i );
			card_view.SetSortOrder( i );
		}
	}

	private void PPOnPointerDown( TKTouch touch ) {
		// Any touch on the deck asks the game model to draw, passing 0 and no callback.
		game.model.DrawFromPlayer( 0, null );
	}

	/// <summary>
	/// Every card shares the deck origin, so the cards form one pile.
	/// </summary>
	public override Vector3 GetTargetLocalPosForCardIdx( int idx ) {
		return Vector3.zero;
	}
}
