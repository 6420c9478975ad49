/*
 * Base for dialog animations: Start plays the animation and then calls on_complete, and Step does
 * nothing by default.
 */
using DG.Tweening;
using UnityEngine;

public abstract class DialogTransition {
  public virtual void Step(float dt) {}

  public abstract void Start(System.Action on_complete = null);
}
