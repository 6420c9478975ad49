// Part of the game server stand-in: what it knows of the game's card database (data/cards.db),
// read once at start, read-only: every card def id with its rank and personality, and the active
// cards by rank, from which it deals the generated opponents' decks.
using System;
using System.Collections.Generic;
using Microsoft.Data.Sqlite;

namespace Stubs.GameServer {
  internal class CardPool {
    // The thirteen ranks a deck holds one card of each, in the database's spelling.
    public static readonly string[] ranks = {
      "TWO", "THREE", "FOUR", "FIVE", "SIX", "SEVEN", "EIGHT", "NINE", "TEN", "JACK", "QUEEN", "KING", "ACE"
    };

    readonly Dictionary<long, string> personality_of_id = new Dictionary<long, string>();
    readonly Dictionary<string, List<long>> active_by_rank = new Dictionary<string, List<long>>();
    readonly Dictionary<string, List<long>> active_by_personality = new Dictionary<string, List<long>>();
    readonly Dictionary<long, string> rank_of_id = new Dictionary<long, string>();

    public static CardPool Load(string cards_db_path) {
      if (!System.IO.File.Exists(cards_db_path)) {
        throw new System.IO.FileNotFoundException("Game server stand-in: no card database at " + cards_db_path, cards_db_path);
      }
      CardPool pool = new CardPool();
      foreach (string rank in ranks) {
        pool.active_by_rank[rank] = new List<long>();
      }

      string connection_string = new SqliteConnectionStringBuilder() {
        DataSource = cards_db_path,
        Mode = SqliteOpenMode.ReadOnly,
        Pooling = false,
      }.ToString();
      using (SqliteConnection connection = new SqliteConnection(connection_string)) {
        connection.Open();
        using (SqliteCommand command = connection.CreateCommand()) {
          command.CommandText = "SELECT id, rank, personality, is_active FROM card_defs ORDER BY id";
          using (SqliteDataReader reader = command.ExecuteReader()) {
            while (reader.Read()) {
              long id = reader.GetInt64(0);
              string rank = reader.GetString(1);
              string personality = reader.GetString(2);
              bool is_active = reader.GetInt64(3) != 0;
              pool.personality_of_id[id] = personality;
              pool.rank_of_id[id] = rank;
              if (!is_active) {
                continue;
              }
              List<long> same_rank;
              if (pool.active_by_rank.TryGetValue(rank, out same_rank)) {
                same_rank.Add(id);
              }
              List<long> same_personality;
              if (!pool.active_by_personality.TryGetValue(personality, out same_personality)) {
                same_personality = new List<long>();
                pool.active_by_personality[personality] = same_personality;
              }
              same_personality.Add(id);
            }
          }
        }
      }

      foreach (string rank in ranks) {
        if (pool.active_by_rank[rank].Count == 0) {
          throw new InvalidOperationException("Game server stand-in: the card database has no active " + rank + " card");
        }
      }
      return pool;
    }

    public bool Contains(long id) {
      return personality_of_id.ContainsKey(id);
    }

    // The personality named on a card, or null for an id the database lacks.
    public string PersonalityOf(long id) {
      string personality;
      return personality_of_id.TryGetValue(id, out personality) ? personality : null;
    }

    public bool HasActiveCard(string personality) {
      return active_by_personality.ContainsKey(personality);
    }

    // Thirteen active card ids, one per rank; with a personality given, one of its active cards
    // takes its rank's place.
    public List<long> DealDeck(Random random, string featured_personality) {
      Dictionary<string, long> by_rank = new Dictionary<string, long>();
      List<long> featured;
      if (featured_personality != null && active_by_personality.TryGetValue(featured_personality, out featured)) {
        long id = featured[random.Next(featured.Count)];
        by_rank[rank_of_id[id]] = id;
      }
      List<long> deck = new List<long>();
      foreach (string rank in ranks) {
        long id;
        if (!by_rank.TryGetValue(rank, out id)) {
          List<long> choices = active_by_rank[rank];
          id = choices[random.Next(choices.Count)];
        }
        deck.Add(id);
      }
      return deck;
    }
  }
}
