/*
 * Destroys its object once animator layer 0 reaches normalized time 1.
 */
using UnityEngine;

using Lean;

public class DestroyOnAnimComplete : MonoBehaviour {
	void Update () {
    if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
      Destroy(this.gameObject);
    }
  }
}
