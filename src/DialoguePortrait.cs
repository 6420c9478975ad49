/*
 * A portrait sprite plus an offset that DialogueMessageView adds to the portrait's anchored
 * position.
 */
using UnityEngine;

public class DialoguePortrait : ScriptableObject {
  public Sprite sprite;
  public Vector2 offset;
}

public class DialoguePortraitProvider : ThingProvider<DialoguePortrait> {}
