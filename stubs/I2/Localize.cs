// Stand-in for the I2 Localization runtime's Localize component: while enabled it keeps the
// Text or TextMeshProUGUI on its GameObject showing its term in the current language, with
// {[NAME]} parameters filled from the LocalizationParamsManager components beside it.
using UnityEngine;

namespace I2.Loc {
  public class Localize : MonoBehaviour {
    public string mTerm = string.Empty;

    public string Term {
      get { return mTerm; }
      set { SetTerm(value); }
    }

    public void SetTerm(string primary) {
      mTerm = primary ?? string.Empty;
      OnLocalize(true);
    }

    // Writes the translation to the text component; does nothing while disabled or without a term.
    public void OnLocalize(bool Force = false) {
      if (!enabled || !gameObject.activeInHierarchy || string.IsNullOrEmpty(mTerm)) return;
      var text = LocalizationManager.GetTranslation(mTerm);
      LocalizationManager.ApplyLocalizationParams(ref text, gameObject);
      var tmp = GetComponent<TMPro.TextMeshProUGUI>();
      if (tmp != null) tmp.text = text;
      var ui_text = GetComponent<UnityEngine.UI.Text>();
      if (ui_text != null) ui_text.text = text;
    }

    void OnEnable() {
      if (!LocalizationManager.live_localizers.Contains(this)) LocalizationManager.live_localizers.Add(this);
      OnLocalize(true);
    }

    void OnDisable() {
      LocalizationManager.live_localizers.Remove(this);
    }
  }
}
