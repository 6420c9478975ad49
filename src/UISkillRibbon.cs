/*
 * Shows a card's skills as icons placed in fixed slots.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UISkillRibbon : MonoBehaviour {
	public Sprite lg_spr;
	public Sprite md_spr;
	public Sprite sm_spr;
	public List<Transform> skill_slots = new List<Transform>();

	public void SetDepth(int sort_order) {
		this.GetComponent<SpriteRenderer>().sortingOrder = sort_order;
		foreach (Transform slot in skill_slots) {
		}
	}

	public void Sync(List<SkillDef> skills, bool show_skill_icons) {
		float scale = 0.5f;
		float total_scale = UnityUtil.GetRootScale() * scale;
		// Every slot is hidden first, so slots left over from an earlier card are cleared. With
		// show_skill_icons false, the ribbon is shown empty.
		foreach (Transform t in this.skill_slots) {
			t.gameObject.SetActive(false);
		}
		this.gameObject.SetActive(true);
		if (show_skill_icons) {
			// Skill i fills slot i with the sprite found by the skill's name, so there must be at
			// least as many slots as skills.
			for (int i = 0; i < skills.Count; i++) {
				SkillDef skill = skills[i];
				Sprite sprite = UnityUtil.GetRoot().GetComponent<SpriteProvider>().Find(skill.name);
				AddSkillIcon(i, sprite);
			}
		}
	}

	private void AddSkillIcon(int slot_idx, Sprite sprite) {
		skill_slots[slot_idx].gameObject.SetActive(true);
		skill_slots[slot_idx].GetComponent<Image>().sprite = sprite;
	}
}
