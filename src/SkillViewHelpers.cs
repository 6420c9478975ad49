/*
 * Turns a skill definition into localization keys and tokens for its card's text. GetI18NParams
 * starts the description key from the uppercased skill name, adds a magnitude token and whatever
 * ParseExtra reports for that skill. Each Handle...Variance helper appends a _RANK_, _COLOR_ or
 * _RARITY_ part plus SINGULAR or PLURAL and fills the matching token. _DESCRIPTION is appended
 * last. Skills in tokenless_descriptions, or not named in the chain, get just the name plus
 * "_DESCRIPTION" and no tokens. If ParseExtra invokes more than one callback, the suffixes stack
 * in the order it calls them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PP;
using CardSkills;

using I2.Loc;

public static class SkillViewHelpers
{
    /// <summary>
    /// Skills listed here bypass every branch below, so their description key is just the name plus
    /// "_DESCRIPTION".
    /// </summary>
    static List<string> tokenless_descriptions = new List<string>{
        "baitandswitch",
        "dejavu",
        "disenchant",
        "force",
        "secretsandlies",
    };

    /// <summary>
    /// Two or more ranks give the plural key and a localized list; otherwise ranks[0] is read, so
    /// an empty list throws. Example: {THREE} appends "_RANK_SINGULAR" and sets affected_rank to
    /// IndexToString(THREE).
    /// </summary>
    static void HandleStandardRankVariance(List<CardRank> ranks, Dictionary<string, string> tokens, ref string description_key)
    {
        if(ranks.Count > 1)
        {
            description_key += "_RANK_PLURAL";
            tokens["affected_ranks"] = I18N.LocalizeEnumeration(
                ranks.Select(CardDataHelpers.IndexToString).ToList(), LocalizationManager.CurrentLanguageCode);
        }
        else
        {
            description_key += "_RANK_SINGULAR";
            tokens["affected_rank"] = CardDataHelpers.IndexToString(ranks[0]);
        }
    }

    /// <summary>
    /// Colors are localized through "COLOR_" plus the enum name, both for the single color and for
    /// each entry of the plural list.
    /// </summary>
    static void HandleStandardColorVariance(List<CardColor> colors, Dictionary<string, string> tokens, ref string description_key)
    {
        if(colors.Count > 1)
        {
            description_key += "_COLOR_PLURAL";
            tokens["affected_colors"] = I18N.LocalizeEnumeration(
                colors.Select(x => ScriptLocalization.Get("COLOR_" + x.ToString())).ToList(), LocalizationManager.CurrentLanguageCode);
        }
        else
        {
            description_key += "_COLOR_SINGULAR";
            tokens["affected_color"] = ScriptLocalization.Get("COLOR_" + colors[0].ToString());
        }
    }

    /// <summary>
    /// Rarities are localized through "CARD_DETAILS_" plus the enum name.
    /// </summary>
    static void HandleStandardRarityVariance(List<Rarity> rarities, Dictionary<string, string> tokens, ref string description_key)
    {
        if(rarities.Count > 1)
        {
            description_key += "_RARITY_PLURAL";
            tokens["affected_rarities"] = I18N.LocalizeEnumeration(
                rarities.Select(x => ScriptLocalization.Get("CARD_DETAILS_" + x.ToString())).ToList(), LocalizationManager.CurrentLanguageCode);
        }
        else
        {
            description_key += "_RARITY_SINGULAR";
            tokens["affected_rarity"] = ScriptLocalization.Get("CARD_DETAILS_" + rarities[0].ToString());
        }
    }

    /// <summary>
    /// Extension method on SkillDef; the card supplies its color for the skills that fall back to
    /// the card's own or the opposite color.
    /// </summary>
    public static SkillI18NParams GetI18NParams(this SkillDef skill, CardDef card)
    {
        string my_color = ScriptLocalization.Get("COLOR_" + card.color.ToString());
        string other_color = ScriptLocalization.Get("COLOR_" + (card.color == CardColor.RED ? CardColor.BLUE : CardColor.RED).ToString());

        // Both keys come from the uppercased skill name; for example, "drain" gives "DRAIN_NAME",
        // and its description key ends up as "DRAIN_DESCRIPTION".
        string name_key = skill.name.ToUpper() + "_NAME";
        string description_key = skill.name.ToUpper();
        Dictionary<string, string> tokens = new Dictionary<string, string>();

        if(!tokenless_descriptions.Contains(skill.name))
        {
            if(skill.name == "dominant" || skill.name == "underdog")
            {
                tokens["magnitude"] = skill.level.ToString();
                // As used throughout, ParseExtra's callback positions are ranks, colors, rarities,
                // then a threshold value. description_key is a captured local, so the ref updates
                // made inside these lambdas change the key built below.
                SkillHelpers.ParseExtra(skill.extra, (ranks) =>
                {
                    HandleStandardRankVariance(ranks, tokens, ref description_key);
                }, null, null, (threshold) =>  {
                    tokens["threshold"] = threshold.ToString();
                });
            }
            else if(skill.name == "drain")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "coerce")
            {
                SkillHelpers.ParseExtra(skill.extra, null, (colors) =>
                {
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, null, null);
            }
            else if(skill.name == "bully")
            {
                SkillHelpers.ParseExtra(skill.extra, null, (colors) =>
                {
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, null, null);
            }
            else if(skill.name == "morbid")
            {
                tokens["magnitude"] = skill.level.ToString();
                // morbid uses the rank list when one is given, and otherwise falls back to the
                // card's own color as a singular color.
                bool is_rank = false;
                SkillHelpers.ParseExtra(skill.extra, (ranks) =>
                {
                    is_rank = true;
                    HandleStandardRankVariance(ranks, tokens, ref description_key);
                }, null, null, null);
                if(!is_rank)
                {
                    HandleStandardColorVariance(new List<CardColor>{card.color}, tokens, ref description_key);
                }
            }
            else if(skill.name == "shelling")
            {
                tokens["magnitude"] = skill.level.ToString();
                SkillHelpers.ParseExtra(skill.extra, (ranks) =>
                {
                    HandleStandardRankVariance(ranks, tokens, ref description_key);
                }, null, (rarities) =>
                {
                    HandleStandardRarityVariance(rarities, tokens, ref description_key);
                }, null);
            }
            else if(skill.name == "nemesis")
            {
                // nemesis falls back to the opposite color when the extra gives neither ranks nor
                // colors: RED becomes BLUE, and any other color becomes RED.
                bool extra_specified = false;
                tokens["magnitude"] = skill.level.ToString();
                SkillHelpers.ParseExtra(skill.extra, (ranks) =>
                {
                    extra_specified = true;
                    HandleStandardRankVariance(ranks, tokens, ref description_key);
                }, (colors) =>
                {
                    extra_specified = true;
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, null, null);
                if(!extra_specified)
                {
                    List<CardColor> colors = new List<CardColor>();
                    colors.Add(card.color == CardColor.RED ? CardColor.BLUE : CardColor.RED);
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }
            }
            else if(skill.name == "preventivemedicine")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "richuncle")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "slayer")
            {
                SkillHelpers.ParseExtra(skill.extra, (ranks) =>
                {
                    HandleStandardRankVariance(ranks, tokens, ref description_key);
                }, (colors) =>
                {
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, (rarities) =>
                {
                    HandleStandardRarityVariance(rarities, tokens, ref description_key);
                }, null);
            }
            else if(skill.name == "teamplayer" || skill.name == "paragon")
            {
                // With no colors given, the affected_color token is set to the card's own color,
                // but no color suffix is added. For example, "teamplayer" then gives
                // "TEAMPLAYER_DESCRIPTION".
                bool colors_specified = false;
                tokens["magnitude"] = skill.level.ToString();
                SkillHelpers.ParseExtra(skill.extra, null, (colors) =>
                {
                    colors_specified = true;
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, null, null);
                if(!colors_specified)
                {
                    tokens["affected_color"] = my_color;
                }
            }
            else if(skill.name == "upstart")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "veteran")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "victory")
            {
                tokens["magnitude"] = skill.level.ToString();
            }
            else if(skill.name == "wilt")
            {
                // wilt falls back to a singular opposite color when the extra gives neither colors
                // nor rarities.
                bool extra_specified = false;
                tokens["magnitude"] = skill.level.ToString();
                SkillHelpers.ParseExtra(skill.extra, null, (colors) =>
                {
                    extra_specified = true;
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }, (rarities) =>
                {
                    extra_specified = true;
                    HandleStandardRarityVariance(rarities, tokens, ref description_key);
                }, null);
                if(!extra_specified)
                {
                    List<CardColor> colors = new List<CardColor>();
                    colors.Add(card.color == CardColor.RED ? CardColor.BLUE : CardColor.RED);
                    HandleStandardColorVariance(colors, tokens, ref description_key);
                }
            }
        }

        // The suffix is added last so it follows any rank, color or rarity parts, as in
        // "SHELLING_RANK_PLURAL_DESCRIPTION".
        description_key += "_DESCRIPTION";
        return new SkillI18NParams(name_key, description_key, tokens);
    }
}
