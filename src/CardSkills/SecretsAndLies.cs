/*
 * Before being played from the hand, marks this card to hide its identity when the opponent has
 * played no more cards than its owner.
 */
namespace CardSkills {
	public class SecretsAndLies : Skill {
		public SecretsAndLies() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnBeforePlay(IGameModel game) {
			PlayedModel opponents_played, other_played;
			// The side is taken from the drawn stack the card still sits in at this point.
			if (card.stack_id == StackID.PLAYER_0_DRAWN) {
				opponents_played = game.player_1_played;
				other_played = game.player_0_played;
			} else {
				opponents_played = game.player_0_played;
				other_played = game.player_1_played;
			}

			// Equal counts, such as 2 and 2, also hide the card.
			if (opponents_played.GetNumCards() <= other_played.GetNumCards()) {
				card.is_hiding_identity = true;
			}
		}
	}
}
