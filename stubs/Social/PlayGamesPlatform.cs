// Stand-in for the Google Play Games plugin: PlayGamesPlatform (activation, configuration, server
// auth codes for the local user) and GooglePlayGames.BasicApi's PlayGamesClientConfiguration.
// Auth codes have the form "local:<user id>:<nonce>", a fresh nonce each time.
using System;
using GooglePlayGames.BasicApi;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames.BasicApi {
  public class PlayGamesClientConfiguration {
    public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

    PlayGamesClientConfiguration(Builder builder) {
      IsRequestingAuthCode = builder.requesting_auth_code;
      IsForcingRefresh = builder.forcing_refresh;
      IsRequestingIdToken = builder.requesting_id_token;
    }

    public bool IsRequestingAuthCode { get; private set; }
    public bool IsForcingRefresh { get; private set; }
    public bool IsRequestingIdToken { get; private set; }

    public class Builder {
      internal bool requesting_auth_code;
      internal bool forcing_refresh;
      internal bool requesting_id_token;

      public Builder RequestServerAuthCode(bool forceRefresh) {
        requesting_auth_code = true;
        forcing_refresh = forceRefresh;
        return this;
      }

      public Builder RequestIdToken() {
        requesting_id_token = true;
        return this;
      }

      public PlayGamesClientConfiguration Build() {
        return new PlayGamesClientConfiguration(this);
      }
    }
  }
}

namespace GooglePlayGames {
  public class PlayGamesPlatform : ISocialPlatform {
    static PlayGamesPlatform instance;
    static PlayGamesClientConfiguration configuration = PlayGamesClientConfiguration.DefaultConfiguration;

    public static bool DebugLogEnabled;

    PlayGamesPlatform() {
    }

    public static PlayGamesPlatform Instance {
      get {
        if (instance == null) {
          instance = new PlayGamesPlatform();
        }
        return instance;
      }
    }

    public static void InitializeInstance(PlayGamesClientConfiguration configuration) {
      PlayGamesPlatform.configuration = configuration ?? PlayGamesClientConfiguration.DefaultConfiguration;
      Log("configured");
    }

    // Makes this the platform behind UnityEngine.Social.
    public static PlayGamesPlatform Activate() {
      Social.Active = Instance;
      Log("activated");
      return Instance;
    }

    public ILocalUser localUser {
      get { return Social.device_user; }
    }

    // The signed-in user's id, or null before sign-in.
    public string GetUserId() {
      return localUser.authenticated ? localUser.id : null;
    }

    // A server auth code for the signed-in user, or null before sign-in.
    public string GetServerAuthCode() {
      if (!localUser.authenticated) {
        return null;
      }
      return "local:" + localUser.id + ":" + Guid.NewGuid().ToString("N");
    }

    public void GetAnotherServerAuthCode(bool reAuthenticate, Action<string> callback) {
      if (reAuthenticate && !localUser.authenticated) {
        localUser.Authenticate((bool success) => { });
      }
      string code = GetServerAuthCode();
      Log(code == null ? "no auth code: not signed in" : "auth code issued");
      if (callback != null) {
        callback(code);
      }
    }

    static void Log(string what) {
      if (DebugLogEnabled) {
        Debug.Log("PlayGames: " + what);
      }
    }
  }
}
