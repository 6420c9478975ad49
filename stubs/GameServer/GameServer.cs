// Stand-in for the game's server, which is not rebuilt: a plain JSON-RPC 2.0 endpoint over HTTP on
// 127.0.0.1 that answers what the game's HTTPDaddy calls (login_with_google_play,
// login_with_game_center, login_with_credentials, get_vitals, get_game, create_game, start_game,
// end_game, get_leaderboard) from its own in-memory players and games (see Ladder).
// One endpoint, POST "/", taking {"jsonrpc","method","params","id"} and answering 200 with
// {"jsonrpc":"2.0","result":{...},"id"} or {"jsonrpc":"2.0","error":{"code","message"},"id"},
// the codes being the game's WarServer.ErrorCode values (copied in ErrorCode.cs).
// Every call's params carry "game_version", which must equal game_version here; all but the logins
// carry the session "token" a login gave.
// Point the game at it with UnityWebRequest.host_overrides[<the game's server host>] = server.address.
// Own hooks for tests: maintenance_mode, calls, find_player, games.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Stubs.GameServer {
  public class GameServer : IDisposable {
    // The version the game sends (its WarCore.CurrentVersion.version, as text).
    public const string default_game_version = "0.7.14";

    readonly object state_lock = new object();
    readonly Ladder ladder;
    readonly List<string> call_log = new List<string>();
    HttpListener listener;
    int listening_port;
    string expected_version = default_game_version;
    bool is_in_maintenance;

    GameServer(CardPool cards, int seed) {
      ladder = new Ladder(cards, seed);
    }

    // Starts serving on 127.0.0.1: on `port`, or on a free port when 0. The card database gives the
    // generated opponents' decks; `seed` makes the opponents, their decks and game seeds repeatable.
    public static GameServer Start(string cards_db_path, int port = 0, int seed = 1) {
      GameServer server = new GameServer(CardPool.Load(cards_db_path), seed);
      server.Listen(port);
      return server;
    }

    // "127.0.0.1:<port>", the value for UnityWebRequest.host_overrides.
    public string address {
      get { return "127.0.0.1:" + listening_port; }
    }

    // The game version calls must send; any other answers VERSION_MISMATCH.
    public string game_version {
      get { lock (state_lock) return expected_version; }
      set { lock (state_lock) expected_version = value; }
    }

    // While set, every call answers MAINTENANCE_MODE.
    public bool maintenance_mode {
      get { lock (state_lock) return is_in_maintenance; }
      set { lock (state_lock) is_in_maintenance = value; }
    }

    // The methods called so far, in order.
    public string[] calls() {
      lock (state_lock) return call_log.ToArray();
    }

    // A copy of the player who logged in with this id (Google Play or Game Center user id, or
    // username), or null.
    public PlayerRecord find_player(string user_id) {
      lock (state_lock) {
        Player player = ladder.all_players.FirstOrDefault(candidate => !candidate.is_generated && candidate.user_id == user_id);
        return player == null ? null : new PlayerRecord(player);
      }
    }

    // Copies of every player, the generated opponents first.
    public PlayerRecord[] players() {
      lock (state_lock) return ladder.all_players.Select(player => new PlayerRecord(player)).ToArray();
    }

    // Copies of the games started so far, oldest first.
    public GameRecord[] games() {
      lock (state_lock) return ladder.all_games.Select(game => new GameRecord(game)).ToArray();
    }

    public void Stop() {
      HttpListener stopping;
      lock (state_lock) {
        stopping = listener;
        listener = null;
      }
      if (stopping != null) {
        try {
          stopping.Stop();
          stopping.Close();
        } catch (ObjectDisposedException) {
        }
      }
    }

    public void Dispose() {
      Stop();
    }

    // HTTP

    void Listen(int port) {
      // HttpListener can't pick a port itself: a free one is found, then taken (a few tries, in
      // case another process takes it in between).
      for (int attempt = 0; ; attempt++) {
        int chosen = port != 0 ? port : FreeLoopbackPort();
        HttpListener candidate = new HttpListener();
        candidate.Prefixes.Add("http://127.0.0.1:" + chosen + "/");
        try {
          candidate.Start();
        } catch (HttpListenerException) {
          candidate.Close();
          if (port != 0 || attempt >= 9) {
            throw;
          }
          continue;
        }
        listener = candidate;
        listening_port = chosen;
        break;
      }
      HttpListener serving = listener;
      Task.Run(() => AcceptLoop(serving));
    }

    static int FreeLoopbackPort() {
      TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
      probe.Start();
      int found = ((IPEndPoint)probe.LocalEndpoint).Port;
      probe.Stop();
      return found;
    }

    async Task AcceptLoop(HttpListener serving) {
      while (true) {
        HttpListenerContext context;
        try {
          context = await serving.GetContextAsync().ConfigureAwait(false);
        } catch (Exception) {
          // Stopped.
          return;
        }
        _ = Task.Run(() => Serve(context));
      }
    }

    void Serve(HttpListenerContext context) {
      HttpListenerResponse response = context.Response;
      try {
        if (context.Request.Url.AbsolutePath != "/") {
          response.StatusCode = 404;
          return;
        }
        if (context.Request.HttpMethod != "POST") {
          response.StatusCode = 405;
          response.AddHeader("Allow", "POST");
          return;
        }
        string body;
        using (StreamReader reader = new StreamReader(context.Request.InputStream, Encoding.UTF8)) {
          body = reader.ReadToEnd();
        }
        byte[] reply = Encoding.UTF8.GetBytes(Answer(body));
        response.StatusCode = 200;
        response.ContentType = "application/json; charset=utf-8";
        response.ContentLength64 = reply.Length;
        response.OutputStream.Write(reply, 0, reply.Length);
      } catch (Exception ex) {
        try {
          response.StatusCode = 500;
        } catch (Exception) {
        }
        Console.Error.WriteLine("Game server stand-in: " + ex);
      } finally {
        try {
          response.Close();
        } catch (Exception) {
        }
      }
    }

    // JSON-RPC

    // One request's text in, the reply's text out.
    string Answer(string body) {
      JObject request;
      try {
        request = JObject.Parse(body);
      } catch (JsonException) {
        return Failure(null, ErrorCode.INVALID_PARAMETERS, "The request is not a JSON object");
      }
      JToken id = request["id"];
      JToken method_token = request["method"];
      if (method_token == null || method_token.Type != JTokenType.String) {
        return Failure(id, ErrorCode.INVALID_PARAMETERS, "The request names no method");
      }
      string method = (string)method_token;
      JToken params_token = request["params"];
      JObject parameters;
      if (params_token == null || params_token.Type == JTokenType.Null) {
        parameters = new JObject();
      } else if (params_token is JObject) {
        parameters = (JObject)params_token;
      } else {
        return Failure(id, ErrorCode.INVALID_PARAMETERS, "params must be an object");
      }

      lock (state_lock) {
        call_log.Add(method);
        if (!Ladder.methods.Contains(method)) {
          return Failure(id, ErrorCode.METHOD_NOT_FOUND, "No method '" + method + "'");
        }
        if (is_in_maintenance) {
          return Failure(id, ErrorCode.MAINTENANCE_MODE, "The server is down for maintenance");
        }
        JToken version = parameters["game_version"];
        if (version == null || version.Type != JTokenType.String || (string)version != expected_version) {
          return Failure(id, ErrorCode.VERSION_MISMATCH, "The server plays version " + expected_version + ", not " + (version == null ? "(none given)" : version.ToString()));
        }
        try {
          return Success(id, ladder.Call(method, parameters));
        } catch (RpcError error) {
          return Failure(id, error.code, error.Message);
        } catch (Exception ex) {
          Console.Error.WriteLine("Game server stand-in: " + method + ": " + ex);
          return Failure(id, ErrorCode.UNKNOWN_ERROR, ex.Message);
        }
      }
    }

    static string Success(JToken id, JObject result) {
      JObject reply = new JObject() {
        { "jsonrpc", "2.0" },
        { "result", result },
        { "id", id == null ? JValue.CreateNull() : id.DeepClone() },
      };
      return reply.ToString(Formatting.None);
    }

    static string Failure(JToken id, ErrorCode code, string message) {
      JObject reply = new JObject() {
        { "jsonrpc", "2.0" },
        { "error", new JObject() { { "code", (int)code }, { "message", message } } },
        { "id", id == null ? JValue.CreateNull() : id.DeepClone() },
      };
      return reply.ToString(Formatting.None);
    }
  }

  // A copy of a player's state, for tests.
  public class PlayerRecord {
    public readonly long player_id;
    public readonly string platform;
    public readonly string user_id;
    public readonly string name;
    public readonly int skill_rating;
    public readonly int wins;
    public readonly int losses;
    public readonly int draws;
    public readonly int personality;
    public readonly long[] deck;
    public readonly bool has_game_in_progress;

    internal PlayerRecord(Player player) {
      player_id = player.player_id;
      platform = player.platform;
      user_id = player.user_id;
      name = player.name;
      skill_rating = player.skill_rating;
      wins = player.wins;
      losses = player.losses;
      draws = player.draws;
      personality = player.personality;
      deck = player.deck.ToArray();
      has_game_in_progress = player.active_game != null;
    }
  }

  // A copy of a game's state, for tests; result is null while it runs.
  public class GameRecord {
    public readonly long game_id;
    public readonly long player_id;
    public readonly long opponent_id;
    public readonly string opponent_name;
    public readonly long[] opponent_deck;
    public readonly int seed;
    public readonly int player_rating_before;
    public readonly int opponent_rating_before;
    public readonly string result;
    public readonly bool moves_sent;
    public readonly int num_moves;
    public readonly int player_rating_after;

    internal GameRecord(Game game) {
      game_id = game.game_id;
      player_id = game.player.player_id;
      opponent_id = game.opponent.player_id;
      opponent_name = game.opponent.name;
      opponent_deck = game.opponent_deck.ToArray();
      seed = game.seed;
      player_rating_before = game.player_rating_before;
      opponent_rating_before = game.opponent_rating_before;
      result = game.result;
      moves_sent = game.moves_sent;
      num_moves = game.num_moves;
      player_rating_after = game.player_rating_after;
    }
  }
}
