// Stand-in for the Google Play Games plugin's PlayGamesPlatform: server auth codes for the local
// user.
// Auth codes have the form "local:<user id>:<nonce>", a fresh nonce each time.
using System;
using UnityEngine;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames {
  public class PlayGamesPlatform : ISocialPlatform {
    static PlayGamesPlatform instance;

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

    public ILocalUser localUser {
      get { return Social.device_user; }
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
      if (callback != null) {
        callback(code);
      }
    }
  }
}
