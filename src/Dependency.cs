/*
 * A readiness check whose base version always reports ready.
 */
using UnityEngine;

using UniRx;

using Lean;

public class Dependency : MonoBehaviour {

  public virtual bool IsReady() {
    return true;
  }

}
