// Stand-in for a namespace the game only imports: UnityEngine.Experimental.Networking.PlayerConnection
// (an editor connection). One empty type makes the namespace exist for the build.
namespace UnityEngine.Experimental.Networking.PlayerConnection {
  public sealed class PlayerConnection : ScriptableObject {
  }
}
