// Stand-in for the UnityEngine 2D physics types the game names: Physics2D (gravity setting
// only; nothing is simulated), Collider2D/BoxCollider2D (an enabled flag and a box) and
// Collision2D (a collision message's argument; none is sent).
namespace UnityEngine {
  public static class Physics2D {
    public static Vector2 gravity { get; set; } = new Vector2(0f, -9.81f);
  }

  public class Collider2D : Behaviour {
  }

  public sealed class BoxCollider2D : Collider2D {
    public Vector2 size { get; set; } = Vector2.one;
    public Vector2 offset { get; set; }
  }

  public class Collision2D {
  }
}
