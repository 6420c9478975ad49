/*
 * Scripts the player's first match as a guided sequence. It starts only on the campaign scene with
 * no campaign progress, then waits for the play scene. There it rigs the local game with a fixed
 * starting player, stacked decks, a stopped timer and blocked play and discard, and lifts those
 * limits one dialogue at a time. Run drives the sequence and hands work to two coroutines on the
 * shared CoroutineHost: one pauses the turn timer during player 0's turns, the other steers the AI
 * toward a WAR. The end-game event calls Complete on a player 0 win and Cancel otherwise, and both
 * end in Reset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FirstGameplayTutorial : Tutorial
{
	CampaignScene campaign_scene;

	DialogueService dialogue_service;

	Teleprinter teleprinter;

	LocalGameModel game;
	GameView game_view;
	WarAI ai;

	Blocker root_blocker;

	/// <summary>
	/// Set once Run reaches the play scene, so TestCancelCondition reads a missing PlayScene as the
	/// player leaving the match and not as a match that has not loaded yet.
	/// </summary>
	bool has_entered_play_scene;

	WarProfileModel profile;

	CoroutineHost coro_host;

	/// <summary>
	/// Coroutine handles are kept only so Reset can stop them on coro_host.
	/// </summary>
	Coroutine war_tut_coro;
	Coroutine time_freeze_coro;

	public FirstGameplayTutorial()
	{
		profile = WarUtil.GetProfile();

		dialogue_service = Object.FindObjectOfType<DialogueService>();
		root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;

		coro_host = UnityUtil.GetRoot().GetComponent<CoroutineHost>();
	}

	public override bool TestStartCondition()
	{
		// campaign_scene is cached here and later tested by TestCancelCondition, where Unity's
		// null check is also true once the scene object is destroyed.
		campaign_scene = Object.FindObjectOfType<CampaignScene>();
		return campaign_scene!=null && profile.GetCampaignProgress().Count == 0;
	}

	public override bool TestCancelCondition()
	{
		return (has_entered_play_scene && Object.FindObjectOfType<PlayScene>() == null) ||
			     campaign_scene == null ||
				   profile.GetCampaignProgress().Count > 1;
	}

	/// <summary>
	/// Needs AcquireGame first, because it writes to ai, which AcquireGame sets.
	/// </summary>
	void PrimeGame(LocalGameModel game)
	{
		game.OverrideStartingPlayer(0);

		game.prevent_discard = true;
		game.prevent_play = true;
		// A timer_scale of 0 holds the turn clock until a later dialogue sets it back to 1.
		game.timer_scale = 0f;

		game.ignore_paused_timer = true;

		ai.can_discard = false;

		StackDecks(game);
	}

	void StackDecks(LocalGameModel game)
	{
		List<CardModel> player_0_cards = new List<CardModel>(game.player_0_deck.GetCards());
		game.player_0_deck.RemoveAllCards();

		List<CardModel> player_1_cards = new List<CardModel>(game.player_1_deck.GetCards());
		game.player_1_deck.RemoveAllCards();

		List<CardRank> player_0_order = new List<CardRank>() {
			CardRank.EIGHT, CardRank.SEVEN, CardRank.KING, CardRank.TEN, CardRank.FOUR,
			CardRank.TWO, CardRank.JACK, CardRank.ACE, CardRank.THREE, CardRank.FIVE,
			CardRank.NINE, CardRank.SIX, CardRank.QUEEN
		};
		List<CardRank> player_1_order = new List<CardRank>() {
			CardRank.NINE, CardRank.JACK, CardRank.QUEEN, CardRank.SEVEN, CardRank.KING,
			CardRank.TWO, CardRank.SIX, CardRank.TEN,
			CardRank.EIGHT, CardRank.ACE, CardRank.THREE, CardRank.FOUR, CardRank.FIVE
		};

		// Cards are ordered by their rank's index in the list, e.g. EIGHT (0) before SEVEN (1). A
		// rank missing from the list gets -1 and sorts first, and List.Sort is unstable, so equal
		// ranks may land in any order.
		player_0_cards.Sort((a, b) => player_0_order.FindIndex(rank => rank == a.def.rank).CompareTo(player_0_order.FindIndex(rank => rank == b.def.rank)));

		game.player_0_deck.AddCards(player_0_cards);

		player_1_cards.Sort((a, b) => player_1_order.FindIndex(rank => rank == a.def.rank).CompareTo(player_1_order.FindIndex(rank => rank == b.def.rank)));

		game.player_1_deck.AddCards(player_1_cards);
	}

	void AcquireGame()
	{
		game_view = Object.FindObjectOfType<GameView>();
		game = (LocalGameModel)game_view.model;

		ai = Object.FindObjectOfType<PlayScene>().ai;
	}
		
	/// <summary>
	/// Each pass waits for player 0's turn, pauses the timer under the "tutorial" key, waits for
	/// the turn to pass, then unpauses. The loop exits only when the game is null or over at the
	/// top of a pass.
	/// </summary>
	IEnumerator ContinuallyFreezeTimerForPlayer0()
	{
		while(true)
		{
			if(game!=null && !game.is_game_over)
			{
				yield return UnityUtil.WaitForCond(() => game.current_player_idx==0);

				game.turn_timer.SetPaused(true, "tutorial");

				yield return UnityUtil.WaitForCond(() => game.current_player_idx!=0);

				game.turn_timer.SetPaused(false, "tutorial");
			}
			else
			{
				break;
			}
		}
	}

	/// <summary>
	/// On each AI turn it sets ai.force_card to a rank player 0 has already committed, so both
	/// sides play the same rank and a WAR follows.
	/// </summary>
	IEnumerator WarTutorial()
	{
		while(!game.is_war)
		{
			yield return UnityUtil.WaitForCond(() => game.current_player_idx==1);

			if(game.is_war)
			{
				break;
			}

			List<CardModel> player_0_played_cards = game.player_0_played.GetCards();
			List<CardModel> player_0_drawn_cards = game.player_0_drawn.GetCards();

			if(player_0_played_cards.Count>0)
			{
				CardModel player_0_played_card = player_0_played_cards[0];

				// if it's a rando WAR, the AI will be able to vote for any random card,
				// and it's asymmetrical. force a draw here so the plays are symmetrical.
				if(game.round_idx>=10)
				{
					ai.is_paused = true;

					// The Find skips the card in player 0's played pile so the AI gets its own
					// card of that rank. The AI stays paused until AddCard's callback runs.
					game.player_1_drawn.AddCard(game.GetCards().Find(card => {
						return card.def.rank==player_0_played_card.def.rank && card.stack_id!=StackID.PLAYER_0_PLAYED;
					}), () => {
						ai.is_paused = false;
					});
				}

				ai.force_card = player_0_played_card.def.rank;
			}
			else if(player_0_drawn_cards.Count>0)
			{
				List<CardModel> player_1_drawn_cards = game.player_1_drawn.GetCards();

				// If player 0 has nothing played, it picks the first drawn card whose rank the AI
				// also holds in its drawn pile. With no match, force_card is left as it was.
				CardModel match_card = player_0_drawn_cards.Find(a => player_1_drawn_cards.FindIndex(b => b.def.rank == a.def.rank) != -1);

				if (match_card != null)
					ai.force_card = match_card.def.rank;
			}
			else
			{
				throw new System.Exception("player 0 has no cards in hand or played on the AI's turn");
			}

			// The round index is captured so the wait ends on player 0's turn, a new round or a
			// WAR, before the loop checks again.
			int round_idx = game.round_idx;
			yield return UnityUtil.WaitForCond(() => game.current_player_idx==0 || game.round_idx>round_idx || game.is_war);
		}

		// After the WAR starts, play and the timer stay frozen until the WAR explanation is
		// dismissed.
		ai.is_paused = true;

		game.prevent_play = true;
		game.timer_scale = 0f;

		teleprinter = dialogue_service.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_WAR"));
		teleprinter.on_dismiss += () => {
			ai.is_paused = false;

			game.prevent_play = false;
			game.timer_scale = 1f;
		};
	}

	public override IEnumerator Run()
	{
		WarAnalytics.FinishTutorialStep(GameplayTutorialStep.START);

		// Input is blocked for 2.5 seconds before the first dialogue appears.
		root_blocker.SetBlocking(true);
		yield return new WaitForSeconds(2.5f);
		root_blocker.SetBlocking(false);

		teleprinter = dialogue_service.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_MAP"), -1f, DialogueLocation.BOTTOM, false);
		// The map hint stays up until a battle dialog or the play scene exists and the teleprinter
		// allows dismissal.
		yield return UnityUtil.WaitForCond(() => (Object.FindObjectOfType<BattleDialog>() != null || Object.FindObjectOfType<PlayScene>() != null) && teleprinter.CanDismiss());
		teleprinter.Dismiss();

		yield return UnityUtil.WaitForCond(() => Object.FindObjectOfType<PlayScene>() != null);

		has_entered_play_scene = true;

		AcquireGame();
		PrimeGame(game);

		// The handler also applies when the match ends early. Any loss, including one after a WAR,
		// goes through Cancel.
		game.events.on_end_game += winner_idx => {
			if(winner_idx == 0) {
				Complete();
			}
			else {
				Cancel();
			}
		};

		yield return new WaitForSeconds(6f);

		teleprinter = dialogue_service.Say(new List<DialogueMessage>() {
			new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_DICE")),
			new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_PLAY_CARD"))
		});
		teleprinter.on_dismiss += () => {
			game.prevent_play = false;
		};

		// The AI stays paused until the player's first card is down and the next dialogue is
		// dismissed.
		ai.is_paused = true;

		yield return UnityUtil.WaitForCond(() => game.player_0_played.GetNumCards()>0);

		WarAnalytics.FinishTutorialStep(GameplayTutorialStep.PLAY_CARD);

		teleprinter = dialogue_service.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_OPPONENT_PLAY"));
		teleprinter.on_dismiss += () => {
			game.timer_scale = 1f;

			ai.is_paused = false;
			// The AI's first play is forced to ACE. The wait below ends when round_idx reaches 1,
			// which marks the first round as decided.
			ai.force_card = CardRank.ACE;
		};

		// start off by beating them!
		yield return UnityUtil.WaitForCond(() => game.round_idx==1);

		WarAnalytics.FinishTutorialStep(GameplayTutorialStep.CLASH_WIN);

		game.timer_scale = 0f;
		ai.is_paused = true;

		teleprinter = dialogue_service.Say(new List<DialogueMessage>() {
			new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_CLASH_WIN")),
			new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_INFO_MODULE")),
			new DialogueMessage(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_ROUND_OPENER"))
		});

		GameObject hud_tutorial_go = null;
		// Index 1 is the second message (INFO_MODULE). The HUD overlay is added as the root
		// canvas's first child, so the other UI draws over it.
		teleprinter.on_advance += idx => {
			if(idx==1)
			{
				hud_tutorial_go = GameObject.Instantiate(Resources.Load("prefabs/play_screen_hud_tutorial")) as GameObject;
				hud_tutorial_go.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
				hud_tutorial_go.transform.SetSiblingIndex(0);
			}
		};
		teleprinter.on_dismiss += () => {
			if(hud_tutorial_go!=null)
			{
				hud_tutorial_go.GetComponent<PlayScreenHudTutorial>().PrettyDestroy();
			}

			game.timer_scale = 1f;

			ai.is_paused = false;

			WarAnalytics.FinishTutorialStep(GameplayTutorialStep.INFO_MODULE);
		};

		yield return UnityUtil.WaitForCond(() => game.player_1_played.GetNumCards()>0);

		// Forcing ends once the AI has played its card in the round after the first win.
		ai.force_card = CardRank.NONE;

		game.prevent_play = true;
		teleprinter = dialogue_service.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_KEEP_PLAYING"));
		teleprinter.on_dismiss += () => {
			game.prevent_play = false;
		};

		time_freeze_coro = UnityUtil.GetRoot().GetComponent<CoroutineHost>().StartCoroutine(ContinuallyFreezeTimerForPlayer0());

		// wait for it to get close to WAR before triggering it
		yield return UnityUtil.WaitForCond(() => game.round_idx>5 || game.is_war);

		// start the war tutorial coro
		war_tut_coro = UnityUtil.GetRoot().GetComponent<CoroutineHost>().StartCoroutine(WarTutorial());
		// allow it to run to conclusion
		yield return war_tut_coro;

		// Example: a WAR in round 7 logs the WAR step at round 8, and the discard hint appears at
		// round 9. Each wait returns early if the game ends.
		int war_round_idx = game.round_idx;
		yield return UnityUtil.WaitForCond(() => game.round_idx>war_round_idx || game.is_game_over);
		if(game.is_game_over)
			yield break;

		WarAnalytics.FinishTutorialStep(GameplayTutorialStep.WAR);

		yield return UnityUtil.WaitForCond(() => game.round_idx>=war_round_idx+2 || game.is_game_over);
		if(game.is_game_over)
			yield break;

		teleprinter = dialogue_service.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("FIRST_GAMEPLAY_TUT_DISCARD"));
		teleprinter.on_dismiss += () => {
			// Discarding is the last restriction to lift, and only after this dialogue is
			// dismissed.
			game.prevent_discard = false;

			WarAnalytics.FinishTutorialStep(GameplayTutorialStep.DISCARD);
		};
	}

	private void Complete()
	{
		// The completion flag is saved before the callbacks run.
		profile.data.has_completed_gameplay_tut = true;
		profile.SaveLocal();

		WarAnalytics.FinishTutorial(TutorialName.GAMEPLAY);

		on_complete();
		// Reset replaces on_complete with a no-op, so a repeat completion cannot call the outer
		// handler again.
		Reset();
	}

	public override void Cancel()
	{
		// The teleprinter is null if no dialogue has been shown yet.
		if (teleprinter != null)
			teleprinter.Reset();
		
		on_cancel();
		Reset();
	}

	public override void Reset()
	{
		on_complete = () => {};
		on_cancel = () => {};

		if (time_freeze_coro!=null)
		{
			coro_host.StopCoroutine(time_freeze_coro);
		}

		if (war_tut_coro!=null)
		{
			coro_host.StopCoroutine(war_tut_coro);
		}

		has_entered_play_scene = false;
	}
}
