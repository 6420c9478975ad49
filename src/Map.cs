/*
 * MapConnectivity stores a destination map index for each direction. Map holds one campaign map's
 * ordered nodes, all of which share the map's personality.
 */
using System.Collections.Generic;

public class MapConnectivity
{

  // -1 for no connection
  public int north;
  public int south;
  public int east;
  public int west;

  public MapConnectivity(int north, int south, int east, int west)
  {
    this.north = north;
    this.south = south;
    this.east = east;
    this.west = west;
  }
}

public class Map
{
  public int map_idx;
  public CardPersonality personality;
  public List<CampaignNode> nodes = new List<CampaignNode>();

  public Map(int map_idx, CardPersonality personality)
  {
    this.map_idx = map_idx;
    this.personality = personality;
  }

  /// <summary>
  /// node_idx is the node's position in nodes, so indices start at 0 and stay contiguous while
  /// nodes are only added here; rounds default to 13.
  /// </summary>
  public CampaignNode AddNode(List<string> deck, int num_rounds = 13, BattlefieldCondition condition = null)
  {
    int node_idx = nodes.Count;
    CampaignNode node = new CampaignNode(
      map_idx,
      node_idx,
      personality,
      deck,
      num_rounds,
      condition
    );
    nodes.Add(node);
    return node;
  }
}
