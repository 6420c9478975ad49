/*
 * Shows both players' scores, deck sizes and discard splits, and highlights the side whose turn it
 * is. Update polls the game model every frame for the numbers. SyncTurn, fired on turn end and
 * game start, swaps sprites and text colours between the two sides. Init must run before Update or
 * OnDestroy, since both read game.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ScoresView : MonoBehaviour {

  public Sprite blue_score_field_dim_sprite;
  public Sprite blue_score_field_highlighted_sprite;
  public Sprite red_score_field_dim_sprite;
  public Sprite red_score_field_highlighted_sprite;
  public Sprite green_score_field_dim_sprite;
  public Sprite green_score_field_highlighted_sprite;
  public Sprite deck_field_dim;
  public Sprite deck_field_highlighted;
  public Sprite discard_field_dim;
  public Sprite discard_field_highlighted;

  public Image score_0_field;
  public Image score_1_field;
  public Image deck_0_field;
  public Image deck_1_field;
  public Image discard_0_field;
  public Image discard_1_field;

  public TextMeshProUGUI score_0_text;
  public TextMeshProUGUI score_1_text;
  public TextMeshProUGUI deck_0_text;
  public TextMeshProUGUI deck_1_text;
  public TextMeshProUGUI discard_red_0_text;
  public TextMeshProUGUI discard_black_0_text;
  public TextMeshProUGUI discard_red_1_text;
  public TextMeshProUGUI discard_black_1_text;

  private IGameModel game;
  /// <summary>
  /// Picks the opponent's score sprites: RED gives the red set, and any other colour gives the blue
  /// set.
  /// </summary>
  private CardColor opponent_color;

  public void Init(IGameModel game, CardColor opponent_color) {
    this.game = game;
    this.opponent_color = opponent_color;
    // Highlights player 0 at once, so the view is correct before the first turn event arrives.
    SyncTurn(0);
    game.events.on_end_turn += SyncTurn;
    game.events.on_start_game += SyncTurn;
  }

  private void OnDestroy() {
    game.events.on_end_turn -= SyncTurn;
    game.events.on_start_game -= SyncTurn;
  }

  /// <summary>
  /// Recounted each frame rather than on events, so the numbers follow any change to the decks or
  /// discards.
  /// </summary>
  void Update() {
    score_0_text.text = game.GetScore(0).ToString();
    score_1_text.text = game.GetScore(1).ToString();
    deck_0_text.text = game.player_0_deck.GetNumCards().ToString();
    deck_1_text.text = game.player_1_deck.GetNumCards().ToString();

    int discard_0_num_cards = game.player_0_discard.GetNumCards();
    // The discard split counts BLUE cards, which go to the "black" text; the remainder goes to the
    // "red" text. For example, 5 discards with 2 blue show red 3 and black 2.
    int discard_0_num_blue_cards = game.player_0_discard.GetCards().FindAll((CardModel card) => { return card.def.color == CardColor.BLUE; }).Count;
    int discard_1_num_cards = game.player_1_discard.GetNumCards();
    int discard_1_num_blue_cards = game.player_1_discard.GetCards().FindAll((CardModel card) => { return card.def.color == CardColor.BLUE; }).Count;

    discard_red_0_text.text = (discard_0_num_cards - discard_0_num_blue_cards).ToString();
    discard_black_0_text.text = discard_0_num_blue_cards.ToString();
    discard_red_1_text.text = (discard_1_num_cards - discard_1_num_blue_cards).ToString();
    discard_black_1_text.text = discard_1_num_blue_cards.ToString();
  }

  void SyncTurn(int player_idx) {
    // Colours are built from 0-255 channel values divided by 255 to fit Unity's 0-1 range.
    Color offwhite = new Color(235/255f, 230/255f, 220/255f);
    Color offwhite_dim = new Color(172/255f, 149/255f, 138/255f);
    Color red = new Color(172/255f, 4/255f, 7/255f);
    Color red_dim = new Color(82/255f, 33/255f, 53/255f);
    Color black = new Color(Color.black.r, Color.black.g, Color.black.b);
    Color black_dim = new Color(55/255f, 22/255f, 18/255f);

    // Index 1 highlights the opponent side and dims player 0; any other index does the reverse.
    if (player_idx == 1) {
      score_1_field.sprite = opponent_color == CardColor.RED ? red_score_field_highlighted_sprite : blue_score_field_highlighted_sprite;
      score_1_text.color = offwhite;

      score_0_field.sprite = green_score_field_dim_sprite;
      score_0_text.color = offwhite_dim;

      deck_1_field.sprite = deck_field_highlighted;
      deck_1_text.color = offwhite;

      deck_0_field.sprite = deck_field_dim;
      deck_0_text.color = offwhite_dim;

      discard_1_field.sprite = discard_field_highlighted;
      discard_black_1_text.color = black;
      discard_red_1_text.color = red;

      discard_0_field.sprite = discard_field_dim;
      discard_black_0_text.color = black_dim;
      discard_red_0_text.color = red_dim;
    } else {
      score_0_field.sprite = green_score_field_highlighted_sprite;
      score_0_text.color = offwhite;

      score_1_field.sprite = opponent_color == CardColor.RED ? red_score_field_dim_sprite : blue_score_field_dim_sprite;
      score_1_text.color = offwhite_dim;

      deck_0_field.sprite = deck_field_highlighted;
      deck_0_text.color = offwhite;

      deck_1_field.sprite = deck_field_dim;
      deck_1_text.color = offwhite_dim;

      discard_0_field.sprite = discard_field_highlighted;
      discard_black_0_text.color = black;
      discard_red_0_text.color = red;

      discard_1_field.sprite = discard_field_dim;
      discard_black_1_text.color = black_dim;
      discard_red_1_text.color = red_dim;
    }
  }
}
