// Stand-in for the native Game Center identity-signature plugin: for the signed-in local user it
// answers with that user's id, the app's bundle id, a timestamp, a random salt and a SHA-256
// signature over them; with nobody signed in it answers the failure callback.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class GameCenterSignature {
  public delegate void OnSucceeded(string PublicKeyUrl, ulong timestamp, string signature, string salt, string playerID, string alias, string bundleID);
  public delegate void OnFailed(string reason);

  public static void Generate(OnSucceeded on_succeeded, OnFailed on_failed) {
    if (!Social.localUser.authenticated) {
      if (on_failed != null) {
        on_failed("The local player is not signed in");
      }
      return;
    }
    string player_id = Social.localUser.id;
    string alias = Social.localUser.userName;
    string bundle_id = Application.identifier;
    ulong timestamp = (ulong)DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
    string salt = Convert.ToBase64String(RandomNumberGenerator.GetBytes(8));
    string signed = player_id + "|" + bundle_id + "|" + timestamp + "|" + salt;
    string signature = Convert.ToBase64String(SHA256.HashData(Encoding.UTF8.GetBytes(signed)));
    if (on_succeeded != null) {
      on_succeeded("local", timestamp, signature, salt, player_id, alias, bundle_id);
    }
  }
}
