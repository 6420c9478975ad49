/*
 * A named list of sprites with a frames-per-second rate, stored as an asset.
 */
using System.Collections.Generic;
using UnityEngine;

public class FrameList : ScriptableObject {
  public string name;
  public List<Sprite> sprites;
  public float fps;
}
