/*
 * Steps the game language forward or back through the codes I2 Localization reports when an arrow
 * is clicked, and wraps around at both ends.
 */
using System.Collections.Generic;
using UnityEngine;
using I2.Loc;
using TMPro;

public class LanguageSelector : MonoBehaviour {

    public PPButton l_arrow;
    public PPButton r_arrow;
    List<string> supported_langs;

    void Start() {
        supported_langs = LocalizationManager.GetAllLanguagesCode(true, true);

        l_arrow.onClick.AddListener(GoToPrevLanguage);
        r_arrow.onClick.AddListener(GoToNextLanguage);
    }

    void GoToNextLanguage() {
        CycleLanguages(1);
    }

    void GoToPrevLanguage() {
        CycleLanguages(-1);
    }

    void CycleLanguages(int dir) {
        // If the current code is not in the list, FindIndex gives -1. The right arrow then lands
        // on index 0, and the left arrow wraps to the last code.
        int cur_code_idx = supported_langs.FindIndex(code => code == LocalizationManager.CurrentLanguageCode);

        var next_code_idx = cur_code_idx + dir;
        if (next_code_idx > supported_langs.Count - 1) {
            next_code_idx = 0;
        } else if (next_code_idx < 0) {
            next_code_idx = supported_langs.Count - 1;
        }
        LocalizationManager.CurrentLanguageCode = supported_langs[next_code_idx];
    }
}
