using System.Linq;
using UnityEngine;
using TMPro;
using UnityEngine.UI;

public class InterstitialSkillDetailListElement : MonoBehaviour {
    public TextMeshProUGUI name;
    public TextMeshProUGUI description;

    public void
    Init(SkillDef skill_def, CardDef card_def) {
        var i18n_params = SkillViewHelpers.GetI18NParams(skill_def, card_def);
        var name_text = I2.Loc.ScriptLocalization.Get(i18n_params.name_key);
        // Level 0 skills show the bare name without a level suffix.
        if (skill_def.level > 0) {
            name_text += " (" + skill_def.level + ")";
        }

        name.text = name_text;

        // Keys are uppercased to match the parameter tokens in the localized text.
        var dict = new System.Collections.Generic.Dictionary<string, object>(
            i18n_params.tokens
            .Select(kvp => new System.Collections.Generic.KeyValuePair<string, object>(kvp.Key.ToUpper(), kvp.Value))
            .ToDictionary(x=> x.Key, x=> x.Value)
        );

        var description_text = I2.Loc.ScriptLocalization.Get(i18n_params.description_key);
        // Just doing ApplyLocalizationParams on this Label does not work
        // since we don't ever call its Awake function (we generate the 
        // labels dynamically), and so the correct LocalizationParamsManager
        // component is not found at time of localization
        I2.Loc.LocalizationManager.ApplyLocalizationParams(ref description_text, dict);
        description.text = description_text;
    }
}
