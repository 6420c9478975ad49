/*
 * Returns its object to the Lean pool once animator layer 0 reaches normalized time 1.
 */
using UnityEngine;
using Lean;

public class DespawnOnAnimComplete : MonoBehaviour {
  void Update () {
    if (GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).normalizedTime >= 1.0f) {
      LeanPool.Despawn(gameObject);
    }
  }
}
