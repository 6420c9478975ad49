/*
 * Shows a card's level as up to four stars whose sprite depends on rarity.
 */
using UnityEngine;
using UnityEngine.UI;

public class UILevelStars : MonoBehaviour {
	public RectTransform stars_container;
	public Sprite star_common_spr;
	public Sprite star_uncommon_spr;
	public Sprite star_rare_spr;
	private CardDef def;

	public void Init(CardDef def) {
		this.def = def;
		this.Sync();
	}

	public void Sync() {
		// Needs at least four children. Star i shows when i < level, so level 2 shows two. Any
		// rarity besides common or uncommon gets the rare sprite.
		for (int i = 0; i < 4; i++) {
			Transform child = this.stars_container.GetChild(i);
			child.GetComponent<Image>().sprite = def.rarity == Rarity.COMMON ? star_common_spr : def.rarity == Rarity.UNCOMMON ? star_uncommon_spr : star_rare_spr;
			child.gameObject.SetActive(i < def.level);
		}
	}
}
