/*
 * Holds one ad placement's name, type, load condition and loading state.
 */
using UnityEngine;

public class AdPlacement {

  public string name;
  public AdPlacementType type;

  public System.Func<bool> load_condition;

  public bool is_loading;
  public float last_load_time = -1f;

}
