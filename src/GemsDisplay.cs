/*
 * Shows the profile's gem total. It sets the text once in Start, then updates it through
 * on_change_gems, and unsubscribes in OnDestroy so the profile stops calling a destroyed display.
 */
using UnityEngine;

using I2.Loc;
using TMPro;

public class GemsDisplay : MonoBehaviour {
    public TextMeshProUGUI text;

    private WarProfileModel profile;

    void Start() {
        profile = WarUtil.GetProfile();

        text.text = profile.data.gems.ToString();
        profile.on_change_gems += OnChangeGemsListener;
    }

    private void OnDestroy() {
        if (profile != null) {
            profile.on_change_gems -= OnChangeGemsListener;
        }
    }

    private void OnChangeGemsListener(int delta, int gems) {
        text.text = gems.ToString();
    }
}
