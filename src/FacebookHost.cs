using UnityEngine;
using Facebook.Unity;

public class FacebookHost : MonoBehaviour {
  void Awake () {
    // The SDK is skipped entirely in debug builds.
    if (WarUtil.is_debug) {
      return;
    };

    // Init runs only once per app run; later loads of this host just report another activation.
    if (!FB.IsInitialized) {
        // Initialize the Facebook SDK
        FB.Init(InitCallback);
    } else {
        // Already initialized, signal an app activation App Event
        FB.ActivateApp();
    }
  }

  private void InitCallback () {
    if (FB.IsInitialized) {
        // Signal an app activation App Event
        FB.ActivateApp();
    } else {
        Debug.Log("Failed to Initialize the Facebook SDK");
    }
  }
}
