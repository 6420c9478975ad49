/*
 * Fills one skill row with the localized name and level, the description with its tokens
 * substituted through the I2 params manager, and an icon found by skill name. It then grows the
 * row's height to fit the description.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class SkillDetailListElement : MonoBehaviour
{
    public Image icon;
    public TextMeshProUGUI name;
    public TextMeshProUGUI description;

    public void Init(SkillDef skill_def, CardDef card_def)
    {
        SkillI18NParams loc = SkillViewHelpers.GetI18NParams(skill_def, card_def);

        string name_text = I2.Loc.ScriptLocalization.Get(loc.name_key);
        if(skill_def.level > 0)
        {
            // Example: level 2 gives "Name (2)"; level 0 adds nothing.
            name_text += " (" + skill_def.level + ")";
        }
        name.text = name_text;

        foreach(var param in loc.tokens)
        {
            // Token keys are uppercased before they are set, and ApplyLocalizationParams then
            // fills them into the description from this object's params.
            GetComponent<I2.Loc.LocalizationParamsManager>().SetParameterValue(param.Key.ToUpper(), param.Value);
        }
        string description_text = I2.Loc.ScriptLocalization.Get(loc.description_key);
        I2.Loc.LocalizationManager.ApplyLocalizationParams(ref description_text, gameObject);

        description.text = description_text;
        icon.sprite = UnityUtil.GetRoot().GetComponent<SpriteProvider>().Find(skill_def.name);
        Vector2 prev_size = GetComponent<RectTransform>().sizeDelta;
        // The height never shrinks: it takes the larger of the current height and the
        // description's preferred height plus 13.
        GetComponent<RectTransform>().sizeDelta = new Vector2(prev_size.x, Mathf.Max(prev_size.y, description.preferredHeight + 13));
    }
}
