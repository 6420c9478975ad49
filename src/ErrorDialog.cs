/*
 * Shows a localized error message in a dialog. Create queues the work on the UniRx main-thread
 * dispatcher when one exists and otherwise runs it directly. CreateImpl returns early if an error
 * dialog already exists, loads the prefab from Resources, and parents it to the root canvas or to
 * any canvas. Init sets the text, opens the dialog, and reports the error ID to analytics, and a
 * click on the dialog's button closes it.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

using I2.Loc;
using TMPro;
using Facebook.Unity;

using UniRx;

public class ErrorDialog : MonoBehaviour {

  public TextMeshProUGUI copy;

  Dialog dialog;

  void Awake() {
    dialog = GetComponent<Dialog>();

    GetComponent<UnityEngine.UI.Button>().onClick.AddListener(() => {
        dialog.Close();
    });
  }

  public void Init(ErrorID error_id) {
    string log_error_id = "ERROR_" + error_id.ToString();
    string generic_error_text = ScriptLocalization.Get(log_error_id);

    // The key is "ERROR_" plus the enum name. An empty result throws instead of opening a blank
    // dialog.
    if (generic_error_text == string.Empty) {
      throw new System.Exception("Error string not found for error ID: " + error_id);
    }


    copy.text = generic_error_text;

    DialogTransition tween = new SlideInFlipAndUpScale(dialog);
    // Without a root object, the dialog opens with no animation.
    if (UnityUtil.GetRoot() == null) tween = new Instant(dialog);

    dialog.Open(tween);

    PPAnalytics.ErrorDialog(log_error_id);
  }

  static void CreateImpl(ErrorID error_id) {
    if (FindObjectOfType<ErrorDialog>() != null) return;

    GameObject dialog_prefab = Resources.Load("prefabs/error_dialog") as GameObject;

    GameObject dialog_go = Instantiate(dialog_prefab);

    var root_canvas = UnityUtil.GetRootCanvas();
    if (root_canvas == null) {
      root_canvas = FindObjectOfType<Canvas>();
    }

    dialog_go.transform.SetParent(root_canvas.transform, false);

    ErrorDialog dialog = dialog_go.GetComponent<ErrorDialog>();
    dialog.Init(error_id);
  }

  public static void Create(ErrorID error_id) {

    if (UnityMainThreadDispatcher.Exists()) {
      UnityMainThreadDispatcher.Instance().Enqueue(() => {
        CreateImpl(error_id);
      });
    } else {
      CreateImpl(error_id);
    }
  }
}
