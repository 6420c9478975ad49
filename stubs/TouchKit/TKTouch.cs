// Stand-in for TouchKit's TKTouch: the state of one finger on the screen, as handed to
// gesture code and pointer listeners.
using UnityEngine;

public class TKTouch {
  public readonly int fingerId;
  public Vector2 position;
  public Vector2 previousPosition;
  public Vector2 deltaPosition;
  public float deltaTime;
  public int tapCount;
  public TouchPhase phase = TouchPhase.Began;

  public TKTouch(int fingerId) {
    this.fingerId = fingerId;
  }
}
