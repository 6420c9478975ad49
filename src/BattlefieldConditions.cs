/*
 * Battlefield conditions change cards once, when a battle is about to start, through OnStart, and
 * describe themselves for localisation through a name key, a description key and a parameter
 * dictionary. Each subclass sets name and level in its constructor and keeps its own cutoff or
 * penalty. OnStart copies one or both players' deck cards into a list and, for each matching card,
 * raises or lowers its bonus or attaches a skill. GetI18NParams reports the same magnitude and
 * rank cutoff that OnStart applies.
 */
using System;
using System.Collections.Generic;

public class BattlefieldCondition {
	/// <summary>
	/// Lowercase key stem that every subclass constructor sets; the key methods upper-case it, so
	/// it must not be null when they are called.
	/// </summary>
	public string name;
	/// <summary>
	/// Most subclasses use this as the bonus change and as the "magnitude" parameter.
	/// </summary>
	public int level;

	// called when battle is about to start
	public virtual void OnStart(IGameModel game) {}

	// descriptive methods
	public virtual Dictionary<string, string> GetI18NParams() { return new Dictionary<string, string>(); }

	/// <summary>
	/// For example, "muddy" gives "MUDDY_NAME".
	/// </summary>
	public string GetNameKey() { return name.ToUpper() + "_NAME"; }
	public virtual string GetDescriptionKey() { return name.ToUpper() + "_DESCRIPTION"; }
}

public class Muddy : BattlefieldCondition {
	int penalty;
	CardRank rank_cutoff;
	public Muddy(int penalty, CardRank rank_cutoff) {
		name = "muddy";
		level = 1;
		this.penalty = penalty;
		this.rank_cutoff = rank_cutoff;
	}

	override public void OnStart(IGameModel game) {
		// Copies player 0's cards and appends player 1's, so this condition hits both sides.
		var all_cards = new List<CardModel>(game.player_0_deck.GetCards());
		all_cards.AddRange(game.player_1_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			// Ranks compare by enum order, and a card exactly at the cutoff is included; with
			// penalty 2, a bonus of 3 becomes 1.
			if (all_cards[i].def.rank >= rank_cutoff)
				all_cards[i].bonus -= penalty;
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		// Dictionary.Add throws on a duplicate key, so each key is added once.
		parameters.Add("magnitude", penalty.ToString());
		parameters.Add("rank_cutoff", CardDataHelpers.IndexToString(rank_cutoff));
		return parameters;
	}
}

public class Fog : BattlefieldCondition {
	CardRank rank_cutoff;
	public Fog(CardRank rank_cutoff) {
		name = "fog";
		level = 1;
		this.rank_cutoff = rank_cutoff;
	}

	override public void OnStart(IGameModel game) {
		// Only player 1's deck is affected.
		var all_cards = new List<CardModel>(game.player_1_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			// Each card at or below the cutoff gets its own skill instance, named and initialised
			// at level 1 before it is attached.
			if (all_cards[i].def.rank <= rank_cutoff) {
				var secrets_and_lies = new CardSkills.SecretsAndLies();
				secrets_and_lies.name = "secretsandlies";
				secrets_and_lies.Init(all_cards[i], 1, string.Empty);
				all_cards[i].AddSkill(secrets_and_lies);
			}
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		// Reports level, which the constructor fixes at 1, matching the skill level passed to
		// Init.
		parameters.Add("magnitude", level.ToString());
		parameters.Add("rank_cutoff", CardDataHelpers.IndexToString(rank_cutoff));
		return parameters;
	}
}

public class Plague : BattlefieldCondition {
	private CardRank rank_cutoff;
	public Plague(CardRank rank_cutoff, int level) {
		name = "plague";
		this.level = level;
		this.rank_cutoff = rank_cutoff;
	}

	override public void OnStart(IGameModel game) {
		// Only player 0's cards are penalised, and level doubles as the penalty.
		var all_cards = new List<CardModel>(game.player_0_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			if (all_cards[i].def.rank >= rank_cutoff)
				all_cards[i].bonus -= level;
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		parameters.Add("magnitude", level.ToString());
		parameters.Add("rank_cutoff", CardDataHelpers.IndexToString(rank_cutoff));
		return parameters;
	}
}

public class Darkness : BattlefieldCondition {
	public Darkness(int level) {
		name = "darkness";
		this.level = level;
	}

	override public void OnStart(IGameModel game) {
		var all_cards = new List<CardModel>(game.player_1_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			// Only player 1's blue cards gain level.
			if (all_cards[i].def.color == CardColor.BLUE)
				all_cards[i].bonus += level;
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		// No rank_cutoff parameter, because this condition has no cutoff.
		parameters.Add("magnitude", level.ToString());
		return parameters;
	}
}

public class Bright : BattlefieldCondition {
	public Bright(int level) {
		name = "bright";
		this.level = level;
	}

	override public void OnStart(IGameModel game) {
		var all_cards = new List<CardModel>(game.player_1_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			// Only player 1's white cards gain level.
			if (all_cards[i].def.color == CardColor.WHITE)
				all_cards[i].bonus += level;
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		parameters.Add("magnitude", level.ToString());
		return parameters;
	}
}

public class Advantage : BattlefieldCondition {
	private CardRank rank_cutoff;
	public Advantage(CardRank rank_cutoff, int level) {
		name = "advantage";
		this.level = level;
		this.rank_cutoff = rank_cutoff;
	}

	override public void OnStart(IGameModel game) {
		var all_cards = new List<CardModel>(game.player_1_deck.GetCards());
		for (int i = 0; i < all_cards.Count; i++) {
			// Player 1's cards at or below the cutoff gain level; with level 2, a bonus of 0
			// becomes 2.
			if (all_cards[i].def.rank <= rank_cutoff)
				all_cards[i].bonus += level;
		}
	}

	// descriptive methods
	override public Dictionary<string, string> GetI18NParams() {
		var parameters = new Dictionary<string, string>();
		parameters.Add("magnitude", level.ToString());
		parameters.Add("rank_cutoff", CardDataHelpers.IndexToString(rank_cutoff));
		return parameters;
	}
}
