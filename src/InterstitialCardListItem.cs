/*
 * Fills one card entry in the bundle dialog: its sprite, its name, its rarity preface and one
 * skill detail element for each of its skills.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using System;
using System.Collections.Generic;
using I2.Loc;
using CardSkills;

public class InterstitialCardListItem : MonoBehaviour {
    public GameObject skill_list_item_fab;
    public List<Sprite> card_sprites;
    public Image card_spr;
    public TextMeshProUGUI card_name;
    public TextMeshProUGUI card_preface;
    public Transform skill_list_container;

    /// <summary>
    /// A sprite matches when the lower-cased pretty ID contains the sprite's name up to its last
    /// underscore. For example, a sprite named "sister_mercy_art" matches on "sister_mercy". Find
    /// takes the first match, or null when none matches.
    /// </summary>
    public void Init(CardDef card_def) {
        // Create icon
		card_spr.sprite = card_sprites.Find(spr => card_def.GetPrettyID().ToLower().Contains(spr.name.Substring(0, spr.name.LastIndexOf('_'))));

        card_name.text = CardDefI18NHelpers.GetName(card_def) + " (1)";
        card_preface.text = ScriptLocalization.Get(card_def.rarity.ToString().ToUpper() + "_CARD_PREFACE");

        // Add skills
        foreach (SkillDef skill_def in card_def.skills) {
            GameObject skill_detail_go = GameObject.Instantiate(skill_list_item_fab);
            skill_detail_go.transform.SetParent(skill_list_container, false);
            skill_detail_go.GetComponent<InterstitialSkillDetailListElement>().Init(skill_def, card_def);
        }
    }
}
