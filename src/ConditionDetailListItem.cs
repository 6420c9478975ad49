/*
 * Fills one battlefield-condition row. The condition's i18n parameters, with keys upper-cased, are
 * pushed into this object's LocalizationParamsManager before the description is localized with
 * them. The name gets the level appended, the icon is looked up by the condition's name, and then
 * the row is resized to fit the text.
 */
using UnityEngine;
using I2.Loc;
using TMPro;

using UnityEngine.UI;

public class ConditionDetailListItem : MonoBehaviour {
    public Image icon;
    public TextMeshProUGUI name;
    public TextMeshProUGUI description;

    public void Init(BattlefieldCondition battlefield_condition) {
        var params_dict = battlefield_condition.GetI18NParams();
        foreach (var kvp in params_dict) {
            this.GetComponent<LocalizationParamsManager>().SetParameterValue(kvp.Key.ToUpper(), kvp.Value);            
        }
           
        var name_lstr = ScriptLocalization.Get(battlefield_condition.GetNameKey());
        this.name.text = name_lstr + " (" + battlefield_condition.level + ")";
        var description_lstr = ScriptLocalization.Get(battlefield_condition.GetDescriptionKey());
        LocalizationManager.ApplyLocalizationParams(ref description_lstr, this.gameObject);
        this.description.text = description_lstr;
        this.icon.sprite = UnityUtil.GetRoot().GetComponent<SpriteProvider>().Find(battlefield_condition.name);

        // Need to fit the height of the element based on the description
        var old_size = GetComponent<RectTransform>().sizeDelta;
        // The height only ever grows: it becomes max(old height, description height + 13). An old
        // height of 60 with an 80-unit description gives 93, while a 30-unit description leaves it
        // at 60.
        GetComponent<RectTransform>().sizeDelta = new Vector2(
            old_size.x,
            Mathf.Max(old_size.y, this.description.preferredHeight + 13)
        );
    }
}
