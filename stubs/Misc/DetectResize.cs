// Stand-in for eageramoeba's DetectResize alignElement: a component that keeps a UI element
// aligned to the screen through the GUI camera. There is no screen to resize here, so it only
// holds the camera the game hands it.
using UnityEngine;

namespace eageramoeba.DetectResize {
  public class alignElement : MonoBehaviour {
    public Camera GUICamera;
  }
}
