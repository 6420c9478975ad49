// Stand-in for UnityEngine's Social API and UnityEngine.SocialPlatforms (ISocialPlatform,
// IUserProfile, ILocalUser): one local user on this device, who signs in successfully.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine.SocialPlatforms {
  public interface IUserProfile {
    string userName { get; }
    string id { get; }
  }

  public interface ILocalUser : IUserProfile {
    void Authenticate(Action<bool> callback);
    void Authenticate(Action<bool, string> callback);
    bool authenticated { get; }
  }

  public interface ISocialPlatform {
    ILocalUser localUser { get; }
  }

  // The device's user: not signed in until Authenticate, which always succeeds.
  internal class LocalUser : ILocalUser {
    bool is_authenticated;
    string user_id = string.Empty;
    string user_name = string.Empty;

    public bool authenticated {
      get { return is_authenticated; }
    }

    public string id {
      get { return user_id; }
    }

    public string userName {
      get { return user_name; }
    }

    public void Authenticate(Action<bool> callback) {
      Authenticate((bool success, string error) => {
        if (callback != null) {
          callback(success);
        }
      });
    }

    /// <summary>
    /// Succeeds every time, calling back at once with true and a null error, whereas Unity's real
    /// social platforms can report a failed sign-in.
    /// </summary>
    public void Authenticate(Action<bool, string> callback) {
      user_id = Social.local_user_id;
      user_name = Social.local_user_name;
      if (!is_authenticated) {
        is_authenticated = true;
        Debug.Log("Social: signed in as '" + user_name + "' (" + user_id + ")");
      }
      if (callback != null) {
        callback(true, null);
      }
    }

    /// <summary>
    /// Own addition, absent from Unity's ILocalUser, run on EngineLoop reset.
    /// </summary>
    internal void sign_out() {
      is_authenticated = false;
      user_id = string.Empty;
      user_name = string.Empty;
    }
  }

  internal class LocalSocialPlatform : ISocialPlatform {
    public ILocalUser localUser {
      get { return Social.device_user; }
    }
  }
}

namespace UnityEngine {
  public static class Social {
    // Own settings: who the local user is once signed in.
    public static string local_user_id = "local_player";
    public static string local_user_name = "Player";

    internal static readonly LocalUser device_user = new LocalUser();
    static readonly ISocialPlatform default_platform = new LocalSocialPlatform();

    static Social() {
      EngineLoop.on_reset += () => {
        device_user.sign_out();
      };
    }

    public static ILocalUser localUser {
      get { return default_platform.localUser; }
    }
  }
}
