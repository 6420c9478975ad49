/*
 * Static helpers for getting the war profile from the shared root, finding the transform tagged
 * under_canvas, and temporarily locking out every interactable Button and PPButton except one.
 * DisableButtonsExcept returns only the buttons it switched off. Passing that tuple to
 * ReEnableButtons then restores exactly those, and buttons that were already off stay off.
 */
using UnityEngine;
using UnityEngine.Networking;

using System;
using System.Collections.Generic;

using Newtonsoft.Json;

using I2.Loc;
using TMPro;

using UnityEngine.UI;

using DG.Tweening;

public static class WarUtil {
    static public bool is_debug = false;

    static public WarProfileModel GetProfile() {
        return UnityUtil.GetProfile<ProfileHost<WarProfileModel, WarProfileData>, WarProfileModel, WarProfileData>();
    }

    static public Transform
    GetUnderCanvasTransform() {
        // FindGameObjectWithTag returns null when no active object carries the tag, so the
        // .transform access then throws.
        return GameObject.FindGameObjectWithTag("under_canvas").transform;
    }

    static public Tuple<List<Button>, List<PPButton>> DisableButtonsExcept(string except_one_named) {
        var disabled_buttons = new List<Button>();
        var disabled_pp_buttons = new List<PPButton>();

        // FindObjectsOfType returns only active objects, so buttons on inactive objects are
        // neither disabled nor recorded.
        foreach (var button in Button.FindObjectsOfType<Button>()) {
            // The check matches by name, so every button whose object has that name is left alone.
            // Buttons that are already non-interactable are skipped so they are not turned on
            // later.
            if (button.gameObject.name != except_one_named && button.interactable) {
                button.interactable = false;
                disabled_buttons.Add(button);
            }
        }

        foreach (var button in GameObject.FindObjectsOfType<PPButton>()) {
            if (button.gameObject.name != except_one_named && button.interactable) {
                button.interactable = false;
                disabled_pp_buttons.Add(button);
            }
        }

        return Tuple.Create(disabled_buttons, disabled_pp_buttons);
    }

    static public Tuple<List<Button>, List<PPButton>> DisableButtonsExcept(GameObject this_one) {
        var disabled_buttons = new List<Button>();
        var disabled_pp_buttons = new List<PPButton>();

        foreach (var button in Button.FindObjectsOfType<Button>()) {
            // The check compares the object itself, so only buttons on exactly this GameObject are
            // spared, not buttons on its children.
            if (button.gameObject != this_one && button.interactable) {
                button.interactable = false;
                disabled_buttons.Add(button);
            }
        }

        foreach (var button in GameObject.FindObjectsOfType<PPButton>()) {
            if (button.gameObject != this_one && button.interactable) {
                button.interactable = false;
                disabled_pp_buttons.Add(button);
            }
        }

        return Tuple.Create(disabled_buttons, disabled_pp_buttons);
    }

    /// <summary>
    /// Turns back on only the buttons a DisableButtonsExcept call returned; buttons destroyed
    /// meanwhile are still in the lists and are passed over.
    /// </summary>
    static public void ReEnableButtons(Tuple<List<Button>, List<PPButton>> buttons) {
        foreach (var button in buttons.Item1) {
            if (button != null) {
                button.interactable = true;
            }
        }
        foreach (var button in buttons.Item2) {
            if (button != null) {
                button.interactable = true;
            }
        }
    }
}
