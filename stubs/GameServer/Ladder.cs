// Part of the game server stand-in: its in-memory world and the methods the game calls. Players
// (a handful of generated opponents, plus everyone who logs in), sessions, the opponent offered to
// each player, the games they start and end, ratings (plain Elo) and the four leaderboards.
// GameServer calls it under one lock.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json.Linq;

namespace Stubs.GameServer {
  internal class Player {
    public long player_id;
    // "generated", "google_play", "game_center" or "credentials"; with user_id it names the account.
    public string platform;
    public string user_id;
    public string name;
    public string password;
    public int skill_rating;
    public int wins;
    public int losses;
    public int draws;
    // A CardPersonality value of the game (NONE is -1).
    public int personality = -1;
    public List<long> deck = new List<long>();
    // Week the weekly boards count from (see Ladder.WeekOf), the rating then and the wins since.
    public long week;
    public int week_start_rating;
    public int week_wins;
    // The opponent offered by get_game / create_game, and the game started and not yet ended.
    public Player offer;
    public Game active_game;

    public bool is_generated {
      get { return platform == "generated"; }
    }

    public int games_played {
      get { return wins + losses + draws; }
    }

    public float winrate {
      get { return games_played == 0 ? 0f : wins / (float)games_played; }
    }
  }

  internal class Game {
    public long game_id;
    public Player player;
    public Player opponent;
    public List<long> opponent_deck;
    public int seed;
    public int player_rating_before;
    public int opponent_rating_before;
    // Set by end_game (or by a forfeit when a new game starts first): "W", "L" or "D" for the player.
    public string result;
    public int num_moves;
    public bool moves_sent;
    public int player_rating_after;
  }

  internal class Ladder {
    public const int starting_rating = 1500;
    // Elo's K: the most a single game moves a rating.
    public const int k_factor = 32;
    // Opponents are looked for within this many points of the player's rating, widened by
    // window_per_retreat for each retreat since the last battle.
    public const int match_window = 100;
    public const int window_per_retreat = 50;
    public const int leaderboard_size = 50;
    const int num_generated = 12;

    // CardPersonality values of the game (src/CardPersonality.cs; its declaration order gives the
    // numbers) for the characters the generated opponents play as, each with an active card.
    static readonly KeyValuePair<string, int>[] personalities = {
      new KeyValuePair<string, int>("GRAVEDIGGER_GRADY", 0),
      new KeyValuePair<string, int>("UNDERTAKER", 1),
      new KeyValuePair<string, int>("CORPORAL_BLACKHAND", 2),
      new KeyValuePair<string, int>("ONE_THUMB_JONES", 3),
      new KeyValuePair<string, int>("PRIVATE_TOM_CROCKET", 4),
      new KeyValuePair<string, int>("PROFESSOR_TUCKER", 5),
      new KeyValuePair<string, int>("PRIVATE_BREAKDOWN", 6),
      new KeyValuePair<string, int>("COMMANDO_CALHOUN", 7),
      new KeyValuePair<string, int>("LIEUTENANT_STERLING", 8),
      new KeyValuePair<string, int>("PRIVATE_FILMORE", 9),
      new KeyValuePair<string, int>("CANNONIER_5_FINGERS", 10),
      new KeyValuePair<string, int>("TOM_TIDE_THOMPSON", 11),
      new KeyValuePair<string, int>("PRIVATE_LONGSHOT", 12),
      new KeyValuePair<string, int>("SENATOR_CHANDLER", 14),
      new KeyValuePair<string, int>("MARSHALL_COGBURN", 16),
      new KeyValuePair<string, int>("MASTER_HORSEMAN_JOSEFA", 17),
      new KeyValuePair<string, int>("BIBLE_THUMPER", 18),
      new KeyValuePair<string, int>("SPIRITUALIST", 19),
      new KeyValuePair<string, int>("NURSE", 20),
      new KeyValuePair<string, int>("SPYMISTRESS_HARI", 21),
    };

    static readonly string[] generated_names = {
      "Mudlark", "Captain Gravel", "Old Hollis", "Lamplighter", "Bootjack", "Sable Finch",
      "Quartermaster Roe", "Tin Whistle", "Widow Cairn", "Dusty Harlan", "Rivet", "Marsh Hen",
      "Ironwood", "Crowfoot", "Nell Tallow", "Big Augustin",
    };

    // The methods the game calls, each with the params they need; login methods need no token.
    public static readonly HashSet<string> methods = new HashSet<string>() {
      "login_with_google_play", "login_with_game_center", "login_with_credentials",
      "get_vitals", "get_game", "create_game", "start_game", "end_game", "get_leaderboard",
    };

    readonly CardPool cards;
    readonly Random random;
    readonly List<Player> players = new List<Player>();
    readonly List<Game> games = new List<Game>();
    readonly Dictionary<string, Player> sessions = new Dictionary<string, Player>();
    readonly HashSet<string> used_auth_codes = new HashSet<string>();
    long next_player_id = 1;
    long next_game_id = 1;

    public Ladder(CardPool cards, int seed) {
      this.cards = cards;
      random = new Random(seed);
      GenerateOpponents();
    }

    public IEnumerable<Player> all_players {
      get { return players; }
    }

    public IEnumerable<Game> all_games {
      get { return games; }
    }

    public JObject Call(string method, JObject p) {
      switch (method) {
        case "login_with_google_play": return LoginWithGooglePlay(p);
        case "login_with_game_center": return LoginWithGameCenter(p);
        case "login_with_credentials": return LoginWithCredentials(p);
        case "get_vitals": return GetVitals(Session(p));
        case "get_game": return GetGame(Session(p));
        case "create_game": return CreateGame(Session(p), p);
        case "start_game": return StartGame(Session(p));
        case "end_game": return EndGame(Session(p), p);
        case "get_leaderboard": return GetLeaderboard(Session(p), p);
      }
      throw new RpcError(ErrorCode.METHOD_NOT_FOUND, "No method '" + method + "'");
    }

    // Logins

    // The Google Play stand-in's auth codes read "local:<user id>:<nonce>"; each is good once.
    JObject LoginWithGooglePlay(JObject p) {
      List<long> deck = ReadDeck(p);
      string auth_code = ReadString(p, "auth_code");
      // A real Google Play Games server auth code is opaque and is exchanged with Google's OAuth
      // token endpoint to learn who signed in; this stub contacts nothing and reads the user id
      // out of the code itself.
      if (auth_code == null || !auth_code.StartsWith("local:") || auth_code.LastIndexOf(':') <= "local:".Length) {
        throw new RpcError(ErrorCode.INVALID_TOKEN, "The auth code is not one Google Play issued");
      }
      int nonce_at = auth_code.LastIndexOf(':');
      string user_id = auth_code.Substring("local:".Length, nonce_at - "local:".Length);
      if (nonce_at == auth_code.Length - 1) {
        throw new RpcError(ErrorCode.INVALID_TOKEN, "The auth code is not one Google Play issued");
      }
      if (!used_auth_codes.Add(auth_code)) {
        throw new RpcError(ErrorCode.INVALID_TOKEN, "The auth code was already used");
      }
      // The platform's profile of the user: the Social stand-in's local user, the only one it signs in.
      string name = user_id == UnityEngine.Social.local_user_id ? UnityEngine.Social.local_user_name : user_id;
      return LogIn("google_play", user_id, name, null, deck);
    }

    // The Game Center stand-in signs "playerID|bundleID|timestamp|salt" with SHA-256.
    JObject LoginWithGameCenter(JObject p) {
      List<long> deck = ReadDeck(p);
      string player_id = ReadString(p, "playerID");
      string bundle_id = ReadString(p, "bundleID");
      string salt = ReadString(p, "salt");
      string signature = ReadString(p, "signature");
      string alias = ReadString(p, "alias");
      JToken timestamp = p["timestamp"];
      if (string.IsNullOrEmpty(player_id) || bundle_id == null || salt == null || signature == null || timestamp == null) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "login_with_game_center needs playerID, bundleID, timestamp, salt and signature");
      }
      // Apple's Game Center verification checks an RSA signature, made with the key found at the
      // publicKeyURL Game Center supplies, over the raw concatenation of playerID, bundleID, the
      // timestamp as a big-endian 64-bit integer and the decoded salt; this stub uses no key and
      // compares a base64 SHA-256 of the "|"-joined text instead.
      string signed = player_id + "|" + bundle_id + "|" + timestamp.ToString() + "|" + salt;
      string expected = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(signed)));
      if (expected != signature) {
        throw new RpcError(ErrorCode.INVALID_TOKEN, "The Game Center signature does not verify");
      }
      return LogIn("game_center", player_id, string.IsNullOrEmpty(alias) ? player_id : alias, null, deck);
    }

    // An unknown username makes a new account with that password.
    JObject LoginWithCredentials(JObject p) {
      List<long> deck = ReadDeck(p);
      string username = ReadString(p, "username");
      string password = ReadString(p, "password");
      if (string.IsNullOrEmpty(username) || string.IsNullOrEmpty(password)) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "login_with_credentials needs a username and a password");
      }
      Player existing = FindAccount("credentials", username);
      if (existing != null && existing.password != password) {
        throw new RpcError(ErrorCode.WRONG_PASSWORD, "Wrong password for '" + username + "'");
      }
      return LogIn("credentials", username, username, password, deck);
    }

    JObject LogIn(string platform, string user_id, string name, string password, List<long> deck) {
      Player player = FindAccount(platform, user_id);
      if (player == null) {
        player = new Player() {
          player_id = next_player_id++,
          platform = platform,
          user_id = user_id,
          password = password,
          skill_rating = starting_rating,
        };
        StartWeek(player);
        players.Add(player);
      }
      player.name = name;
      player.deck = deck;
      player.personality = PersonalityOfDeck(deck);

      string token = Guid.NewGuid().ToString("N");
      sessions[token] = player;
      return new JObject() { { "token", token } };
    }

    Player FindAccount(string platform, string user_id) {
      return players.FirstOrDefault(player => player.platform == platform && player.user_id == user_id);
    }

    // The player a call's "token" belongs to.
    Player Session(JObject p) {
      JToken token = p["token"];
      if (token == null || token.Type == JTokenType.Null || (token.Type == JTokenType.String && (string)token == string.Empty)) {
        throw new RpcError(ErrorCode.MISSING_TOKEN, "No session token");
      }
      Player player;
      if (token.Type != JTokenType.String || !sessions.TryGetValue((string)token, out player)) {
        throw new RpcError(ErrorCode.PLAYER_SERVER_SESSION_INVALID, "The session is not valid; log in again");
      }
      return player;
    }

    // Vitals and opponents

    JObject GetVitals(Player player) {
      RollWeek();
      return new JObject() {
        { "skill_rating", player.skill_rating },
        { "winrate", player.winrate },
        { "rank", RankOf(player, 0) },
      };
    }

    // The opponent on offer, choosing one when there is none.
    JObject GetGame(Player player) {
      if (player.offer == null) {
        player.offer = PickOpponent(player, 0, null);
      }
      return Describe(player.offer);
    }

    // Offers another opponent than the current one, looking further afield the more retreats.
    JObject CreateGame(Player player, JObject p) {
      int num_retreat_attempts = ReadInt(p, "num_retreat_attempts", 0);
      if (num_retreat_attempts < 0) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "num_retreat_attempts must not be negative");
      }
      player.offer = PickOpponent(player, num_retreat_attempts, player.offer);
      return Describe(player.offer);
    }

    JObject Describe(Player opponent) {
      return new JObject() {
        { "player_1_name", opponent.name },
        { "player_1_personality", opponent.personality },
        { "player_1_skill_rating", opponent.skill_rating },
        { "player_1_winrate", opponent.winrate },
      };
    }

    Player PickOpponent(Player player, int num_retreats, Player exclude) {
      List<Player> others = players.Where(other => other != player && other != exclude).ToList();
      if (others.Count == 0) {
        throw new RpcError(ErrorCode.NO_ELIGIBLE_OPPONENTS, "No other player to match against");
      }
      long window = match_window + (long)window_per_retreat * num_retreats;
      List<Player> near = others.Where(other => Math.Abs(other.skill_rating - player.skill_rating) <= window).ToList();
      if (near.Count == 0) {
        near = others.OrderBy(other => Math.Abs(other.skill_rating - player.skill_rating)).ThenBy(other => other.player_id).Take(3).ToList();
      }
      return near[random.Next(near.Count)];
    }

    // Games

    // Starts a game against the opponent on offer. A game left unended counts as lost first.
    JObject StartGame(Player player) {
      if (player.active_game != null) {
        Finish(player.active_game, "L", null);
      }
      Player opponent = player.offer ?? PickOpponent(player, 0, null);
      player.offer = null;

      Game game = new Game() {
        game_id = next_game_id++,
        player = player,
        opponent = opponent,
        opponent_deck = DeckOf(opponent),
        seed = random.Next(),
        player_rating_before = player.skill_rating,
        opponent_rating_before = opponent.skill_rating,
      };
      games.Add(game);
      player.active_game = game;

      return new JObject() {
        { "player_1_deck", new JArray(game.opponent_deck) },
        { "seed", game.seed },
        { "player_1_sr", opponent.skill_rating },
      };
    }

    // A generated opponent plays its own deck; a player plays the deck they logged in with when it
    // holds thirteen cards, else a dealt one.
    List<long> DeckOf(Player opponent) {
      if (opponent.deck.Count == CardPool.ranks.Length) {
        return new List<long>(opponent.deck);
      }
      return cards.DealDeck(random, null);
    }

    JObject EndGame(Player player, JObject p) {
      string result = ReadString(p, "game_result");
      if (result != "W" && result != "L" && result != "D") {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "game_result must be \"W\", \"L\" or \"D\"");
      }
      JToken moves = p["moves"];
      if (moves != null && moves.Type != JTokenType.Null && moves.Type != JTokenType.Array) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "moves must be a list");
      }
      if (player.active_game == null) {
        throw new RpcError(ErrorCode.BATTLE_NOT_FOUND, "No game in progress");
      }
      Finish(player.active_game, result, moves as JArray);
      return new JObject() {
        { "new_skill_rating", player.skill_rating },
      };
    }

    void Finish(Game game, string result, JArray moves) {
      RollWeek();
      Player player = game.player;
      Player opponent = game.opponent;
      double score = result == "W" ? 1.0 : (result == "L" ? 0.0 : 0.5);

      int player_delta = EloDelta(player.skill_rating, opponent.skill_rating, score);
      int opponent_delta = EloDelta(opponent.skill_rating, player.skill_rating, 1.0 - score);
      player.skill_rating += player_delta;
      opponent.skill_rating += opponent_delta;
      Record(player, score);
      Record(opponent, 1.0 - score);

      game.result = result;
      game.moves_sent = moves != null;
      game.num_moves = moves == null ? 0 : moves.Count;
      game.player_rating_after = player.skill_rating;
      player.active_game = null;
    }

    static int EloDelta(int rating, int opponent_rating, double score) {
      double expected = 1.0 / (1.0 + Math.Pow(10.0, (opponent_rating - rating) / 400.0));
      return (int)Math.Round(k_factor * (score - expected), MidpointRounding.AwayFromZero);
    }

    static void Record(Player player, double score) {
      if (score == 1.0) {
        player.wins++;
        player.week_wins++;
      } else if (score == 0.0) {
        player.losses++;
      } else {
        player.draws++;
      }
    }

    // Leaderboards: 0 SR_ALL_TIME (rating), 1 SR_DELTA_WEEKLY (rating change this week),
    // 2 WINS_ALL_TIME, 3 WINS_WEEKLY, as the game's LeaderboardID numbers them.
    static readonly string[] leaderboard_names = { "SR_ALL_TIME", "SR_DELTA_WEEKLY", "WINS_ALL_TIME", "WINS_WEEKLY" };

    JObject GetLeaderboard(Player player, JObject p) {
      JToken id = p["leaderboard_id"];
      int board = -1;
      if (id != null && id.Type == JTokenType.Integer) {
        board = (int)id;
      } else if (id != null && id.Type == JTokenType.String) {
        board = Array.IndexOf(leaderboard_names, (string)id);
      }
      if (board < 0 || board >= leaderboard_names.Length) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "No leaderboard " + (id == null ? "(none given)" : id.ToString()));
      }
      RollWeek();

      List<Player> ordered = Ordered(board);
      JArray entries = new JArray();
      for (int i = 0; i < ordered.Count && i < leaderboard_size; i++) {
        entries.Add(Entry(ordered[i], board, RankIn(ordered, i, board)));
      }
      return new JObject() {
        { "entries", entries },
        { "player", Entry(player, board, RankOf(player, board)) },
      };
    }

    JObject Entry(Player player, int board, int rank) {
      return new JObject() {
        { "rank", rank },
        { "name", player.name },
        { "value", ValueOn(player, board) },
        { "player_id", player.player_id },
      };
    }

    static int ValueOn(Player player, int board) {
      switch (board) {
        case 0: return player.skill_rating;
        case 1: return player.skill_rating - player.week_start_rating;
        case 2: return player.wins;
        default: return player.week_wins;
      }
    }

    List<Player> Ordered(int board) {
      return players.OrderByDescending(player => ValueOn(player, board)).ThenBy(player => player.player_id).ToList();
    }

    // Equal values share a rank, the next value ranking after all of them (1, 2, 2, 4).
    static int RankIn(List<Player> ordered, int index, int board) {
      int value = ValueOn(ordered[index], board);
      while (index > 0 && ValueOn(ordered[index - 1], board) == value) {
        index--;
      }
      return index + 1;
    }

    int RankOf(Player player, int board) {
      List<Player> ordered = Ordered(board);
      return RankIn(ordered, ordered.IndexOf(player), board);
    }

    // Weeks start on Monday, 00:00 UTC; a new week restarts every player's weekly counts.
    static long WeekOf(DateTime utc) {
      DateTime first_monday = new DateTime(1970, 1, 5, 0, 0, 0, DateTimeKind.Utc);
      return (long)Math.Floor((utc - first_monday).TotalDays / 7.0);
    }

    void RollWeek() {
      long week = WeekOf(DateTime.UtcNow);
      foreach (Player player in players) {
        if (player.week != week) {
          StartWeek(player);
        }
      }
    }

    static void StartWeek(Player player) {
      player.week = WeekOf(DateTime.UtcNow);
      player.week_start_rating = player.skill_rating;
      player.week_wins = 0;
    }

    // Generated opponents: a name, a character, a deck featuring that character, and a rating and
    // record with some history, this week's part included.
    void GenerateOpponents() {
      List<string> names = generated_names.OrderBy(name => random.Next()).Take(num_generated).ToList();
      List<KeyValuePair<string, int>> characters = personalities.Where(pair => cards.HasActiveCard(pair.Key)).OrderBy(pair => random.Next()).ToList();
      for (int i = 0; i < names.Count; i++) {
        KeyValuePair<string, int> character = characters.Count > 0 ? characters[i % characters.Count] : new KeyValuePair<string, int>(null, -1);
        int rating = starting_rating + (random.Next(-200, 201) + random.Next(-200, 201) + random.Next(-100, 151)) / 2;
        int played = random.Next(20, 201);
        double rate = Math.Clamp(0.5 + (rating - starting_rating) / 800.0 + (random.NextDouble() - 0.5) * 0.16, 0.15, 0.85);
        int wins = (int)Math.Round(played * rate);
        int draws = Math.Min(random.Next(0, played / 20 + 1), played - wins);

        Player player = new Player() {
          player_id = next_player_id++,
          platform = "generated",
          user_id = "generated:" + (i + 1),
          name = names[i],
          skill_rating = rating,
          wins = wins,
          draws = draws,
          losses = played - wins - draws,
          personality = character.Value,
          deck = cards.DealDeck(random, character.Key),
          week = WeekOf(DateTime.UtcNow),
          week_start_rating = rating - random.Next(-40, 61),
          week_wins = random.Next(0, Math.Min(wins, 10) + 1),
        };
        players.Add(player);
      }
    }

    // A player's character: the first card of their deck whose personality is one of the
    // characters above, else NONE.
    int PersonalityOfDeck(List<long> deck) {
      foreach (long id in deck) {
        string personality = cards.PersonalityOf(id);
        foreach (KeyValuePair<string, int> pair in personalities) {
          if (pair.Key == personality) {
            return pair.Value;
          }
        }
      }
      return -1;
    }

    // Params

    List<long> ReadDeck(JObject p) {
      JArray deck = p["deck"] as JArray;
      if (deck == null) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, "deck must be a list of card def ids");
      }
      List<long> ids = new List<long>();
      foreach (JToken item in deck) {
        if (item.Type != JTokenType.Integer || !cards.Contains((long)item)) {
          throw new RpcError(ErrorCode.INVALID_PARAMETERS, "deck holds " + item.ToString() + ", which is no card def id");
        }
        ids.Add((long)item);
      }
      return ids;
    }

    static string ReadString(JObject p, string key) {
      JToken token = p[key];
      if (token == null || token.Type == JTokenType.Null) {
        return null;
      }
      if (token.Type != JTokenType.String) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, key + " must be a string");
      }
      return (string)token;
    }

    static int ReadInt(JObject p, string key, int fallback) {
      JToken token = p[key];
      if (token == null || token.Type == JTokenType.Null) {
        return fallback;
      }
      if (token.Type != JTokenType.Integer) {
        throw new RpcError(ErrorCode.INVALID_PARAMETERS, key + " must be a whole number");
      }
      return (int)token;
    }
  }
}
