/*
 * Loads read-only CardDef records from the card_defs table of a SQLite file, by numeric id or by
 * the pretty id string that CardDef.GetPrettyID builds. Each lookup opens its own connection and
 * turns each returned row into a CardDef through ParseRow, which also splits the skill columns
 * into SkillDefs. The two Get overloads keep separate caches, so a def fetched by id is not found
 * by pretty id until that form is also requested; GetWhere and GetRandomOfRarity always query.
 */
using Mono.Data.Sqlite;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Linq;

public class CardDefStore {
  string cnxn_str;

  /// <summary>
  /// Entries are only ever added, never evicted or refreshed, so later table edits are not seen for
  /// keys already cached.
  /// </summary>
  ConcurrentDictionary<long, CardDef> id_to_def_cache = new ConcurrentDictionary<long, CardDef>();
  ConcurrentDictionary<string, CardDef> pretty_id_to_def_cache = new ConcurrentDictionary<string, CardDef>();

  public CardDefStore(string file_path) {
    this.cnxn_str = string.Format("data source={0};pooling={1}", file_path, true);
  }

  public CardDef Get(long id) {
    CardDef cached = null;
    if (this.id_to_def_cache.TryGetValue(id, out cached)) {
      return cached;
    }
    var query =
      "SELECT * FROM card_defs WHERE id = @id";
    using (var cnxn = new SqliteConnection(this.cnxn_str)) {
      using (var cmd = cnxn.OpenAndReturn().CreateCommand()) {
        cmd.CommandText = query;
        cmd.Parameters.AddWithValue("id", id);
        using (var reader = cmd.ExecuteReader()) {
          if (!reader.Read()) {
            throw new Exception("no card def found for id: " + id);
          }
          var card_def = this.ParseRow(reader);
          // If another thread cached the same id first, TryAdd keeps that entry and this call
          // still returns its own freshly parsed object.
          this.id_to_def_cache.TryAdd(id, card_def);
          return card_def;
        }
      }
    }
  }

  public CardDef Get(string pretty_id) {
    CardDef cached = null;
    if (this.pretty_id_to_def_cache.TryGetValue(pretty_id, out cached)) {
      return cached;
    }
    // presuming it's in the pretty id format - 18R_1_0 for example
    var first_underscore = pretty_id.IndexOf('_');
    // Using the first and last underscores keeps a personality name that contains underscores
    // whole: 11R_COMMODORE_HULL_2 gives rank part 11R, personality COMMODORE_HULL and level 2.
    var last_underscore = pretty_id.LastIndexOf('_');
    var rankStr = pretty_id.Substring(0, first_underscore);
    // The rank part is digits followed by one color letter, so the last B or R splits it: 11R
    // gives rank 11 and color R; any letter other than R is read as blue.
    var color_idx = rankStr.LastIndexOfAny(new[] { 'B', 'R' });
    var color_str = rankStr.Substring(color_idx);
    var rank_str = rankStr.Substring(0, color_idx);
    var personality_str = pretty_id.Substring(first_underscore + 1, last_underscore - first_underscore - 1);
    var level_str = pretty_id.Substring(last_underscore + 1);
    // Enum.Parse accepts the number, and casting the int back to CardRank makes the concatenated
    // query carry the rank's name.
    var rank_int = (int)(CardRank)Enum.Parse(typeof(CardRank), rank_str);
    var color = color_str == "R" ? CardColor.RED : CardColor.BLUE;
    var personality = (CardPersonality)Enum.Parse(typeof(CardPersonality), personality_str);
    var level = int.Parse(level_str);

    var defs = this.GetWhere(
      "rank = '" + (CardRank)rank_int +
      "' and color = '" + color +
      "' and personality = '" + personality +
      "' and level = " + level);

    if (defs.Count <= 0) {
      throw new Exception("no card def found for pretty id: " + pretty_id);
    }
    // When several rows match, the first one the database returns is used and cached.
    var def = defs[0];
    this.pretty_id_to_def_cache.TryAdd(pretty_id, def);
    return def;
  }

  /// <summary>
  /// The where text is placed into the SQL as is; no match gives an empty list, not an exception.
  /// </summary>
  public List<CardDef> GetWhere(string where) {
    var defs = new List<CardDef>();
    var query = "SELECT * FROM card_defs WHERE " + where;
    using (var cnxn = new SqliteConnection(this.cnxn_str)) {
      using (var cmd = cnxn.OpenAndReturn().CreateCommand()) {
        cmd.CommandText = query;
        using (var reader = cmd.ExecuteReader()) {
          while (reader.Read()) {
            defs.Add(this.ParseRow(reader));
          }
          return defs;
        }
      }
    }
  }

  /// <summary>
  /// Picks one active def of the given rarity whose rank is not in rank_blacklist, with RANDOM()
  /// ordering choosing; returns null when no row qualifies.
  /// </summary>
  public CardDef GetRandomOfRarity(Rarity rarity, List<CardRank> rank_blacklist) {
    var query =
      "SELECT * FROM card_defs WHERE rarity = '" + rarity.ToString() + "' AND is_active = 1 ";
    query += "AND rank NOT IN (" +
             Util.ListToString(rank_blacklist.Select(rank => "\"" + rank.ToString() + "\"").ToList()) +
             ") ";
    query += "ORDER BY RANDOM() LIMIT 1";
    using (var cnxn = new SqliteConnection(this.cnxn_str)) {
      using (var cmd = cnxn.OpenAndReturn().CreateCommand()) {
        cmd.CommandText = query;
        using (var reader = cmd.ExecuteReader()) {
          while (reader.Read()) {
            return this.ParseRow(reader);
          }
          return null;
        }
      }
    }
  }

  CardDef ParseRow(IDataReader reader) {
    var rank = (string)reader["rank"];
    var color = (string)reader["color"];
    var personality = (string)reader["personality"];
    var level = (long)reader["level"];
    var rarity = (string)reader["rarity"];

    var skills = new List<SkillDef>();
    // Up to three skills come from skill_0 to skill_2, NULL columns skipped, each as
    // name-level/extra with both suffixes optional. For Nemesis-2/RED the dash is at 7 and the
    // slash at 9, so level is 2, extra is RED and the name is nemesis; without a dash the level is
    // 0, without a slash extra is empty.
    for (var i = 0; i < 3; i++) {
      var row = reader["skill_" + i];
      if (row.GetType() != typeof(DBNull)) {
        var skillStr = ((string)row);
        var indexOfDash = skillStr.LastIndexOf('-');
        var indexOfSlash = skillStr.LastIndexOf('/');
        var end = skillStr.Length;
        var skill_level = 0;
        if (indexOfDash > 0) {
          end = indexOfDash;
          var len = indexOfSlash != -1 ? (indexOfSlash - (indexOfDash + 1)) : (skillStr.Length - (indexOfDash + 1));
          skill_level = int.Parse(skillStr.Substring(indexOfDash + 1, len));
        }
        string skillExtra;
        if (indexOfSlash > 0) {
          if (indexOfDash == -1) {
            end = indexOfSlash;
          }
          skillExtra = skillStr.Substring(indexOfSlash + 1);
        }
        else {
          skillExtra = string.Empty;
        }
        var name = skillStr.Substring(0, end);
        // Names are lowercased, so CreateSkill only finds skills registered under lowercase names.
        skills.Add(new SkillDef(name.ToLower(), skill_level, skillExtra));
      }
    }

    return new CardDef(
      (long)reader["id"],
      (CardRank)Enum.Parse(typeof(CardRank), rank),
      (CardColor)Enum.Parse(typeof(CardColor), color),
      (CardPersonality)Enum.Parse(typeof(CardPersonality), personality),
      (int)level,
      (Rarity)Enum.Parse(typeof(Rarity), rarity),
      skills);
  }
}
