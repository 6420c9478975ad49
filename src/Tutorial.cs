/*
 * Base for tutorials: start and cancel tests, a Run coroutine, Cancel and Reset, plus callbacks
 * that default to no-ops so they can be invoked without null checks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public abstract class Tutorial {
  public Action on_complete = () => { };
  public Action on_cancel = () => { };

  public abstract bool TestStartCondition();
  public abstract bool TestCancelCondition();

  public abstract void Cancel();

  public abstract IEnumerator Run();

  public abstract void Reset();
}
