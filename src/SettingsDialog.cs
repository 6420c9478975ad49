/*
 * Opens the attached Dialog on Start and wires two buttons: one resets the profile from WarUtil,
 * the other closes the dialog.
 */
using UnityEngine;
using UnityEngine.UI;

public class SettingsDialog : MonoBehaviour {
    public Button reset_profile_button;
    public Button overlay_button;

    void Start() {
        GetComponent<Dialog>().Open();
        
        this.reset_profile_button.onClick.AddListener(delegate {
			// Resetting the profile leaves the dialog open.
			WarUtil.GetProfile().Reset();
		});

        this.overlay_button.onClick.AddListener(delegate {
			GetComponent<Dialog>().Close();
		});
    }
}
