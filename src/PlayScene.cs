/*
 * Runs one battle scene: it swaps the background music for a battle intro and loop, sets up the
 * HUD views, game model and AI, plays a staggered intro animation, dice roll and game start, and
 * fades everything out on exit. Awake builds a default model and wires the exit button; one of the
 * two Init overloads is then called, either with a prepared model and AI or with campaign node
 * data from which the decks and AI difficulty are derived. FixedUpdate advances the AI and then
 * the model each physics step. PrettyDestroy fades the scene out, restores the earlier music and
 * destroys the object, running at most once.
 */
using Lean;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine.Events;

public class PlayScene : MonoBehaviour
{
    public GameObject battle_dialog_fab;
    public GameObject pause_dialog_fab;
    public GameObject dice_fab;

    public AudioClip battle_intro_clip;
    public AudioClip battle_loop_clip;

    public SpriteRenderer bg_overlay;

    public PPButton exit_button;

    public TimeRemaining turn_timer;
    public TurnIndicator turn_indicator;
    public ScoresView scores_view;

    public RoundDisplay round_display;

    public Image battlefield_conditions_view;

    public Button battle_info_zone_button;

    public delegate void OnDestroyFun();
    /// <summary>
    /// Defaults to a no-op so PrettyDestroy can invoke it without a null check.
    /// </summary>
    public OnDestroyFun on_destroy = () => {};

    public GameView game_view;

    public WarAI ai;

    private Blocker root_blocker;
    /// <summary>
    /// Track that was playing before the battle, faded back in by PrettyDestroy.
    /// </summary>
    private AudioClip og_clip;

    private LocalGameModel game;

    /// <summary>
    /// Set by PrettyDestroy; blocks a second teardown and stops the delayed battle loop from
    /// starting after exit has begun.
    /// </summary>
    private bool is_destroy_pending;
    /// <summary>
    /// Gates the exit and battle info buttons, so no dialog opens while the intro clip is still
    /// playing.
    /// </summary>
    private bool battle_loop_started;

	private void Awake()
	{
        // Default model; the Init(LocalGameModel, WarAI) overload replaces it, while
        // Init(CampaignNode) keeps and initializes this one.
        game = new LocalGameModel(UnityUtil.GetRoot().GetComponent<CardDefProvider>().store);

        root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;

        og_clip = UnityUtil.GetRoot().GetComponent<BGMusic>().GetNowPlaying();
        UnityUtil.GetRoot().GetComponent<BGMusic>().FadeTo(0f, 3f);

        var intro_src = UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(battle_intro_clip, 1, "sfx", false, false);
        // From() fades the intro in from silence over 0.25 s; the source may be null, hence the
        // null-conditional calls.
        intro_src?.DOFade(0, 0.25f).From();

        // Fires 3.36 s before the intro clip ends, so the loop's fade-in overlaps the intro's 0.5
        // s fade-out; it is skipped if the game ended or teardown began in the meantime.
        UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
        {
            if (game == null || game.is_game_over || is_destroy_pending)
                return;

            UnityUtil.GetRoot().GetComponent<BGMusic>().FadeIn(battle_loop_clip, 0, "bgm", 1);
            intro_src?.DOFade(0, 0.5f);
            battle_loop_started = true;
        }, battle_intro_clip.length - 3.36f);

        exit_button.onClick.AddListener(() =>
        {
            if (!battle_loop_started)
                return;

            var d = Instantiate(pause_dialog_fab);
            d.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
            d.GetComponent<PauseDialog>().Init(this);
        });
    }

    void BindAI(WarAI ai)
    {
        this.ai = ai;
    }

    public void Init(LocalGameModel game, WarAI ai)
    {
        this.game = game;

        BindAI(ai);

        // The opponent colour comes from the personality of the Ace in player_1_deck.
        var opponent_color = CardDataHelpers.PersonalityToColor(game.player_1_deck.GetCards().Find(card => card.def.rank == CardRank.ACE).def.personality);

        turn_timer.Init(game.turn_timer);
        turn_indicator.Init(game, opponent_color);
        scores_view.Init(game, opponent_color);

        round_display.Init(game);

        // No campaign data here, so the battlefield condition panel is hidden.
        battlefield_conditions_view.transform.parent.gameObject.SetActive(false);

        game_view.Init(game, null);

        bg_overlay.GetComponent<SpriteRenderer>().DOFade(0, 1f).From();

        PrimeAppearanceTweens();

        // Kept disabled until game.StartGame runs 4.25 s after the appearance sequence begins.
        exit_button.interactable = false;

        bool has_tweened_in = false;

        // Plays the primed intro tweens, spawns the dice 2.25 s later and starts the game at 4.25
        // s; has_tweened_in makes later triggers do nothing.
        Action appearance_and_roll = () =>
        {
            PlayAppearanceTweens();

            UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
            {
                var d = Instantiate(dice_fab);
                d.transform.SetParent(UnityUtil.GetRoot().transform, false);
                d.GetComponent<DiceView>().Init(game.current_player_idx, opponent_color);

            }, 2f+0.25f);

            UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
            {
                game.StartGame();
                exit_button.interactable = true;

            }, 4.25f);

            has_tweened_in = true;
        };

        // Fallback trigger 3 s after Init.
        UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
        {
            if (!has_tweened_in)
                appearance_and_roll();
            
        }, 3f);
    }

    public void Init(CampaignNode battle_info)
    {
        turn_timer.Init(game.turn_timer);
        turn_indicator.Init(game, CardDataHelpers.PersonalityToColor(battle_info.opponent_id));
        scores_view.Init(game, CardDataHelpers.PersonalityToColor(battle_info.opponent_id));
        
        // With a condition, its lowercased name selects the sprite; otherwise the whole panel is
        // hidden.
        if (battle_info.battlefield_condition != null)
        {
            battlefield_conditions_view.sprite = UnityUtil.GetRoot().GetComponent<SpriteProvider>().Get(battle_info.battlefield_condition.ToString().ToLower());
        }
        else
        {
            battlefield_conditions_view.transform.parent.gameObject.SetActive(false);
        }

        game_view.Init(game, battle_info);

        battle_info_zone_button.onClick.AddListener(() =>
        {
            if (!battle_loop_started)
                return;

            var d = LeanPool.Spawn(battle_dialog_fab);
            d.transform.SetParent(UnityUtil.GetRootCanvas().transform, false);
            d.GetComponent<BattleDialog>().Init(battle_info, show_bottom: false);
            // The game is paused while the dialog is open; OnClose undoes it.
            UnityUtil.SetPause(true);

            d.GetComponent<Dialog>().OnClose += () =>
            {
                UnityUtil.SetPause(false);
            };
        });

        var player_deck = new List<CardDef>();
        var opponent_deck = new List<CardDef>();

        // First battle with no mastery yet (battle id decodes to (0, 0) and mastery_achieved is
        // -1): a fixed starting deck for the player against the fixed list below.
        if (BattleID.Decode(battle_info.battle_id) == new BattleID(0, 0) && battle_info.mastery_achieved == -1)
        {
            foreach (var id in WarProfileModel.starting_deck_card_ids)
            {
                var card = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(id);
                player_deck.Add(card);
            }

            var combined_coin_hack_list = new List<string>
            {
                "2B_MCNALLYS_GRUNT_1",
                "3B_MCNALLYS_GRUNT_1",
                "4B_MCNALLYS_GRUNT_1",
                "5B_MCNALLYS_GRUNT_1",
                "6B_MCNALLYS_GRUNT_1",
                "7B_MCNALLYS_GRUNT_1",
                "8B_MCNALLYS_GRUNT_1",
                "9B_MCNALLYS_GRUNT_1",
                "10B_MCNALLYS_GRUNT_1",
                "11B_ALBION_STAFF_SERGEANT_1",
                "12B_ALBION_SERGEANT_FIRST_CLASS_1",
                "13B_ALBION_MASTER_SERGEANT_1",
                "14B_MASTER_SERGEANT_MCNALLY_1",
            };

            foreach (var id in combined_coin_hack_list)
            {
                var card = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(id);
                opponent_deck.Add(card);
            }
        }
        else
        {
            // Otherwise the player's saved deck is used, each entry resolved through a
            // CardInstance to its definition.
            foreach (var card in WarUtil.GetProfile().data.deck)
            {
                var c = new CardInstance(card);
                var def = UnityUtil.GetRoot().GetComponent<CardDefProvider>().Get(c.def_id);
                player_deck.Add(def);
            }

            // The mastery deck index is one past the mastery achieved, capped at 2: -1 gives 0, 0
            // gives 1, and 1 or 2 give 2.
            opponent_deck = battle_info.GetMasteryDeck(Mathf.Min(battle_info.mastery_achieved + 1, 2));
        }

        game.Init(player_deck, opponent_deck, battle_info.num_rounds, battle_info.battlefield_condition);
        
        float max_difficulty = 1f;
        float min_difficulty = 0.1f;

        // Difficulty grows linearly with map_idx * 5 + node_idx from 0.1 toward 1.0 at 50; e.g.
        // map 2, node 3 gives 13 / 50 = 0.26, so 0.1 + 0.26 * 0.9 = 0.334. The 50f keeps the
        // division in floating point.
        float difficulty = min_difficulty + ((battle_info.map_idx * 5 + battle_info.node_idx) / 50f) * (max_difficulty - min_difficulty);
        // Positions at 50 or beyond would exceed 1.0, so the result is clamped.
        difficulty = Mathf.Clamp(difficulty, min_difficulty, max_difficulty);

        // Only the very first node of the first map, before any mastery, gives the AI a difficulty
        // of 0.
        bool skip_learning_delay = battle_info.map_idx == 0 && battle_info.node_idx == 0 && battle_info.mastery_achieved == -1;

        BindAI(new WarAI(1, game, skip_learning_delay ? 0 : difficulty));

        round_display.Init(game);

        bg_overlay.GetComponent<SpriteRenderer>().DOFade(0, 1f).From();

        PrimeAppearanceTweens();

        exit_button.interactable = false;

        bool has_tweened_in = false;

        // Same sequence as in the other Init overload. Here it is triggered by whichever comes
        // first: dismissing the pre-battle dialogue or the 3 s timer.
        Action appearance_and_roll = () =>
        {
            PlayAppearanceTweens();

            UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
            {
                var d = Instantiate(dice_fab);
                d.transform.SetParent(UnityUtil.GetRoot().transform, false);
                d.GetComponent<DiceView>().Init(game.current_player_idx, CardDataHelpers.PersonalityToColor(battle_info.opponent_id));

            }, 2f+0.25f);

            UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
            {
                game.StartGame();
                exit_button.interactable = true;

            }, 4.25f);

            has_tweened_in = true;
        };

        // The localization key is built from the map and node indices.
        var str = I2.Loc.ScriptLocalization.Get($"MAP{battle_info.map_idx}_BATTLE{battle_info.node_idx}_PRE_BATTLE_DIALOGUE");
        // The last argument is false only for battle (0, 0).
        var dialog_teleprinter = UnityUtil.GetRoot().GetComponent<DialogueService>().Say(battle_info.opponent_id, str, 4f, DialogueLocation.BOTTOM, BattleID.Decode(battle_info.battle_id) == new BattleID(0, 0) ? false : true);
        dialog_teleprinter.on_dismiss += () =>
        {
            if (!has_tweened_in)
                appearance_and_roll();
        };

        UnityUtil.GetRoot().GetComponent<FunctionScheduler>().CallDelayed(() =>
        {
            if (!has_tweened_in)
                appearance_and_roll();
            
        }, 3f);
    }

    /// <summary>
    /// Creates the intro tweens paused, so PlayAppearanceTweens can start them by target later.
    /// From() makes each element start hidden, at zero alpha, zero scale or 5 units lower, and end
    /// at its current state. Played-card views begin after 0.5 s and the drawn slots at 1.0, 1.1
    /// and 1.2 s for a staggered rise.
    /// </summary>
    void PrimeAppearanceTweens()
    {
        turn_timer.GetComponent<CanvasGroup>().DOFade(0, 0.75f).From().Pause();
        turn_indicator.GetComponent<Image>().DOFade(0, 0.75f).From().Pause();
        exit_button.GetComponent<Image>().DOFade(0, 0.75f).From().Pause();
        scores_view.GetComponent<CanvasGroup>().DOFade(0, 0.75f).From().Pause();
        round_display.GetComponent<TextMeshProUGUI>().DOFade(0, 0.75f).From().Pause();
        battlefield_conditions_view.transform.parent.GetComponent<CanvasGroup>().DOFade(0, 0.75f).From().Pause();
        game_view.opponent_played_view.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).From().Pause().SetDelay(0.5f);
        game_view.opponent_played_view.transform.DOScale(0, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(0.5f);
        game_view.self_played_view.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).From().Pause().SetDelay(0.5f);
        game_view.self_played_view.transform.DOScale(0, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(0.5f);
        game_view.drawn_view.slot_0.transform.DOLocalMoveY(-5, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(1f);
        game_view.drawn_view.slot_1.transform.DOLocalMoveY(-5, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(1f + 0.1f);
        game_view.drawn_view.slot_2.transform.DOLocalMoveY(-5, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(1f + 0.2f);

        StartCoroutine(PrimeDeckView());
    }

    /// <summary>
    /// The deck view's tween is created one frame later, so the end position it takes from the deck
    /// view's current local Y is read after that frame.
    /// </summary>
    IEnumerator PrimeDeckView()
    {
        yield return null;
        game_view.deck_view.transform.DOLocalMoveY(-5, 0.5f).From().SetEase(Ease.OutBack).Pause().SetDelay(1f + 0.2f);
    }

    /// <summary>
    /// DOPlay resumes every tween on each target, so on the played views the fade and scale tweens
    /// created in PrimeAppearanceTweens play together.
    /// </summary>
    void PlayAppearanceTweens()
    {
        turn_timer.GetComponent<CanvasGroup>().DOPlay();
        turn_indicator.GetComponent<Image>().DOPlay();
        exit_button.GetComponent<Image>().DOPlay();
        scores_view.GetComponent<CanvasGroup>().DOPlay();
        round_display.GetComponent<TextMeshProUGUI>().DOPlay();
        battlefield_conditions_view.transform.parent.GetComponent<CanvasGroup>().DOPlay();
        game_view.opponent_played_view.GetComponent<SpriteRenderer>().DOPlay();
        game_view.opponent_played_view.transform.DOPlay();
        game_view.self_played_view.GetComponent<SpriteRenderer>().DOPlay();
        game_view.self_played_view.transform.DOPlay();
        game_view.drawn_view.slot_0.transform.DOPlay();
        game_view.drawn_view.slot_1.transform.DOPlay();
        game_view.drawn_view.slot_2.transform.DOPlay();
        game_view.deck_view.transform.DOPlay();
    }

    /// <summary>
    /// on_complete is optional and runs after on_destroy, once the background overlay has finished
    /// fading.
    /// </summary>
    public void PrettyDestroy(Action on_complete = null)
    {
        if (gameObject == null || game_view == null)
            return;

        if (is_destroy_pending)
            return;

        // Input stays blocked for the whole fade-out and is released in the final callback, just
        // before destruction.
        root_blocker.SetBlocking(true);

        is_destroy_pending = true;

        // Any running view tweens are finished, callbacks included, before the exit tweens are
        // created on the same transforms.
        foreach (var v in game_view.GetAllViews())
            v.transform.DOComplete(true);
        
        // SetUpdate(true) runs these tweens on unscaled time, so they advance even while
        // Time.timeScale is 0.
        turn_timer.GetComponent<CanvasGroup>().DOFade(0, 0.75f).SetUpdate(true);
        turn_indicator.GetComponent<Image>().DOFade(0, 0.75f).SetUpdate(true);
        exit_button.GetComponent<Image>().DOFade(0, 0.75f).SetUpdate(true);
        scores_view.GetComponent<CanvasGroup>().DOFade(0, 0.75f).SetUpdate(true);
        round_display.GetComponent<TextMeshProUGUI>().DOFade(0, 0.75f).SetUpdate(true);
        battlefield_conditions_view.transform.parent.GetComponent<CanvasGroup>().DOFade(0, 0.75f).SetUpdate(true);
        game_view.opponent_played_view.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetUpdate(true).SetDelay(0.5f);
        game_view.opponent_played_view.transform.DOScale(0, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(0.5f);
        game_view.self_played_view.GetComponent<SpriteRenderer>().DOFade(0, 0.5f).SetUpdate(true).SetDelay(0.5f);
        game_view.self_played_view.transform.DOScale(0, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(0.5f);
        game_view.drawn_view.slot_0.transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(1f);
        game_view.drawn_view.slot_1.transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(1f + 0.1f);
        game_view.drawn_view.slot_2.transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(1f + 0.2f);
        game_view.deck_view.transform.DOLocalMoveY(-5, 0.5f).SetEase(Ease.InBack).SetUpdate(true).SetDelay(1f + 0.2f);

        // A 0.5 s tween over a throwaway float works only as an unscaled-time delay before the
        // earlier music fades back in.
        float dummy = 0f;

        DOTween.To(()=>dummy, (v)=>dummy=v, 1f, 0.5f).SetUpdate(true).OnComplete(() =>
        {
            UnityUtil.GetRoot().GetComponent<BGMusic>().FadeIn(og_clip, 2f, "bgm", 1f);
        });

        // The overlay starts at 1.3 s and ends at 2.05 s, after the last slot and deck tweens end
        // at 1.7 s, so the object is destroyed only once every fade has finished.
        bg_overlay.DOFade(0, 0.75f).SetUpdate(true).SetDelay(1.3f).OnComplete(() =>
        {
            on_destroy();
            on_complete.CallIfNotNull();
            root_blocker.SetBlocking(false);
            Destroy(gameObject);
        });
    }

	private void FixedUpdate()
	{
        // The AI steps before the model on each fixed tick, both by the fixed timestep; ai may be
        // null.
        ai?.Step(Time.fixedDeltaTime);
        game.Step(Time.fixedDeltaTime);
	}

} // end class PlayScene
