using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using DG.Tweening;
using I2.Loc;

public class GameView : MonoBehaviour {
  
  // -- Inputs -- //
  public IGameModel model = null;
  public DeckView deck_view = null;
  public DeckView opponent_deck_view = null;
  public PlayedView self_played_view = null;
  public PlayedView opponent_played_view = null;
  public DrawnView drawn_view = null;
  public DrawnView opponent_drawn_view = null;
  public DiscardView self_discard_view = null;
  public DiscardView opponent_discard_view = null;
  public GameObject card_fab = null;
  public GameObject end_game_announcement_fab = null;
  public GameObject war_announcement_fab = null;
  public Gradient clash_gradient = null;

	// -- Internal State -- //
  private Dictionary<int, CardView> cards = new Dictionary<int, CardView>();
  
  // -- Battle Info -- //
  private CampaignNode battle_info = null;

	public void Init(IGameModel model, CampaignNode battle_info = null) {
    // NOTE(anon): Set model
    this.model = model;
    this.battle_info = battle_info;


    // NOTE(anon): Listen to model so we can respond to what changes
    foreach(CardModel card in model.GetCards()) {
      OnModelAddCardListener(card);
    }
    
    // For the below listeners, when the event is triggered the model will notify the view
    // so that it can update and do anything game related.
    model.events.on_add_card += OnModelAddCardListener;
    model.events.on_remove_card += OnModelRemoveCardListener;
    model.events.on_end_game += OnModelEndGameListener;
    model.events.on_matchup += OnModelMatchupListener;
    model.events.on_war += OnModelWarListener;
    model.events.on_play_card += OnModelPlayCardAchievementsListener;
    // on_end_game carries two handlers: the announcement and teardown, then the profile counters.
    model.events.on_end_game += OnModelEndGameAchievementsListener;


    // NOTE(anon): Listen to these views so we can notify the model of what the view state is
    deck_view.Init(model.player_0_deck, this);
    opponent_deck_view.Init(model.player_1_deck, this);
    self_discard_view.Init(model.player_0_discard, this);
    opponent_discard_view.Init(model.player_1_discard, this);
    self_played_view.Init(model.player_0_played, this);
    opponent_played_view.Init(model.player_1_played, this);
    drawn_view.Init(model.player_0_drawn, this);
    opponent_drawn_view.Init(model.player_1_drawn, this);
	}

  void OnDestroy() {
    // Init was never called, so there are no subscriptions to remove.
    if(model == null) {
      return;
    }

    model.events.on_add_card -= OnModelAddCardListener;
    model.events.on_remove_card -= OnModelRemoveCardListener;
    model.events.on_end_game -= OnModelEndGameListener;
    model.events.on_matchup -= OnModelMatchupListener;
    model.events.on_war -= OnModelWarListener;
    model.events.on_play_card -= OnModelPlayCardAchievementsListener;
    model.events.on_end_game -= OnModelEndGameAchievementsListener;
  }

  public CampaignNode GetBattleInfo() {
    return battle_info;
  }


  // NOTE(anon): Creates a card view for a given card model.
	private CardView CreateCardView(CardModel card_data) {
		GameObject card_obj = Instantiate(card_fab);
		card_obj.transform.SetParent(transform, false);
    // Parked far off-screen until a stack view positions it, so a fresh card never flashes at the
    // origin.
    card_obj.transform.localPosition = new Vector3(-10000, 0, 0);

    CardView view = card_obj.GetComponent<CardView>();
    view.Init(card_data, model);

    // Keyed by model id; a second add with the same id replaces the entry without destroying the
    // earlier view.
    cards[card_data.id] = view;
    return view;
  }

  // Will destroy the model. View will pick it up and destroy itself as well.
  public void RemoveCard(CardModel card_data) {
    // The view is not destroyed here; it goes when the model raises on_remove_card.
    model.RemoveCard(card_data.id);
  }
  
  // Returns null if there's no view yet.
  public CardView GetCard(CardModel card_model) {
    if(cards.ContainsKey(card_model.id)) {
      return cards[card_model.id];
    }
    return null;
  }
  
  // Returns every existing card view.
  public List<CardView> GetAllViews() {
    return cards.Select(pair => pair.Value).ToList();
  }


  // -- Listeners -- //
  void OnModelAddCardListener(CardModel card_data) {
    CreateCardView(card_data);
  }

  void OnModelRemoveCardListener(CardModel card_data) {
    // NOTE(anon): Destroy card
    if(cards.ContainsKey(card_data.id)) {
      Destroy(cards[card_data.id].gameObject);
      cards.Remove(card_data.id);
    }
  }

  void OnModelMatchupListener(CardModel a, CardModel b) {
    // The model's argument order is not fixed, so a_view is always the card on player 0's played
    // stack and b_view the other one.
    CardView a_view = GetCard(a.stack_id == StackID.PLAYER_0_PLAYED ? a : b);
    CardView b_view = GetCard(a.stack_id == StackID.PLAYER_0_PLAYED ? b : a);
    // Either card may already have lost its view; the clash effects need both.
    if(a_view == null || b_view == null) {
      return;
    }

    { // Clash Impact Animation
      Vector3 shake_axis = Vector3.up / 3.5f;
      a_view.transform.DOPunchPosition(shake_axis, 0.15f, 1, 1.0f, false);
      // Opposite shake directions make the two cards punch toward each other.
      b_view.transform.DOPunchPosition(-shake_axis, 0.15f, 1, 1.0f, false);
      // NOTE(anon): Also plays the clash sound
      var clip = UnityUtil.GetRoot().GetComponent<AudioClipProvider>().Find("clash");
      if(clip != null) {
        UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(clip, 0.3f, "sfx", false, false);
      }
    }

    { // Clash Color Animation

      // NOTE(anon): Animating this way because it's impossible to animate emission properly with 
      // DOTween. Currently PropertyBlock is used to emit the color which causes it to not respect
      // the emission value on the sprite material. Can be animated through the color.a value, but
      // this isn't desirable.
      b_view.front_face_trans.GetComponent<SpriteRenderer>().DOGradientColor(clash_gradient, 0.15f*1.5f);
      a_view.front_face_trans.GetComponent<SpriteRenderer>().DOGradientColor(clash_gradient, 0.15f*1.5f);
    }

    { // Clash Camera Animation
      Camera.main.GetComponent<CameraController>().Shake(0.25f);
    }
  }

  void OnModelWarListener(int turn_idx) {
    // Only one announcement is shown per war, on turn index 1.
    if(turn_idx == 1) {
      GameObject war_announcement = Instantiate(war_announcement_fab);
      war_announcement.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);      
    }
  }

  void OnModelEndGameListener(int winner_idx) {
    // NOTE(anon): The duplicate check is because more than one PlayScene will exist when retrying
    if(gameObject == null) {
      return;
    }

    // Input stays blocked from here until the delayed teardown finishes; every exit path of that
    // callback unblocks it again.
    UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(true);
    
    // Winner index 0 is this player, 1 the opponent, and any other value counts as a tie.
    Outcome outcome = (winner_idx == 0 ? Outcome.WIN : (winner_idx == 1 ? Outcome.LOSS : Outcome.DRAW));
    GameObject end_game_announcement = Instantiate(end_game_announcement_fab);
    end_game_announcement.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
    end_game_announcement.GetComponent<EndGameAnnouncement>().Init(
      outcome, 2.0f
    );

    // Only campaign battles carry battle_info, so dialogue and PvE analytics are skipped in
    // versus-player games.
    if(battle_info != null) { // Campaign
      string dialogue = string.Empty;
      if (outcome == Outcome.WIN) {
        // The key is built from map and node indices, e.g. map 2, node 3 gives
        // "MAP2_BATTLE3_POST_BATTLE_WIN_DIALOGUE"; a tie takes the lose line.
        dialogue = ScriptLocalization.Get("MAP" + battle_info.map_idx + "_BATTLE" + battle_info.node_idx + "_POST_BATTLE_WIN_DIALOGUE");
      } else {
        dialogue = ScriptLocalization.Get("MAP" + battle_info.map_idx + "_BATTLE" + battle_info.node_idx + "_POST_BATTLE_LOSE_DIALOGUE");
      }

      UnityUtil.GetRoot().GetComponent<DialogueService>().Say(
        battle_info.opponent_id, 
        dialogue,
        4.0f, 
        DialogueLocation.BOTTOM,
        true
      );

      WarAnalytics.EndPVEBattle(
        BattleID.Decode(battle_info.battle_id), 
        battle_info.GetNextMasteryLevel(),
        outcome,
        model.game_time_elapsed,
        model.GetScore((int) PlayerIndex.ONE),
        model.GetScore((int) PlayerIndex.TWO)
      ); // Analytics

    }

    // NOTE(anon): To make sure we're finished with deallocing all the views
    UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() => {
      // The scene may already be gone by the time this runs a second later, so the lookup is
      // null-conditional and the blocker is released before bailing out.
      PlayScene play_scene = this.gameObject?.GetComponent<PlayScene>();
      if(this.gameObject == null || play_scene == null) {
        UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
        return;
      }

      play_scene.PrettyDestroy(() => {
        // Checking to be safe.
        if(battle_info == null) {
          // NOTE(anon): Don't do anything for now.
        } else {
          // The outcome is recorded only after the scene has finished destroying itself.
          battle_info.NoteOutcome(outcome);
        }

        UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker.SetBlocking(false);
      });
    }, 1.0f);
  }

  void OnModelPlayCardAchievementsListener(CardModel played, int player_idx) {
    // Only the local player's cards count; any colour other than blue goes to the second counter.
    if(player_idx == 0) {
      // The profile is saved after every single card, not once per battle.
      if(played.def.color == CardColor.BLUE) {
        WarUtil.GetProfile().data.num_albion_cards_played++;
      } else {
        WarUtil.GetProfile().data.num_new_albion_cards_played++;
      }

      WarUtil.GetProfile().SaveLocal();
    }
  }

  void OnModelEndGameAchievementsListener(int winner_idx) {
    // NOTE(anon): The duplicate check is because more than one PlayScene will exist when retrying
    if(gameObject == null) {
      return;
    }

    if(battle_info == null) { // PvP
      WarUtil.GetProfile().data.num_pvp_battles_played++;
      // A versus-player win counts only when the winner is PlayerIndex.ONE.
      if(winner_idx == (int) PlayerIndex.ONE) {
        WarUtil.GetProfile().data.num_pvp_battles_won++;
      }

      WarUtil.GetProfile().SaveLocal();
    }
  }
}
