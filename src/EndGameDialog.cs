/*
 * Shows the battle result: winner index 0 reads VICTORY, 1 reads DEFEAT and any other value reads
 * DRAW. The back button closes the dialog and tears down the play scene given to Init.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class EndGameDialog : MonoBehaviour
{
    public TextMeshProUGUI heading;
    public Button back_to_map_button;

    private GameView game_view;

    public void Init(int winner_idx, GameView game_view)
    {
        this.game_view = game_view;
        heading.text = winner_idx == 0 ? "VICTORY" : winner_idx == 1 ? "DEFEAT" : "DRAW";

        GetComponent<Dialog>().Open();
    }

    private void Start()
    {
        back_to_map_button.onClick.AddListener(() =>
        {
            GetComponent<Dialog>().Close();
            game_view.GetComponent<PlayScene>().PrettyDestroy(null);
        });
    }
}
