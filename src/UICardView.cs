/*
 * Shows a card definition: its front sprite from the default_card_style style, its level stars and
 * its skill ribbon. Passing false for show_skill_icons leaves the ribbon's icons hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UICardView : MonoBehaviour {
	public Image card_sprite;
	public UILevelStars level_stars;
	public UISkillRibbon skill_ribbon;
	private CardDef def;

	public void Init(CardDef def, bool show_skill_icons = true) {
		this.def = def;
		CardStyle card_style = UnityUtil.GetRoot().GetComponent<CardStyleProvider>().Get("default_card_style");
		this.card_sprite.sprite = card_style.GetFrontSprite(def);
		this.level_stars.Init(def);
		this.skill_ribbon.Sync(def.skills, show_skill_icons);
	}
}
