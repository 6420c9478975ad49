/*
 * Becomes its parent's last child, then is activated or deactivated.
 */
using UnityEngine;

public class Blocker: MonoBehaviour {

  public void SetBlocking(bool do_block) {
    transform.SetAsLastSibling();
    gameObject.SetActive(do_block);
  }

}
