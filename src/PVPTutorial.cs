/*
 * Shows one localized message while a PVPScene exists. When the player dismisses it, the tutorial
 * is saved as done in the profile, reported to analytics and signalled through on_complete. The
 * start and cancel tests look up scene objects each time they are called.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class PVPTutorial : Tutorial {
  /// STATE ///
  private WarProfileModel profile;

  private DialogueService dialogue;

  private Blocker root_blocker;
  private Teleprinter teleprinter;

  /*********************/
  /*** CONSTRUCTOR   ***/
  /*********************/
  
  public PVPTutorial() {
    profile = WarUtil.GetProfile();

    // References
    dialogue = UnityEngine.Object.FindObjectOfType<DialogueService>();
  }

  /*******************/
  /*** OVERRIDE    ***/
  /*******************/
  
  public override bool TestStartCondition() {
    return UnityEngine.Object.FindObjectOfType<PVPScene>() != null;
  }

  public override bool TestCancelCondition() {
    // Cancels once the PVP scene is gone, or as soon as a PlayScene exists alongside it.
    return UnityEngine.Object.FindObjectOfType<PVPScene>() == null ||
      UnityEngine.Object.FindObjectOfType<PlayScene>() != null;
  }

  public override IEnumerator Run() {
    // Waits one frame before the message is shown.
    yield return 0;
    teleprinter = dialogue.Say(CardPersonality.NONE, I2.Loc.ScriptLocalization.Get("PVP_TUTORIAL"), -1,
      DialogueLocation.BOTTOM, true);
    // Completion follows the player dismissing the message, not the end of Run, which returns
    // right after subscribing.
    teleprinter.on_dismiss += () => {
      profile.data.has_completed_pvp_tut = true;
      profile.SaveLocal();
      WarAnalytics.FinishTutorial(TutorialName.PVP);
      on_complete();
    };
  }

  public override void Cancel() {
    if (teleprinter != null) {
      teleprinter.Dismiss();
    }

    on_cancel();
  }

  /// <summary>
  /// Only swaps the callbacks for no-ops; the teleprinter reference is kept, so a later Cancel can
  /// still dismiss it.
  /// </summary>
  public override void Reset() {
    on_complete = () => { };
    on_cancel = () => { };
  }
}
