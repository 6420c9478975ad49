using System;
using System.Collections.Generic;
using System.Linq;
using Random = System.Random;

public class LocalGameModel : IGameModel
{
    // Import important elements of the state for easy access
    private GameEvents              _events                     = new GameEvents();
    public GameEvents events
    {
        get { return _events; }
    }

    private PlayedModel             _player_0_played            = new PlayedModel();
    private PlayedModel             _player_1_played            = new PlayedModel();
    public PlayedModel player_0_played
    {
        get { return _player_0_played; }
    }
    public PlayedModel player_1_played
    {
        get { return _player_1_played; }
    }
    public PlayedModel current_player_played
    {
        get { return (_current_player_idx == 0) ? _player_0_played : _player_1_played; }
    }
    public PlayedModel other_player_played
    {
        get { return (_current_player_idx == 0) ? _player_1_played : _player_0_played; }
    }

    private DrawnModel				_player_0_drawn             = new DrawnModel();
	private DrawnModel              _player_1_drawn             = new DrawnModel();

    public DrawnModel player_0_drawn
    {
        get { return _player_0_drawn; }
    }

    public DrawnModel player_1_drawn
    {
        get { return _player_1_drawn; }
    }

    public DrawnModel current_player_drawn
    {
        get { return (_current_player_idx == 0) ? _player_0_drawn : _player_1_drawn; }
    }

    public DrawnModel other_player_drawn
    {
        get { return current_player_idx == 0 ? _player_1_drawn : _player_0_drawn; }
    }

    private DiscardModel            _player_0_discard           = new DiscardModel();
    private DiscardModel            _player_1_discard           = new DiscardModel();
    private DiscardModel current_player_discard
    {
        get { return (_current_player_idx == 0) ? _player_0_discard : _player_1_discard; }
    }
    private DiscardModel other_player_discard
    {
        get { return (_current_player_idx == 0) ? _player_1_discard : _player_0_discard; }
    }

    public DiscardModel player_0_discard
    {
        get { return _player_0_discard; }
    }

    public DiscardModel player_1_discard
    {
        get { return _player_1_discard; }
    }

    private DeckModel               _player_0_deck              = new DeckModel();
	private DeckModel				_player_1_deck				= new DeckModel();
	public DeckModel current_player_deck

    {
        get { return current_player_idx == 0 ? _player_0_deck : _player_1_deck; }
    }

    public DeckModel other_player_deck
    {
        get { return _current_player_idx == 0 ? _player_1_deck : _player_0_deck; }
    }

    public DeckModel player_0_deck
    {
        get { return _player_0_deck; }
    }

    public DeckModel player_1_deck
    {
        get { return _player_1_deck; }
    }

    // In rare cases we can't pre-shuffle the deck, such as switching the on-disk representation of a deck
    // model to ensure compatibility between versions.
    private bool                    _prevent_shuffle            = false;
    public bool prevent_shuffle
    {
        get { return _prevent_shuffle; }
        set { _prevent_shuffle = value; }
    }
    
	// Count up and award player with most points when deck is empty and round is over
	private List<int>               scores                      = new List<int>() { 0, 0 };                         // Win counter

    public int current_player_score
    {
        get { return (_current_player_idx == 0) ? scores[0] : scores[1]; }
        set
        {
            if (_current_player_idx == 0)
                scores[0] = value;
            else
                scores[1] = value;
        }
    }

    public int other_player_score
    {
        get { return (_current_player_idx == 0) ? scores[1] : scores[0]; }
        set
        {
            if (_current_player_idx == 0)
                scores[1] = value;
            else
                scores[0] = value;
        }
    }

    private int _current_player_idx;
    public int current_player_idx
    {
        get { return _current_player_idx; }
    }

    private int _override_starting_player_idx = -1;
    public int override_starting_player_idx
    {
        get { return _override_starting_player_idx; }
        set { _override_starting_player_idx = value; }
    }

    // Both players can be prevented from playing. This can be set to turn off input during a matchup phase
    // You can also turn on/off discarding
    private bool                    _prevent_discard            = false;
    public bool prevent_discard
    {
        get { return _prevent_discard; }
        set { _prevent_discard = value; }
    }

    private bool                    _prevent_play               = false;
    public bool prevent_play
    {
        get { return _prevent_play; }
        set { _prevent_play = value; }
    }

    // Players can have their ability to draw cards taken away if they are out of them
    private bool                    _prevent_draw                   = false;
    public bool prevent_draw
    {
        get { return _prevent_draw; }
        set { _prevent_draw = value; }
    }

    public bool prevent_timeout;
    
    // Some duration-based skills/modifiers may componsate for the normal decrementing of the turn timer (in seconds)
    // for instance, while the below flag is true the turn timer doesn't tick down
    public bool ignore_paused_timer = false;

    // timer
    private int                     turn_idx                        = 0;
    private const float max_turn_time = 7.0f;
    
    private CountdownModel          _turn_timer                     = new CountdownModel();             // 7 second timer that executes random plays on timeout
    public CountdownModel turn_timer
    {
        get { return _turn_timer; }
    }
    
    private float                   _game_time_elapsed             = 0.0f;
    public float game_time_elapsed
    {
        get { return _game_time_elapsed; }
    }
    
    // Timer scale may be swapped to slow down time while someone finesses a perfect draw, and to zero when it's
    // time for the game to complete.
    private float                   _timer_scale                    = 1.0f;
    public float timer_scale
    {
        get { return _timer_scale; }
        set { _timer_scale = value; }
    }
    
    // Delay between estimation/decide outcome and win/war screen as well as draw animations
    private float                   _award_delay                    = 1.0f;
    public float award_delay
    {
        get { return _award_delay; } 
        set { _award_delay = value; }
    }
    
    // The opening player alternates each round
    private int                     _next_round_opening_player_idx  = 1;
    public int next_round_opening_player_idx
    {
        get { return _next_round_opening_player_idx; }
        set { _next_round_opening_player_idx = value; }
    }

    // The player who opened the current round
    private int                     round_opener_idx;

    public bool                     is_war                          = false;
    
    // Game is forced to complete after the last round.
    private int                     _round_idx                       = 0;
    public int round_idx
    {
        get { return _round_idx; }
    }

    private int                     _num_rounds                      = 13;
    public int num_rounds
    {
        get { return _num_rounds; }
    }

    // All cards in the game
    private List<CardModel>         cards                           = new List<CardModel>();
    
    // Move history
    private List<GameCommand>       _move_list                      = new List<GameCommand>();
    public List<GameCommand> move_list
    {
        get { return _move_list; }
    }

    private bool _is_game_over;
    public bool is_game_over
    {
        get { return _is_game_over; }
    }



    // Schedule functions, simple action delays
    private FunctionSchedulerModel  function_scheduler          = new FunctionSchedulerModel();

    // The skill factory takes a string and can convert it into a card skill instance
    private CardSkills.SkillFactory skill_factory               = new CardSkills.SkillFactory();
    
    // Number of draws this turn
    private int                     num_times_drawn_this_turn   = 0;
    
    // Whether or not a player has discarded this turn
    private bool					has_discarded_this_turn     = false;

    // Mechanism by which we can prevent things like autoplay while players are in action
    private bool					is_waiting			        = false;

    // Provides all card defs in a game
    private CardDefStore            card_def_store              = null;

    // Everything should use this RNG
    private System.Random           _random                     = new System.Random();
    public System.Random random
    {
        get { return _random; }
    }
    
    // Seed
    private int                     seed                        = 0;

    // Only set to true when StartGame has been called
    bool has_started;
    
	// Constructor
	public LocalGameModel(CardDefStore card_def_store, int? seed = null)
    {
		// Note that if user doesn't specify the seed (the value to pass to the RNG) we just give them a random one
		// We just have a means to ensure reproducibility via the seed
		this.seed = seed.HasValue ? seed.Value : random.Next(); 
		// The seed is drawn from the default-seeded RNG first, then the RNG is rebuilt from it, so
		// a copy made with the same seed replays the same random choices.
		_random = new Random(this.seed);
        
        _turn_timer.on_timeout             += TimeoutCurrentTurn;

        _player_0_drawn.Init(StackID.PLAYER_0_DRAWN, this);
        _player_0_played.Init(StackID.PLAYER_0_PLAYED, this);
        _player_1_drawn.Init(StackID.PLAYER_1_DRAWN, this);
        _player_1_played.Init(StackID.PLAYER_1_PLAYED, this);

        _player_0_deck.Init(StackID.PLAYER_0_DRAW, this);
        // Each deck gets its own shuffle seed derived from the game seed; player 1 uses half of
        // it, e.g. seed 1001 gives 500, so the two decks shuffle differently but reproducibly.
        _player_0_deck.SetShuffleSeed(this.seed);
        _player_1_deck.Init(StackID.PLAYER_1_DRAW, this);
        _player_1_deck.SetShuffleSeed(this.seed / 2);

        _player_0_discard.Init(StackID.PLAYER_0_DISCARD, this);
        _player_1_discard.Init(StackID.PLAYER_1_DISCARD, this);

        skill_factory.Register<CardSkills.Nemesis>("nemesis");
        skill_factory.Register<CardSkills.RichUncle>("richuncle");
        skill_factory.Register<CardSkills.Drain>("drain");
        skill_factory.Register<CardSkills.Morbid>("morbid");
        skill_factory.Register<CardSkills.TeamPlayer>("teamplayer");
        skill_factory.Register<CardSkills.Victory>("victory");
        skill_factory.Register<CardSkills.PreventiveMedicine>("preventivemedicine");
        skill_factory.Register<CardSkills.DejaVu>("dejavu");
        skill_factory.Register<CardSkills.Bully>("bully");
        skill_factory.Register<CardSkills.Coerce>("coerce");
        skill_factory.Register<CardSkills.SecretsAndLies>("secretsandlies");
        skill_factory.Register<CardSkills.Force>("force");
        skill_factory.Register<CardSkills.Slayer>("slayer");
        skill_factory.Register<CardSkills.Upstart>("upstart");
        skill_factory.Register<CardSkills.Veteran>("veteran");
        skill_factory.Register<CardSkills.Wilt>("wilt");
        skill_factory.Register<CardSkills.BaitAndSwitch>("baitandswitch");
        skill_factory.Register<CardSkills.Dominant>("dominant");

        // Errata skills
        skill_factory.Register<CardSkills.Underdog>("underdog");
        skill_factory.Register<CardSkills.Disenchant>("disenchant");
        skill_factory.Register<CardSkills.TurnTheTables>("turnthetables");
        skill_factory.Register<CardSkills.Shelling>("shelling");
        skill_factory.Register<CardSkills.Paragon>("paragon");

        this.card_def_store = card_def_store;
    }

    // Copy constructor
    public LocalGameModel(LocalGameModel b) : this(b.card_def_store, b.seed)
    {
        // Re-create models --------------------
        // Create new instances of these card models (another reason I should do this it becomes more obvious who owns
        // what per stack list)
        cards = new List<CardModel>(b.cards.Select(card => new CardModel(card)));

        // NEED TO MAKE SURE THEY ARE NEW INSTANCES OR THESE ARE ALL SHARED BTW!
        _player_0_deck.AddCards(b.player_0_deck.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        // Each stack is filled with the copied card whose id matches, so the copy's stacks never
        // share CardModel instances with the source.
        _player_0_played.AddCards(b.player_0_played.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        _player_0_discard.AddCards(b.player_0_discard.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        _player_0_drawn.AddCards(b.player_0_drawn.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);

        _player_1_deck.AddCards(b.player_1_deck.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        _player_1_played.AddCards(b.player_1_played.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        _player_1_discard.AddCards(b.player_1_discard.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        _player_1_drawn.AddCards(b.player_1_drawn.GetCards().Select(card => cards.Find(mod => mod.id == card.id)).ToList(), null);
        
        scores = new List<int>(b.scores.ToArray());

        // Copy all stateful values over
        _current_player_idx = b.current_player_idx;
        turn_idx = b.turn_idx;
        _next_round_opening_player_idx = b._next_round_opening_player_idx;
        round_opener_idx = b.round_opener_idx;
        _round_idx = b._round_idx;
        _num_rounds = b._num_rounds;
        award_delay = b.award_delay;
        is_war = b.is_war;
        _is_game_over = b.is_game_over;
        num_times_drawn_this_turn = b.num_times_drawn_this_turn;
        has_discarded_this_turn = b.has_discarded_this_turn;
        is_waiting = b.is_waiting;
        ignore_paused_timer = b.ignore_paused_timer;
        _prevent_play = b._prevent_play;
        _prevent_draw = b._prevent_draw;
        _prevent_discard = b._prevent_discard;
        prevent_timeout = b.prevent_timeout;
        _timer_scale = b._timer_scale;
        
        _turn_timer = new CountdownModel(b.turn_timer);
        _turn_timer.on_timeout += TimeoutCurrentTurn;
        _game_time_elapsed = b._game_time_elapsed;
        
        has_started = b.has_started;
    }
    
    // Assemble the libraries of card data from dependency-injected card defs
    public void Init(
        List<CardDef> player_0_cards,
        List<CardDef> player_1_cards,
        int num_rounds = 13,
        BattlefieldCondition battlefield_condition = null)
    {
        ResetTimer();
        _turn_timer.SetPaused(true, "pregame");

        // Determine the first player
        _current_player_idx = (override_starting_player_idx != -1) ? override_starting_player_idx : random.Next(2);
        round_opener_idx = _current_player_idx;
        _next_round_opening_player_idx = _current_player_idx == 0 ? 1 : 0;
        _num_rounds = num_rounds;

        // Deal the decks
        // Create new instances of the player's cards
        foreach (CardDef card_def in player_1_cards)
        {
            _player_1_deck.AddCard(AddCard(card_def, Facing.DOWN, CardStyleID.DEFAULT), ()=>{});
        }
        foreach (CardDef card_def in player_0_cards)
        {
            _player_0_deck.AddCard(AddCard(card_def, Facing.DOWN, CardStyleID.DEFAULT), ()=>{} );
        }

        // And shuffle that mutha upppp!
        if (!_prevent_shuffle)
        {
            _player_0_deck.Shuffle();
            _player_1_deck.Shuffle();
        }
        
        // Apply battlefield condition
        if (battlefield_condition != null)
        {
            battlefield_condition.OnStart(this);
        }
    }
    
    public void StartGame()
    {
        // Turn the game on	
        _turn_timer.SetPaused(false, "pregame");
     
        // Start with each player drawing in order (use this as an "always works" function)
        DrawFromPlayer(0, (List<CardModel> _) => { });
        DrawFromPlayer(1, (List<CardModel> _) => { });

        has_started = true;

        _events.on_start_game(_current_player_idx);
    }
    
    // End the game AKA the match AKA all rounds/turns
    public void EndGame()
    {
        if (_is_game_over)
            return;

        // Equal scores give a winner index of -1, meaning a draw.
        int winner_idx = (scores[0] > scores[1]) ? 0 : (scores[1] > scores[0]) ? 1 : -1;
        _is_game_over = true;

        _events.on_end_game(winner_idx);
		
        turn_timer.SetPaused(true, string.Empty);
    }

    public CardModel AddCard(CardDef card_def, Facing facing = Facing.DOWN, CardStyleID cardstyle = CardStyleID.DEFAULT)
    {
        CardModel card_data = new CardModel(new CardInstance(0L, card_def.id, 0L), card_def, skill_factory, facing, StackID.NONE, cardstyle);
        cards.Add(card_data);

        events.on_add_card?.Invoke(card_data);

        return card_data;
    }

    public void RemoveCard(int id)
    {
        int i = cards.FindIndex(card_data => card_data.id == id);
        if (i < 0)
            return;
        
        CardModel card_data = cards[i];
        // A card still in a stack is removed from it first, so no stack keeps a card the game no
        // longer owns.
        if (card_data.stack_id != StackID.NONE)
            GetStack(card_data.stack_id).RemoveCard(card_data.id);
        
        cards.RemoveAt(i);
        
        events.on_remove_card?.Invoke(card_data);
    }
    
    // Play a card from the current player's deck to their played deck, resolve when ready, and end their turn
    public virtual void PlayCard(CardModel card, Action<bool> on_complete)
    {
        // Skip play event if card is not in draw stack
        int draw_idx = current_player_drawn.GetCards().IndexOf(card);
        // A play is refused while the timer is paused (unless ignore_paused_timer is set), after
        // game over, while a previous play is resolving, or when the card is not in the current
        // player's drawn stack; on_complete(false) is still called so callers never hang.
        if (_turn_timer.is_paused && !ignore_paused_timer || _is_game_over || is_waiting || card == null || draw_idx == -1 || prevent_play)
        {
            on_complete(false);
            return;
        }

        // The move is recorded with the card's index in the drawn stack before any skill runs, so
        // the list reflects what the player chose, not what skills later changed.
        _move_list.Add(new GameCommand("play", current_player_idx, card.def.id, draw_idx, game_time_elapsed));

        // The timer stays paused under the "play" key until the outcome branch unpauses it, so a
        // timeout cannot fire a second play mid-resolution.
        _turn_timer.SetPaused(true, "play");
        
        // Stop players from making moves for a bit
        is_waiting = true;
        
        // Execute skills in order of when to execute
        // Use function chaining here to get around the fact that these functions can take a while to execute
        card.ExecOnBeforePlaySkills(this);
        current_player_played.AddCard(card, () =>
        {
            events.on_play_card(card, current_player_idx);
            card.ExecOnPlaySkills(this, () =>
            {
                // Check for and execute card outcomes (only execute if we have a played card for each player)
                if (other_player_played.GetNumCards() == current_player_played.GetNumCards())
                {
                    CardModel other_card = Util.GetLast(other_player_played.GetCards());

                    // Execute before the matchup phase
                    card.ExecOnBeforeMatchupSkills(other_card, this, () =>
                    {
                        // Refresh new variables in case removed/added cards for whatever reason
                        other_card = Util.GetLast(other_player_played.GetCards());
                        // Skills run before the matchup may add or remove played cards, so both
                        // cards are re-read from the top of the played stacks before the outcome
                        // is decided.
                        card = Util.GetLast(current_player_played.GetCards());

                        // If the cards are dominant, then the player immediately wins the matchup
                        card.ExecTestOutcomeOverride(other_card, this, (override_winner) => {

                            // Shared by the override path and the normal rank comparison; a null
                            // winner means a tie and starts war.
                            Action<CardModel> after_decide_outcome = (matchup_winner) =>
                            {
                                // Execute skills relating to who won a turn's matchup
                                events.on_matchup(card, other_card);

                                if (matchup_winner != null)
                                    matchup_winner.ExecOnWinSkills(matchup_winner == card ? other_card : card, this);
                                
                                // Award cards based on matchup outcome

                                if (matchup_winner == other_card)
                                {
                                    // Lost the matchup, award the cards to the other player
                                    int other_player_idx = (_current_player_idx == 0) ? 1 : 0;
                                    AwardPlayedCards(other_player_idx, () =>
                                    {
                                        is_war = false;
                        
                                        _turn_timer.SetPaused(false, "play");
                                        EndTurn(is_war, card, () =>
                                        {
                                            is_waiting = false;
                                            on_complete(true);
                                        });
                                    });
                                }
                                else if (matchup_winner == card)
                                {
                                    // Set again here so the current player's win branch keeps
                                    // input blocked through the award delay and the end of turn.
                                    is_waiting = true;
                                    AwardPlayedCards(_current_player_idx, () =>
                                    {
                                        is_war = false;

                                        _turn_timer.SetPaused(false, "play");
                                        EndTurn(is_war, card, () =>
                                        {
                                            is_waiting = false;
                                            on_complete(true);
                                        });
                                    });
                                }
                                else
                                {
                                    // On a tie no cards are awarded; the played cards stay in
                                    // place and the next matchup compares the newest cards on each
                                    // played stack.
                                    _turn_timer.SetPaused(false, "play");
                                    is_war = true;
                                    events.on_war(turn_idx);
                                    EndTurn(is_war, card, () =>
                                    {
                                        is_waiting = false;
                                        on_complete(true);
                                    });
                                }
                            };

                            // An outcome override from a skill skips the matchup skills and the
                            // rank test entirely.
                            if (override_winner != null)
                                after_decide_outcome(override_winner);
                            else
                                card.ExecOnMatchupSkills(other_card, this, () => {
                                    after_decide_outcome(TestMatchup(card, other_card));
                                });
                        });
                    });
                }
                else // only 1 card was played
                {
                    _turn_timer.SetPaused(false, "play");
                    EndTurn(is_war, card, () =>
                    {
                        is_waiting = false;
                        on_complete(true);
                    });
                }
            });
        });
    }
    
    // Given a stack ID enum, returns the associated stack (Returns null if ID not found)
    public CardStackModel GetStack(StackID stack_id)
    {
        switch (stack_id)
        {
        case StackID.PLAYER_0_DRAWN:
            return player_0_drawn;
        case StackID.PLAYER_1_DRAWN:
            return player_1_drawn;
        case StackID.PLAYER_0_DRAW:
            return player_0_deck;
        case StackID.PLAYER_1_DRAW:
            return player_1_deck;
        case StackID.PLAYER_0_PLAYED:
            return player_0_played;
        case StackID.PLAYER_1_PLAYED:
            return player_1_played;
        case StackID.PLAYER_0_DISCARD:
            return player_0_discard;
        case StackID.PLAYER_1_DISCARD:
            return player_1_discard;
        }
        
        return null;
    }

    public void OverrideStartingPlayer(int starting_player_idx)
    {
        if (has_started)
            throw new Exception("can't override starting player after game has started");

        _current_player_idx = starting_player_idx;
        round_opener_idx = _current_player_idx;
        _next_round_opening_player_idx = _current_player_idx == 0 ? 1 : 0;
    }

    // Award the played cards to the player on winning a round
    private void AwardPlayedCards(int winner_idx, Action on_complete)
    {
        // If we are awarding the piles to the person who won them, where do we actually put them in their stack?
        // Put them at the bottom of the stack
        DiscardModel winning_discard = (winner_idx == 0) ? player_0_discard : player_1_discard;
        // Points awarded are the sum of the losing side's played ranks only; the winner's own
        // played cards add nothing to the score.
        PlayedModel losing_played = (winner_idx == 0) ? _player_1_played : _player_0_played;
        PlayedModel winning_played = (winner_idx == 0) ? _player_0_played : _player_1_played;

        // Update scores
        foreach (CardModel card in losing_played.GetCards())
            scores[winner_idx] = scores[winner_idx] + (int) card.def.rank;

        // Use a quick animation to award the cards to the proper discard stack
        Action on_queue_finish = () =>
        {
            bool losing_cards_added = false;
            bool winning_cards_added = false;
            
            // The two moves finish independently, so each callback checks the other's flag and
            // on_complete runs once, after the second finishes, whichever order they complete in.
            winning_discard.AddCardsToBottom(losing_played.GetCards(), () => { losing_cards_added = true; if(winning_cards_added) on_complete(); } );
            winning_discard.AddCardsToBottom(winning_played.GetCards(), () => { winning_cards_added = true; if(losing_cards_added) on_complete(); } );
        };

        // The move is delayed by award_delay, measured by the function scheduler, which halts
        // while timer_scale is zero.
        function_scheduler.CallDelayed(on_queue_finish, _award_delay);
    }

    public void DrawFromCurrentPlayer(Action<List<CardModel>> on_complete)
    {
        DrawFromPlayer(current_player_idx, on_complete);
    }

    private void DrawFromAllPlayers(Action on_complete)
    {
        // Player 0 always draws before player 1, chained so each draw finishes before the next
        // starts.
        DrawFromPlayer(0, _ => DrawFromPlayer(1, __ => on_complete()));
    }

    public virtual void DrawFromPlayer(int player_idx, Action<List<CardModel>> on_complete)
    {
        if (on_complete == null)
            on_complete = _ => { };

        // Paused, finished or draw-disabled games still call on_complete, with an empty list, so
        // callers can chain safely; an index other than 0 or 1 does the same.
        if (_turn_timer.is_paused && !ignore_paused_timer || this._is_game_over || _prevent_draw)
        {
            on_complete(new List<CardModel>());
            return;
        }

        if (player_idx == 0)
        {
            // Support some skill bodying
            num_times_drawn_this_turn++;

            // The discard stack is passed to the deck draw, which the deck may use when it runs
            // out.
            player_0_deck.Draw(player_0_drawn, player_0_discard, () =>
            {
                on_complete(player_0_drawn.GetCards());
            });
        }
        else if (player_idx == 1)
        {
            // Support some skill bodying
            num_times_drawn_this_turn++;

            player_1_deck.Draw(player_1_drawn, player_1_discard, () =>
            {
                on_complete(player_1_drawn.GetCards());
            });
        }
        else
            on_complete(new List<CardModel>());
    }

    public List<CardModel> GetCards() { return this.cards; }

    public int GetScore(int player_idx) { return scores[player_idx]; }

    private void EndTurn(bool is_war, CardModel card_played, Action on_complete)
    {
        if (is_game_over)
        {
            on_complete();
            return;
        }
        
        // Pause while the turn ends
        turn_timer.SetPaused(true, "end_turn");

        // Always play out all cards in the drawn stack(s)
        foreach (CardModel card_data in current_player_drawn.GetCards())
            card_data.ExecOnUnplayedSkills(this, () => { });

        // Refill drawn pile
        bool og_ignore_pause = ignore_paused_timer;
        // Drawing is refused while paused, and the timer was just paused for end_turn, so the
        // pause check is bypassed for the refill and the previous flag restored afterwards.
        ignore_paused_timer = true;
        DrawFromAllPlayers(() =>
        {
            // Increment turn counter
            turn_idx = turn_idx + 1;
            ignore_paused_timer = og_ignore_pause;

            turn_timer.SetPaused(false, "end_turn");
            
            // Reset turn timer
            ResetTimer();
            
            // Start new round?
            if (turn_idx >= 2 && !is_war)
            {
                events.on_end_round(_round_idx);
                
                // Completed maximum number of rounds (Assumes this value is at least 1)
                if (_round_idx >= num_rounds - 1)
                {
                    // End game event
                    EndGame();
                }
                else
                {
                    // If a player is missing a deck at the end of the round, they lose
                    if (current_player_deck.GetNumCards() + current_player_discard.GetNumCards() + current_player_drawn.GetNumCards() == 0
                    || other_player_deck.GetNumCards() + other_player_discard.GetNumCards() + other_player_drawn.GetNumCards() == 0)
                    {
                        EndGame();
                    }
                }
                
                // Start new round
                _round_idx = _round_idx + 1;
                turn_idx = 0;
                _current_player_idx = _next_round_opening_player_idx;
                round_opener_idx = _current_player_idx;
                
                // Alternate with other player so we don't always start with player 0 on new rounds
                _next_round_opening_player_idx = Util.Wrap(_next_round_opening_player_idx + 1, 0, 1);
            }
            else
            {
                // Detect gameover while playing in War turns
                if (is_war && round_opener_idx != _current_player_idx)
                {
                    if (current_player_deck.GetNumCards() + current_player_discard.GetNumCards() + current_player_drawn.GetNumCards() == 0
                    || other_player_deck.GetNumCards() + other_player_discard.GetNumCards() + other_player_drawn.GetNumCards() == 0)
                    {
                        EndGame();
                    }
                }

                // Next player's turn
                _current_player_idx = Util.Wrap(_current_player_idx + 1, 0, 1);
            }
            
            // Per-turn discard and draw counters are cleared only after the refill draws, which
            // count toward the previous turn.
            has_discarded_this_turn = false;
            num_times_drawn_this_turn = 0;

            _events.on_end_turn(_current_player_idx);
            
            on_complete();
        });

        
    }

    public virtual void TimeoutCurrentTurn(Action on_complete)
    {
        // The return skips on_complete, so callers must not rely on it firing here.
        if (is_game_over || prevent_timeout)
            return;
        
        // Execute on turn timeout code
        // Mainly - play a random card on timeout
        _events.on_turn_timeout(_current_player_idx);

        DrawFromCurrentPlayer((List<CardModel> drawn) =>
        {
            List<CardModel> cards = current_player_drawn.GetCards();
            // A timeout with an empty drawn stack is treated as an invalid state and throws
            // instead of passing the turn.
            if (cards.Count == 0)
                throw new Exception("turn timed out, but no cards available to play");

            // The auto-played card is picked with Util.Choose; the timer is reset whatever the
            // play returns.
            PlayCard(Util.Choose(cards), is_success =>
            {
                ResetTimer();
            });
        });
    }

    private void ResetTimer()
    {
        _turn_timer.Reset();
        // Every turn restarts at the fixed 7 second limit, both current and maximum time.
        _turn_timer.SetTime(max_turn_time);
        _turn_timer.SetMaxTime(max_turn_time);

        // Set countdown timer to start tim
        if (!_is_game_over)
            _turn_timer.SetPaused(false, string.Empty);
    }
    
    // From can come from both the client (human player) and remote (server) since the server and client can interact with the game
    // you know because there's the option to play with AI
    public virtual void DiscardFromPlayer(CardModel card, int player_idx, Action<bool> on_complete)
    {
        // The card is looked up in the current player's drawn stack even when player_idx names the
        // other player; the player check below refuses that case.
        int card_idx = current_player_drawn.GetCards().IndexOf(card);
        
        // Check discard eligibility (current player, card in player's drawn stack)
        if (player_idx == current_player_idx && card_idx != -1)
        {
            _move_list.Add(new GameCommand("discard", current_player_idx, card.def.id, card_idx, game_time_elapsed));
            
            // Other cards in the drawn stack get their discard-companion skills before the
            // discarded card moves.
            List<CardModel> other_cards = current_player_drawn.GetCards();
            other_cards.Remove(card);
            foreach (CardModel other_card in other_cards)
                other_card.ExecOnDiscardCompanionSkills(this, () => { });
            
            // Move card to discard stack
            current_player_discard.AddCard(card, () =>
            {
                has_discarded_this_turn = true;

                // Refill player's hand
                DrawFromCurrentPlayer(drawn_cards => on_complete(drawn_cards.Count > 0));
            });
        }
        else
            on_complete(false);
    }

    public bool IsPlayerEligibleForDiscard(int player_idx)
    {
        // Only one discard per turn, by the current player, with cards in hand, while no play is
        // resolving and the game is running.
        return ( player_idx == current_player_idx && has_discarded_this_turn == false
                 && current_player_drawn.GetNumCards() > 0
                 && is_waiting == false && is_game_over == false
                 && !prevent_discard);
    }
    
    // Advance time (the only place where time affects game logic)
    public void Step(float dt)
    {
        if (!has_started)
            return;
        
        // Update turn timer (and respect the time scale)
        _turn_timer.Step(dt * _timer_scale);
        
        if (!is_game_over)
            _game_time_elapsed += dt;
        
        // Scheduled functions stop while the time scale is zero
        function_scheduler.Step(dt * (_timer_scale == 0.0f ? 0.0f : 1.0f));

        // Update card state for any existing card, we can't use a foreach easily because this
        // module interacts with list of cards as we are iterating across and modifying it
        for (int i = 0; i < cards.Count; i++)
            cards[i].Step(dt);
    }

	// Tests to see who wins the matchup
	public static CardModel TestMatchup(CardModel a, CardModel b)
	{
        // Compares rank plus bonus; the higher total wins and equal totals return null, which
        // callers treat as war.
        if ((int) a.def.rank + a.bonus < (int)b.def.rank + b.bonus)
            return b;
		if ((int)a.def.rank + a.bonus > (int)b.def.rank + b.bonus)
			return a;
		return null;
	}
}
