/*
 * Sends requests to one game server and passes the parsed replies to caller callbacks. Each public
 * call first checks the session token with ValidateSessionToken. It then goes through
 * CallRemoteMethod, which queues a POST request onto Unity's main thread and runs
 * DownloadHandlerCoroutine to sort the reply into success or failure. Only the three login paths
 * (credentials, Game Center, Google Play) set the token, and StandardErrorHandler clears it, so a
 * login must succeed before the other calls work. Leaderboard replies are kept in a static cache
 * that Update prunes every frame.
 */
using System.Collections;
using System.Collections.Generic;
using System;
using System.Threading;
using System.Linq;
using System.Text;

using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Networking;
using UnityEngine.SocialPlatforms;
using GooglePlayGames;
using GooglePlayGames.BasicApi;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Canola.RPCMessage;

public class HTTPDaddy : MonoBehaviour {
    readonly Uri uri = new Uri("https://game-server.example");

    /// <summary>
    /// Counter behind CreateRequestID; each request takes the current value and then advances it.
    /// </summary>
    uint next_request_id = 0;
    string session_token = null;
    /// <summary>
    /// Unix-epoch time of the last SetSessionToken call; stays -1 until a login succeeds.
    /// </summary>
    double session_token_time = -1;
    int session_token_ttl = 60 * 60 * 24;
    /// <summary>
    /// Local user id recorded at login; ValidateSessionToken rejects the token once
    /// Social.localUser.id differs from it.
    /// </summary>
    string session_user_id;

    private string current_version = WarCore.CurrentVersion.version.ToString();

#region Vitals

    /// <summary>
    /// Static, so the cache is shared by every HTTPDaddy instance; GetLeaderboard adds entries and
    /// Update removes them once they expire.
    /// </summary>
    static Dictionary<LeaderboardID, LeaderboardCacheItem> leaderboard_cache = new Dictionary<LeaderboardID, LeaderboardCacheItem>();

#endregion

    void Update() {
        // Cleanup the cache
        List<LeaderboardID> keys = new List<LeaderboardID>(leaderboard_cache.Keys);
        foreach (LeaderboardID k in keys) {
            LeaderboardCacheItem item = leaderboard_cache[k];
            // An entry stored at epoch 1000 gets expiry_time 1060, and it is dropped on the first
            // frame where the current epoch time is 1061 or later.
            if (item.expiry_time < DateTime.Now.ToUnixEpoch()) {
                leaderboard_cache.Remove(k);
            }
        }
    }

    #region Core Methods
    /// <summary>
    /// Like the social logins, the session is tied to Social.localUser.id, so ValidateSessionToken
    /// passes afterwards while that user stays authenticated.
    /// </summary>
    public void Login(Action on_complete, Action<ErrorID> on_error) {
        // Select is deferred, so the deck is only enumerated when JObject.FromObject runs inside
        // the dispatched request delegate.
        IEnumerable<long> deck = WarUtil.GetProfile().data.deck.Select<long,long>((long encoded_instance) => {
            return new CardInstance(encoded_instance).def_id;
        });

        CallRemoteMethod("login_with_credentials", new {
            username = "<USERNAME>",
            password = "<PASSWORD>",
            deck = deck,
            game_version = current_version,
        }, (SuccessResponse res) => {
            SetSessionToken(res.result.Value<string>("token"),Social.localUser.id);
            on_complete();
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    public void StartGame(CardDefStore card_def_store,Action<LocalGameModel,WarAI> on_complete, Action<ErrorID> on_error) {
        // On a missing or stale session, on_error receives NOT_LOGGED_IN and no request is sent.
        if (!ValidateSessionToken(on_error)) return;

        CallRemoteMethod("start_game",new {
            token = session_token,
            game_version = current_version,
        }, (SuccessResponse res) => {
            // Player 0's deck is decoded from the local profile, and player 1's deck comes from
            // the definition ids the server returned. Both are resolved through the same
            // card_def_store.
            List<CardDef> player_deck_0 = WarUtil.GetProfile().data.deck.Select<long,CardDef>((long encoded_instance) => {
                return card_def_store.Get(new CardInstance(encoded_instance).def_id);
            }).ToList();
            List<CardDef> player_deck_1 = res.result.GetValue("player_1_deck").ToObject<List<long>>().Select<long,CardDef>((long id) => {
                return card_def_store.Get(id);
            }).ToList();

            // The server supplies the seed, so the local game model is built from a server-chosen
            // seed.
            LocalGameModel game_model = new LocalGameModel(card_def_store,res.result.Value<int>("seed"));
            game_model.Init(player_deck_0,player_deck_1,13);

            const float lower_bound = 0.1f;
            const float upper_bound = 1.0f;
            const int lowest_skill = 1400;
            const int highest_skill = 2000;
            // Maps player 1's skill rating linearly from 1400..2000 onto 0.1..1.0. For example, a
            // rating of 1700 gives 0.1 + 300/600 * 0.9 = 0.55.
            float msr = lower_bound + (res.result.Value<int>("player_1_sr") - lowest_skill) / (float)(highest_skill - lowest_skill) * (upper_bound - lower_bound);
            // Ratings outside the range are clamped. For example, 1300 would give -0.05 and
            // becomes 0.1, and 2300 becomes 1.0.
            msr = Mathf.Clamp(msr,lower_bound,upper_bound);

            WarAI ai = new WarAI(1,game_model,msr);
            on_complete(game_model,ai);
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    public void CreateGame(int num_retreat_attempts, Action<BattleData> on_complete, Action<ErrorID> on_error) {
        if (!ValidateSessionToken(on_error)) return;

        CallRemoteMethod("create_game", new {
            token = session_token,
            game_version = current_version,
            num_retreat_attempts = num_retreat_attempts,
        }, (SuccessResponse res) => {
            // The personality arrives as an integer and is cast straight to the CardPersonality
            // enum.
            var data_object = new BattleData() {
                skill_rating = res.result.Value<int>("player_1_skill_rating"),
                name = res.result.Value<string>("player_1_name"),
                winrate = res.result.Value<float>("player_1_winrate"),
                personality = (CardPersonality)res.result.Value<int>("player_1_personality"),
            };
            on_complete(data_object);
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    public void GetGame(Action<BattleData> on_complete, Action<ErrorID> on_error) {
        if (!ValidateSessionToken(on_error)) return;

        CallRemoteMethod("get_game", new {
            token = session_token,
            game_version = current_version,
        }, (SuccessResponse res) => {
            var data_object = new BattleData() {
                skill_rating = res.result.Value<int>("player_1_skill_rating"),
                name = res.result.Value<string>("player_1_name"),
                winrate = res.result.Value<float>("player_1_winrate"),
                personality = (CardPersonality)res.result.Value<int>("player_1_personality"),
            };
            on_complete(data_object);
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    /// <summary>
    /// Wraps the callback-based GetGame in a Task. It runs on a thread-pool thread so that blocking
    /// on the event does not stall Unity's main thread, where the request itself is dispatched.
    /// </summary>
    public async System.Threading.Tasks.Task<BattleData> GetGameAsync() {
        return await System.Threading.Tasks.Task.Run(() => {
            AutoResetEvent get_game_event = new AutoResetEvent(false);
            BattleData ret = null;
            Exception ex = null;

            // If the session check fails, GetGame calls the error callback synchronously. The
            // AutoResetEvent then stays signalled, so the WaitOne below still returns.
            GetGame((BattleData game_data) => {
                ret = game_data;
                get_game_event.Set();
            }, (ErrorID err) => {
                ex = new Exception(err.ToString());
                get_game_event.Set();
            });
            get_game_event.WaitOne();

            if (ex != null) {
                // The failure is rethrown inside Task.Run so that awaiting callers see it as an
                // exception whose message is the ErrorID name.
                throw ex;
            }

            return ret;
        });
    }

    public void EndGame(int winner_idx,List<GameCommand> move_list, Action<int> on_complete, Action<ErrorID> on_error) {
        if (!ValidateSessionToken(on_error)) return;

        // Index 0 maps to "W", index 1 to "L", and any other value to "D".
        string winner_text = winner_idx == 0? "W" : (winner_idx == 1? "L" : "D");

        CallRemoteMethod("end_game", new {
            moves = move_list,
            game_result = winner_text,
            token = session_token,
            game_version = current_version,
        }, (SuccessResponse res) => {
            on_complete(res.result.Value<int>("new_skill_rating"));
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error,res);
        });
    }

    public void ForfeitGame(Action<int> on_complete, Action<ErrorID> on_error) {
        // A forfeit is sent as an end_game with winner index 1 ("L") and no move list.
        EndGame(1,null,on_complete, on_error);
    }

    public void GetVitals(Action<PlayerVitalsData> on_complete, Action<ErrorID> on_error) {
        if (!ValidateSessionToken(on_error)) return;

        CallRemoteMethod("get_vitals",new {
            token = session_token,
            game_version = current_version,
        }, (SuccessResponse res) => {
            // The name slot is filled with an empty string because only rating, winrate and rank
            // come back from get_vitals.
            on_complete(new PlayerVitalsData(
                string.Empty,
                res.result.Value<uint>("skill_rating"),
                res.result.Value<float>("winrate"),
                res.result.Value<uint>("rank")
            ));
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    /// <summary>
    /// Calls CallRemoteMethod directly without ValidateSessionToken. Failures go through
    /// TranslateServerError rather than StandardErrorHandler, so they never clear the session
    /// token.
    /// </summary>
    public async System.Threading.Tasks.Task<PlayerVitalsData> GetVitalsAsync() {
        return await System.Threading.Tasks.Task.Run(() => {
            AutoResetEvent get_vitals_event = new AutoResetEvent(false);
            PlayerVitalsData ret = null;
            Exception ex = null;

            CallRemoteMethod("get_vitals",new {
                token = session_token,
                game_version = current_version,
            }, (SuccessResponse res) => {
                ret = new PlayerVitalsData(
                    string.Empty,
                    res.result.Value<uint>("skill_rating"),
                    res.result.Value<float>("winrate"),
                    res.result.Value<uint>("rank")
                );
                get_vitals_event.Set();
            }, (FailureResponse res) => {
                ex = new Exception(TranslateServerError(res).ToString());
                get_vitals_event.Set();
            });
            get_vitals_event.WaitOne();

            if (ex != null) {
                throw ex;
            }

            return ret;
        });
    }

    public void GetLeaderboard(LeaderboardID leaderboard_id, Action<List<LeaderboardEntry>,LeaderboardEntry> on_complete, Action<ErrorID> on_error) {
        if (!ValidateSessionToken(on_error)) return;

        LeaderboardCacheItem cache_item = null;
        // A cache hit answers synchronously, before returning, but only after the session check
        // has passed.
        if (leaderboard_cache.TryGetValue(leaderboard_id,out cache_item)) {
            on_complete(cache_item.entries,cache_item.player_entry);
            return;
        }

        CallRemoteMethod("get_leaderboard",new {
            leaderboard_id = leaderboard_id,
            token = session_token,
            game_version = current_version,
        }, (SuccessResponse res) => {
            List<LeaderboardEntry> leaderboard = res.result.GetValue("entries").ToObject<List<LeaderboardEntry>>();
            LeaderboardEntry player_entry = res.result.GetValue("player").ToObject<LeaderboardEntry>();

            // The reply is cached for 60 units of ToUnixEpoch time; repeated requests within that
            // window skip the network.
            leaderboard_cache[leaderboard_id] = new LeaderboardCacheItem {
                entries = leaderboard,
                player_entry = player_entry,
                expiry_time = DateTime.Now.ToUnixEpoch() + 60,
            };

            on_complete(leaderboard,player_entry);
        }, (FailureResponse res) => {
            StandardErrorHandler(on_error, res);
        });
    }

    #endregion

    #region Core Methods Utils
    /// <summary>
    /// Building the request and starting the coroutine are both queued through
    /// UnityMainThreadDispatcher, since UnityWebRequest and StartCoroutine must run on Unity's main
    /// thread. This is what lets the Async wrappers call it from pool threads.
    /// </summary>
    void CallRemoteMethod(string method_name,object parms,Action<SuccessResponse> on_success, Action<FailureResponse> on_failure) {
        UnityMainThreadDispatcher.Instance().Enqueue(
            delegate {
                var req =  new UnityWebRequest(uri.AbsoluteUri);
                req.method = UnityWebRequest.kHttpVerbPOST;
                req.SetRequestHeader("Content-Type", "application/json");
                req.SetRequestHeader("Accept", "application/json");

                // The anonymous parameter object becomes a JObject, and each request is tagged
                // with a fresh id from CreateRequestID.
                Request request = new Request(method_name,JObject.FromObject(parms),CreateRequestID());
                string request_content = JsonConvert.SerializeObject(request);

                // the upload handler and download handlers are disposed of by this request
                req.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(request_content));
                req.downloadHandler = new DownloadHandlerBuffer();

                req.chunkedTransfer = false;

                // The coroutine runs on this component, so the callbacks are only reached while
                // its GameObject stays active.
                StartCoroutine(DownloadHandlerCoroutine(req,on_success,on_failure));
            }
        );
    }

    IEnumerator DownloadHandlerCoroutine(UnityWebRequest req,Action<SuccessResponse> on_success, Action<FailureResponse> on_failure) {
        yield return req.Send();

        // A network error or any non-200 status reports a null FailureResponse without reading the
        // body; StandardErrorHandler and TranslateServerError treat null as UNKNOWN.
        if (req.isNetworkError || req.responseCode != 200) {
            on_failure(null);
            yield break;
        }

        // A 200 body must parse as a JSON object. The mere presence of an "error" key decides
        // between failure and success.
        JObject json = JObject.Parse(req.downloadHandler.text);
        JToken err = null;
        if (!json.TryGetValue("error", out err)) {
            on_success(json.ToObject<SuccessResponse>());
        } else {
            on_failure(json.ToObject<FailureResponse>());
        }
    }

    string CreateRequestID() {
        // Post-increment means the first id is "0". In C#'s default unchecked context the uint
        // wraps back to 0 after its maximum.
        uint request_id = next_request_id++;
        return request_id.ToString();
    }

    void StandardErrorHandler(Action<ErrorID> on_error, FailureResponse res) {
        // A transport failure (null) or an invalid-session code drops the token, so every later
        // call fails with NOT_LOGGED_IN until a login succeeds again.
        if (res == null || res.error.code == (int)WarServer.ErrorCode.PLAYER_SERVER_SESSION_INVALID) {
            this.session_token = null;
        }

        on_error(TranslateServerError(res));
    }

    ErrorID TranslateServerError(FailureResponse res) {
        // A null response maps to UNKNOWN; otherwise the server's numeric code is cast to
        // WarServer.ErrorCode and translated.
        return res == null? ErrorID.UNKNOWN : ErrorIDHelpers.Translate((WarServer.ErrorCode)res.error.code);
    }

    void SetSessionToken(string session_token,string user_id) {
        this.session_token = session_token;
        // The stored user id is read from Social.localUser.id when the reply arrives.
        this.session_user_id = Social.localUser.id;
        this.session_token_time = DateTime.Now.ToUnixEpoch();
    }

    public bool ValidateSessionToken(Action<ErrorID> on_error) {
        // Rejects when there is no token, when a different local user is signed in, or when the
        // local user is no longer authenticated.
        if (session_token == null || session_user_id != Social.localUser.id || !Social.localUser.authenticated) {
            if (on_error != null) {
                on_error(ErrorID.NOT_LOGGED_IN);
            }
            return false;
        }

        return true;
    }
    #endregion

    #region Game Center Login
    /// <summary>
    /// These are static because the native signature callbacks below must be static methods; they
    /// reach the caller only through these fields.
    /// </summary>
    public static Action<string,ulong,string,string,string,string,string> gc_signature_complete;
    static Action<ErrorID> gc_signature_error;

    /// <summary>
    /// Under AOT compilation, methods called back from native code must be static and marked with
    /// MonoPInvokeCallback.
    /// </summary>
    [AOT.MonoPInvokeCallback(typeof(GameCenterSignature.OnSucceeded))]
    static void OnGCSignatureSuccess(string PublicKeyUrl,ulong timestamp,string signature,string salt,string playerID,string alias,string bundleID) {
        // Forwards to whichever delegate the most recent LoginWithGameCenter call stored, so
        // overlapping logins share a single target.
        gc_signature_complete(PublicKeyUrl,timestamp,signature,salt,playerID,alias,bundleID);
    }

    [AOT.MonoPInvokeCallback(typeof(GameCenterSignature.OnFailed))]
    static void OnGCSignatureFailed(string reason) {
        gc_signature_error(ErrorID.SOCIAL_LOGIN_GC);
    }

    public void LoginWithGameCenter(Action on_complete,Action<ErrorID> on_error) {
        // This delegate must be assigned before Authenticate starts, since the native success
        // callback invokes it unconditionally.
        gc_signature_complete = delegate(string PublicKeyUrl,ulong timestamp,string signature,string salt,string playerID,string alias,string bundleID) {
            IEnumerable<long> deck = WarUtil.GetProfile().data.deck.Select(encoded_instance => new CardInstance(encoded_instance).def_id);

            CallRemoteMethod("login_with_game_center", new {
                PublicKeyUrl = PublicKeyUrl,
                timestamp = timestamp,
                salt = salt,
                playerID = playerID,
                alias = alias,
                bundleID = bundleID,
                signature = signature,
                deck = deck,
                game_version = current_version,
            }, (SuccessResponse res) => {
                SetSessionToken(res.result.Value<string>("token"),Social.localUser.id);
                on_complete();
            }, (FailureResponse res) => {
                var error_type = TranslateServerError(res);
                // A transport failure (UNKNOWN) is reported as GAME_SERVER_AUTH, so callers can
                // tell a failed server login from a failed platform sign-in.
                on_error(error_type == ErrorID.UNKNOWN ? ErrorID.GAME_SERVER_AUTH : error_type);
            });
        };

        gc_signature_error = on_error;
        // The order is: platform authentication, then native signature generation, then the server
        // login inside gc_signature_complete.
        Social.localUser.Authenticate((bool is_success) => {
            if (is_success) {
                GameCenterSignature.Generate(OnGCSignatureSuccess,OnGCSignatureFailed);
            } else {
                on_error(ErrorID.SOCIAL_LOGIN_GC);
            }
        });
    }

    #endregion

    #region Google Play Login
    public void LoginWithGooglePlay(Action on_complete,Action<ErrorID> on_error) {
        Social.localUser.Authenticate((bool is_success) => {
            if (is_success) {
                // The deck query is built after authentication succeeds but enumerated only when
                // the request is serialized.
                IEnumerable<long> deck = WarUtil.GetProfile().data.deck.Select(encoded_instance => new CardInstance(encoded_instance).def_id);

                // The Play Games server auth code is forwarded to the server, which returns the
                // session token.
                PlayGamesPlatform.Instance.GetAnotherServerAuthCode(false,(string auth_code) => {
                    CallRemoteMethod("login_with_google_play", new {
                        auth_code = auth_code,
                        deck = deck,
                        game_version = current_version,
                    }, (SuccessResponse res) => {
                        SetSessionToken(res.result.Value<string>("token"),Social.localUser.id);
                        on_complete();
                    }, (FailureResponse res) => {
                        var error_type = TranslateServerError(res);
                        on_error(error_type == ErrorID.UNKNOWN ? ErrorID.GAME_SERVER_AUTH : error_type);
                    });
                });
            } else {
                // A failed platform sign-in reports SOCIAL_LOGIN_GP, and no server request is
                // made.
                on_error(ErrorID.SOCIAL_LOGIN_GP);
            }
        });
    }
    #endregion
}
