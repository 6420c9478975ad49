/*
 * Pauses the battle by setting the time scale to zero when the dialog starts, and offers continue
 * or forfeit. Continue closes the dialog and sets the time scale back to 1. Forfeit closes the
 * dialog, tears down the play scene, and restores the time scale in that teardown's completion
 * callback. It also reports a forfeit to analytics when battle info is present. Init must set
 * play_scene before forfeit is pressed.
 */
using System;
using DG.Tweening;
using I2.Loc;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class PauseDialog : MonoBehaviour
{
    public PPButton forfeit_button;
    public PPButton continue_button;

    private static Action ahh;

    private PlayScene play_scene;

    private void Start()
    {
        Time.timeScale = 0;

        continue_button.onClick.AddListener(() =>
        {
            GetComponent<Dialog>().Close();
            Time.timeScale = 1;
        });

        forfeit_button.onClick.AddListener(() =>
        {
            GetComponent<Dialog>().Close();
            play_scene.PrettyDestroy(delegate { Time.timeScale = 1; });

            var battle_info = play_scene.game_view.GetBattleInfo();

            if (battle_info != null)
            {
                WarAnalytics.EndPVEBattle(BattleID.Decode(battle_info.battle_id), battle_info.GetNextMasteryLevel(), Outcome.FORFEIT, play_scene.game_view.model.game_time_elapsed);                
            }
        });

        GetComponent<Dialog>().Open(new SlideInFlipAndUpScale(GetComponent<Dialog>()));
    }

    public void Init(PlayScene play_scene)
    {
        this.play_scene = play_scene;
    }
}
