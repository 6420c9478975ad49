/*
 * When this card wins, starts a flare with no follow-up and adds level to its bonus.
 */
namespace CardSkills {
	public class Victory : Skill {

		public Victory() { }

		public override void Init(CardModel card, int level, string extra = "") {
			base.Init(card, level, string.Empty);
		}

		public override void OnWin(CardModel opponent, IGameModel game) {
			on_flare(() => {});
			card.bonus += level;
		}
	}
}
