/*
 * Colors a turn marker from game events. On game start and on each turn end, index 1 shows the
 * opponent's red or blue sprite and any other index shows green. OnDestroy unsubscribes only if
 * Init ran.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class TurnIndicator : MonoBehaviour
{
    public Sprite blue_sprite;
    public Sprite red_sprite;
    public Sprite green_sprite;
    public Image image;

    private IGameModel game;
    private CardColor opponent_color;

    public void Init(IGameModel game, CardColor opponent_color)
    {
        this.game = game;
        this.opponent_color = opponent_color;
        game.events.on_end_turn += SyncSprite;
        game.events.on_start_game += SyncSprite;
    }

    void OnDestroy()
    {
        if (game != null)
        {
            game.events.on_end_turn -= SyncSprite;
            game.events.on_start_game -= SyncSprite;
        }
    }

    void SyncSprite(int player_idx)
    {
        // Any opponent color other than red gets blue.
        if (player_idx == 1)
        {
            if (opponent_color == CardColor.RED)
            {
                image.sprite = red_sprite;
            }
            else
            {
                image.sprite = blue_sprite;
            }
        }
        else
        {
            image.sprite = green_sprite;
        }
    }
}
