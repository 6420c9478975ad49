using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

namespace Host {
  /// <summary>
  /// The battle as `look` shows it and as tap, hold and swipe find its cards: the game view is
  /// summed up by stack (the cards the player can read, the rest counted) instead of listing every
  /// card object. The cards that take touches are all named "card"; they are numbered in the order
  /// shown: the player's drawn cards by slot, then the played cards.
  /// </summary>
  public partial class Game {
    // The card views of the battle that `look` lists one by one, in its order, with the label of
    // the stack they lie in.
    static List<KeyValuePair<string, CardView>> listed_cards(GameView view) {
      List<KeyValuePair<string, CardView>> listed = new List<KeyValuePair<string, CardView>>();
      if (view.drawn_view != null) {
        foreach (Transform slot in new[] { view.drawn_view.slot_0, view.drawn_view.slot_1, view.drawn_view.slot_2 }) {
          if (slot == null) {
            continue;
          }
          foreach (Transform child in slot) {
            CardView card = child.GetComponent<CardView>();
            if (card != null && visible(card.gameObject)) {
              listed.Add(new KeyValuePair<string, CardView>("drawn", card));
            }
          }
        }
      }
      foreach (KeyValuePair<string, StackID> stack in new[] {
        new KeyValuePair<string, StackID>("played", StackID.PLAYER_0_PLAYED),
        new KeyValuePair<string, StackID>("opponent played", StackID.PLAYER_1_PLAYED),
      }) {
        foreach (CardView card in view.GetAllViews()) {
          if (card != null && card.model != null && card.model.stack_id == stack.Value && visible(card.gameObject)) {
            listed.Add(new KeyValuePair<string, CardView>(stack.Key, card));
          }
        }
      }
      return listed;
    }

    // What a card shows: face down, hidden, or its id with bonus and skills (a flaring skill
    // marked with *).
    static string card_face(CardView card) {
      if (card.model.facing == Facing.DOWN) {
        return "face down";
      }
      if (card.model.is_hiding_identity) {
        return "hidden";
      }
      StringBuilder sb = new StringBuilder(card.model.def.GetPrettyID());
      if (card.model.bonus != 0) {
        sb.Append(card.model.bonus > 0 ? " +" : " ").Append(card.model.bonus);
      }
      if (card.model.skills.Count > 0) {
        bool flaring = card.skill_ribbon != null && card.skill_ribbon.GetComponentInChildren<SpriteRenderer>() != null
            && has_sparkle(card.skill_ribbon.transform);
        List<string> names = new List<string>();
        foreach (CardSkills.Skill skill in card.model.skills) {
          names.Add(skill.name);
        }
        sb.Append(" [").Append(string.Join(", ", names)).Append(']');
        if (flaring) {
          sb.Append(" *flare*");
        }
      }
      return sb.ToString();
    }

    static bool has_sparkle(Transform t) {
      foreach (Transform child in t) {
        if (child.gameObject.activeInHierarchy && child.name.StartsWith("sparkle") || has_sparkle(child)) {
          return true;
        }
      }
      return false;
    }

    static int count(CardStackModel stack) {
      return stack == null ? 0 : stack.GetNumCards();
    }

    static string discard_line(CardStackModel discard) {
      int red = 0;
      int black = 0;
      foreach (CardModel card in discard.GetCards()) {
        if (card.def.color == CardColor.RED) {
          red++;
        } else {
          black++;
        }
      }
      return "discard " + (red + black) + " (red " + red + ", black " + black + ")";
    }

    /// <summary>
    /// The game view as lines: round, score, turn and timer; the opponent's piles; the played cards; the
    /// player's drawn cards and deck.
    /// </summary>
    void write_battle(GameView view, int depth, StringBuilder sb, Dictionary<string, int> counts) {
      IGameModel model = view.model;
      string indent = new string(' ', depth * 2);
      string inner = new string(' ', depth * 2 + 2);
      CountdownModel timer = model.turn_timer;
      sb.Append(indent).Append("battle (round ")
        .Append(Mathf.Min(model.round_idx + 1, model.num_rounds)).Append('/').Append(model.num_rounds)
        .Append(", score ").Append(model.GetScore(0)).Append(':').Append(model.GetScore(1))
        .Append(", ").Append(model.current_player_idx == 0 ? "your turn" : "opponent's turn");
      if (timer != null && timer.max_time > 0f) {
        sb.Append(", turn time ").Append(timer.time.ToString("0.0", CultureInfo.InvariantCulture)).Append(" s")
          .Append(timer.is_paused ? " (stopped)" : "");
      }
      LocalGameModel local = model as LocalGameModel;
      if (local != null && local.is_war) {
        sb.Append(", war");
      }
      if (model.is_game_over) {
        sb.Append(", game over");
      }
      sb.Append(")\n");

      sb.Append(inner).Append("opponent: deck ").Append(count(model.player_1_deck))
        .Append(", drawn ").Append(count(model.player_1_drawn))
        .Append(", ").Append(discard_line(model.player_1_discard)).Append('\n');

      foreach (KeyValuePair<string, CardView> entry in listed_cards(view)) {
        string touch = touch_of(entry.Value.gameObject);
        string name = touch != null ? numbered(entry.Value.gameObject, counts) : clean_name(entry.Value.gameObject);
        sb.Append(inner).Append(entry.Key).Append(": ").Append(name).Append(" \"").Append(card_face(entry.Value)).Append('"');
        if (touch != null) {
          sb.Append(" [").Append(touch).Append(']');
        }
        sb.Append('\n');
      }

      sb.Append(inner).Append("you: ");
      if (view.deck_view != null && visible(view.deck_view.gameObject) && touch_of(view.deck_view.gameObject) != null) {
        sb.Append(numbered(view.deck_view.gameObject, counts)).Append(" [tap] ");
      }
      sb.Append("deck ").Append(count(model.player_0_deck))
        .Append(", drawn ").Append(count(model.player_0_drawn))
        .Append(", ").Append(discard_line(model.player_0_discard)).Append('\n');
    }

    // The objects of the game view that take touches, in look's order.
    static List<GameObject> battle_targets(GameView view) {
      List<GameObject> targets = new List<GameObject>();
      foreach (KeyValuePair<string, CardView> entry in listed_cards(view)) {
        if (touch_of(entry.Value.gameObject) != null) {
          targets.Add(entry.Value.gameObject);
        }
      }
      if (view.deck_view != null && visible(view.deck_view.gameObject) && touch_of(view.deck_view.gameObject) != null) {
        targets.Add(view.deck_view.gameObject);
      }
      return targets;
    }

    // The game view's own parts (card piles, cards), which its summary stands for.
    static bool is_battle_part(GameView view, Transform child) {
      if (child.GetComponent<CardView>() != null || child.GetComponent<CardStack>() != null) {
        return true;
      }
      foreach (Component part in new Component[] {
        view.deck_view, view.opponent_deck_view, view.self_played_view, view.opponent_played_view,
        view.drawn_view, view.opponent_drawn_view, view.self_discard_view, view.opponent_discard_view,
      }) {
        if (part != null && part.transform == child) {
          return true;
        }
      }
      return false;
    }

    static GameView battle_of(GameObject go) {
      GameView view = go.GetComponent<GameView>();
      return view != null && view.model != null ? view : null;
    }

    // A card or a pile of the battle, or a part of one.
    static bool is_in_battle_view(GameObject go) {
      for (Transform t = go.transform; t != null; t = t.parent) {
        if (t.GetComponent<CardView>() != null || t.GetComponent<CardStack>() != null) {
          return true;
        }
      }
      return false;
    }

    // --- Parts of the battle without a text of their own ---

    static string battle_state_of(GameObject go) {
      EndGameAnnouncement end = go.GetComponent<EndGameAnnouncement>();
      if (end != null && end.image != null) {
        if (end.image.sprite != null && end.image.sprite == end.draw_spr) {
          return "draw";
        }
        return end.image.sprite != null && end.image.sprite == end.victory_spr ? "victory" : "defeat";
      }
      if (go.GetComponent<WarAnnouncement>() != null) {
        return "war!";
      }
      DiceView dice = go.GetComponent<DiceView>();
      if (dice != null) {
        SpriteRenderer sprite = go.GetComponent<SpriteRenderer>();
        int winner = sprite != null && sprite.material != null ? sprite.material.GetInt("_WinningTeam") : -1;
        return winner == 0 ? "dice: you open" : "dice: the opponent opens";
      }
      TutorialPointer pointer = go.GetComponent<TutorialPointer>();
      if (pointer != null) {
        return "pointing";
      }
      CampaignView campaign = go.GetComponent<CampaignView>();
      if (campaign != null && campaign.campaign_model != null) {
        return campaign_state(campaign);
      }
      return null;
    }

    // The map shown and its nodes: locked, open (the next battle), or won with mastery stars.
    static string campaign_state(CampaignView view) {
      int map_idx = view.GetCurrentMapIdx();
      List<CampaignNode> nodes = view.campaign_model.GetNodesForMapIdx(map_idx);
      StringBuilder sb = new StringBuilder("map ").Append(map_idx + 1).Append(" of ").Append(view.campaign_model.maps.Count).Append(':');
      for (int i = 0; i < nodes.Count; i++) {
        CampaignNodeView node = view.GetCampaignNodeView(nodes[i]);
        sb.Append(' ').Append(i + 1).Append(' ');
        if (node != null && !node.can_start) {
          sb.Append("locked");
        } else if (nodes[i].mastery_achieved < 0) {
          sb.Append("open");
        } else {
          int stars = Mathf.Clamp(nodes[i].mastery_achieved + 1, 0, 3);
          sb.Append(new string('*', stars));
        }
        if (i < nodes.Count - 1) {
          sb.Append(',');
        }
      }
      return sb.ToString();
    }
  }
}
