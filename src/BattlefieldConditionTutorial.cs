/*
 * Walks the player through battlefield conditions as a coroutine-driven tutorial. It starts once a
 * campaign scene shows a battle dialog whose conditions list has entries, shows a first message,
 * and waits for that dialog to close. After a play scene appears it freezes the match: no play,
 * zero timer scale and a paused AI. It then shows two more messages and waits for the player to
 * reopen and close the battle dialog, and then to dismiss the messages or open a card detail
 * dialog. Completing saves a profile flag, and the two progress flags tell the cancel test which
 * stage's screen must still exist.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using I2.Loc;
using UnityEngine;

public class BattlefieldConditionTutorial : Tutorial
{
    private WarProfileModel profile;
    private DialogueService dialogue;
    private Teleprinter teleprinter;
    private LocalGameModel game;
    private WarAI ai;
    private bool has_entered_play_scene;
    private bool has_opened_battle_dialog;
    private CampaignScene campaign_scene;

    /// <summary>
    /// Both lookups happen once, at construction; Run later relies on the dialogue service found
    /// here.
    /// </summary>
    public BattlefieldConditionTutorial()
    {
        profile = WarUtil.GetProfile();
        dialogue = UnityEngine.Object.FindObjectOfType<DialogueService>();
    }

    public override bool TestStartCondition()
    {
        var fab_scene_manager = UnityUtil.GetRoot().GetComponent<FabSceneManager>();
        if (fab_scene_manager == null || fab_scene_manager.current_scene == null)
        {
            return false;
        }

        // The scene is stored only when the whole test succeeds; TestCancelCondition treats a null
        // or destroyed stored scene as a reason to cancel.
        CampaignScene campaign_scene = fab_scene_manager.current_scene.GetComponent<CampaignScene>();
        if (campaign_scene != null)
        {
            BattleDialog battle_dialog = UnityEngine.Object.FindObjectOfType<BattleDialog>();
            if (battle_dialog != null && battle_dialog.conditions_list.childCount > 0)
            {
                this.campaign_scene = campaign_scene;
                return true;
            }
        }

        return false;
    }

    public override bool TestCancelCondition()
    {
        // Cancels when the stored scene is gone, or when the first stage has ended and the
        // campaign scene is active with no battle dialog, or when the play scene disappears after
        // it was entered.
        return campaign_scene == null ||
               (has_opened_battle_dialog && campaign_scene.gameObject.activeInHierarchy &&
               UnityEngine.Object.FindObjectOfType<BattleDialog>() == null) ||
               (has_entered_play_scene && UnityEngine.Object.FindObjectOfType<PlayScene>() == null);
    }

    void AcquireGame()
    {
        // Runs only after a PlayScene has been found, so both lookups expect a GameView and that
        // PlayScene to be present.
        game = (LocalGameModel)UnityEngine.Object.FindObjectOfType<GameView>().model;
        ai = UnityEngine.Object.FindObjectOfType<PlayScene>().ai;
    }

    public override IEnumerator Run()
    {
        teleprinter = dialogue.Say(CardPersonality.NONE,
            ScriptLocalization.Get("BATTLEFIELD_CONDS_TUT_0"),
            ttl: -1.0f,
            location: DialogueLocation.BOTTOM,
            skippable: false);
        // Moving the teleprinter to the last sibling draws it above the battle dialog, which is
        // already open when the tutorial starts.
        teleprinter.GetComponent<RectTransform>().SetAsLastSibling();

        // Waits for the player to close the battle dialog and for the message to be ready to
        // advance.
        yield return UnityUtil.WaitForCond(() =>
        {
            return UnityEngine.Object.FindObjectOfType<BattleDialog>() == null && teleprinter.CanAdvance();
        });
        has_opened_battle_dialog = true;

        if (teleprinter.HasQueuedMessages())
        {
            teleprinter.AdvanceOrDismiss();
        }

        yield return UnityUtil.WaitForCond(() =>
        {
            return UnityEngine.Object.FindObjectOfType<PlayScene>() != null;
        });
        has_entered_play_scene = true;

        AcquireGame();
        // Freezes the match while the player reads; the same three values are restored just before
        // Complete.
        game.prevent_play = true;
        game.timer_scale = 0.0f;
        ai.is_paused = true;

        // The cancel test keeps running during this fixed 5 second pause.
        yield return new WaitForSeconds(5.0f);

        teleprinter = dialogue.Say(new List<DialogueMessage>
        {
            new DialogueMessage(CardPersonality.NONE, ScriptLocalization.Get("BATTLEFIELD_CONDS_TUT_1"), -1.0f, skippable: false),
            new DialogueMessage(CardPersonality.NONE, ScriptLocalization.Get("BATTLEFIELD_CONDS_TUT_2"), -1.0f, skippable: true)
        },
        DialogueLocation.BOTTOM);

        // The two waits run in turn: first the dialog must open, then it must close. Without the
        // first, the second would pass at once, since no dialog is open yet.
        yield return UnityUtil.WaitForCond(() =>
        {
            BattleDialog battle_dialog = UnityEngine.Object.FindObjectOfType<BattleDialog>();
            return battle_dialog != null;
        });

        yield return UnityUtil.WaitForCond(() =>
        {
            return UnityEngine.Object.FindObjectOfType<BattleDialog>() == null && teleprinter.CanAdvance();
        });

        teleprinter.AdvanceOrDismiss();

        // The captured flag lets the next wait end either through a dismissal or through the
        // player opening a card detail dialog.
        bool has_dismissed = false;
        teleprinter.on_dismiss += () =>
        {
            has_dismissed = true;
        };

        yield return UnityUtil.WaitForCond(() =>
        {
            // A UnityEngine.Object converts to bool as "exists and is not destroyed".
            return has_dismissed || (UnityEngine.Object.FindObjectOfType<CardDetailDialog>() && teleprinter.CanDismiss());
        });

        // Dismisses here only when the player has not already done so.
        if (!has_dismissed)
        {
            teleprinter.AdvanceOrDismiss();
        }

        game.prevent_play = false;
        ai.is_paused = false;
        game.timer_scale = 1.0f;

        Complete();
    }

    /// <summary>
    /// Sets and saves the flag that TutorialRunner checks at start, and reports the finish.
    /// on_complete must run before Reset, because Reset replaces it.
    /// </summary>
    private void Complete()
    {
        profile.data.has_completed_bf_conditions_tut = true;
        profile.SaveLocal();
        WarAnalytics.FinishTutorial(TutorialName.BATTLEFIELD_CONDITIONS);

        on_complete();
        Reset();
    }

    public override void Cancel()
    {
        teleprinter?.Reset();
        on_cancel();

        Reset();
    }

    /// <summary>
    /// Replacing the callbacks with empty actions drops the handlers TutorialRunner added with +=,
    /// so a later start does not run old ones again.
    /// </summary>
    public override void Reset()
    {
        on_complete = () => { };
        on_cancel = () => { };
        has_entered_play_scene = false;
        has_opened_battle_dialog = false;
    }
}
