/*
 * Shows one campaign map at a time inside a roll that animates open and closed. TransitionTo
 * blocks input on the root canvas and closes the roll if it is open. It then rebuilds the node
 * views for the target map through SetMapIdx and opens the roll again. The blocker is released and
 * is_transitioning cleared only when the open animation reports completion, through the MapRoll
 * handlers wired in Init, so Init must run first. The requested map index is saved to the profile
 * at once, before any animation ends.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using System.Linq;
using I2.Loc;
using DG.Tweening;


public class CampaignView : MonoBehaviour {

  public AudioClip unroll_clip;
  public AudioClip roll_clip;
  public Compass compass;
  public List<MapDef> map_defs;
  public Image terrain_image;
  public RectTransform node_container;
  public Animator roll_mask;
  public MapRoll roll;
  public GameObject node_fab;

  public CampaignModel campaign_model;

  private List<CampaignNodeView> node_views = new List<CampaignNodeView>();
  private int current_map_idx = -1;
  public bool is_transitioning = false;
  private bool is_open = false;
  /// <summary>
  /// Each field holds one pending callback; PrettyOpen and PrettyClose replace it rather than add
  /// to it, and it is never reset, so a later call without a callback lets the stored one run again
  /// when that animation ends.
  /// </summary>
  private Action on_complete_close = () => {};
  private Action on_complete_open = () => {};

  public void Init(CampaignModel campaign_model)
  {
    this.campaign_model = campaign_model;
    CloseInstantly();
    // The lambdas read the fields when they fire, so callbacks assigned later still run;
    // subscribing the fields directly would capture only the initial no-ops.
    roll.on_complete_open += () => on_complete_open();
    roll.on_complete_close += () => on_complete_close();
  }

  public void TransitionTo(int map_idx)
  {
    // Requests for the shown map, or made during a transition, are dropped, so repeated compass
    // clicks cannot stack animations.
    if (map_idx == current_map_idx || is_transitioning)
      return;

    Blocker root_blocker = UnityUtil.GetRootCanvas().GetComponent<RootCanvasController>().blocker;
    root_blocker.SetBlocking(true);
    is_transitioning = true;
    // When open, nodes are swapped inside the close callback, so the map changes only while the
    // roll is shut.
    if (is_open)
    {
      PrettyClose(() =>
      {
        SetMapIdx(map_idx);
        PrettyOpen(() =>
        {
          root_blocker.SetBlocking(false);
          is_transitioning = false;
        });
      });
    }
    else
    {
      SetMapIdx(map_idx);
      PrettyOpen(() =>
      {
        root_blocker.SetBlocking(false);
        is_transitioning = false;
      });
    }

    WarUtil.GetProfile().data.last_visited_map_idx = map_idx;
    WarUtil.GetProfile().SaveLocal();
  }

  /// <summary>
  /// Destroys the old node objects and builds one per model node at
  /// map_defs[map_idx].node_positions[i], so map_defs must cover map_idx and node_positions must
  /// have at least as many entries as there are nodes.
  /// </summary>
  private void SetMapIdx(int map_idx)
  {
    // clean up existing children
    UnityUtil.DestroyAllChildren(node_container.gameObject, false);
    node_views.Clear();

    // get nodes for the specified map
    List<CampaignNode> nodes = campaign_model.GetNodesForMapIdx(map_idx);
    for (int i = 0; i < nodes.Count; i++)
    {
      CampaignNode node = nodes[i];

      Sprite path_sprite = null;
      Vector2 path_offset = Vector2.zero;
      // Path sprite i-1 links node i to the node before it, so node 0 has none, and nodes past the
      // end of path_sprites get none; node 3, for example, uses path_sprites[2] and
      // path_offsets[2].
      if (i>0 && (i-1 < map_defs[map_idx].path_sprites.Count))
      {
        path_sprite = map_defs[map_idx].path_sprites[i-1];
        path_offset = map_defs[map_idx].path_offsets[i-1];
      }

      Vector2 node_pos = map_defs[map_idx].node_positions[i];

      bool is_pressable = false;
      // Only the first node of map 0 is always pressable; any other node needs the node returned
      // by GetNodePrior to have mastery_achieved of 0 or more.
      if ((map_idx == 0 && i == 0) || campaign_model.GetNodePrior(node).mastery_achieved >= 0)
      {
        is_pressable = true;
      }

      GameObject node_go = GameObject.Instantiate(node_fab);
      node_go.transform.SetParent(node_container, false);
      node_go.GetComponent<RectTransform>().anchoredPosition = node_pos;
      // The last argument flags whether this node is the one GetNextCampaignNode returns.
      node_go.GetComponent<CampaignNodeView>().Init(
        node,
        this,
        path_sprite,
        path_offset,
        is_pressable,
        campaign_model.GetNextCampaignNode() == node);

      node_views.Add(node_go.GetComponent<CampaignNodeView>());
    }

    terrain_image.sprite = map_defs[map_idx].terrain_sprite;
    current_map_idx = map_idx;

    // Runs after current_map_idx is set, because Compass reads GetCurrentMapIdx to choose which
    // buttons to enable.
    compass.Init(this);
  }

  public int GetCurrentMapIdx()
  {
    return current_map_idx;
  }

  /// <summary>
  /// North is the next map and south the previous one; east and west are always -1. With 3 maps,
  /// map 2 gives north -1 and south 1, and map 0 gives north 1 and south -1.
  /// </summary>
  public MapConnectivity GetConnectivity(int map_idx)
  {
    return new MapConnectivity(
      campaign_model.maps.Count-1 > map_idx ? map_idx+1 : -1,
      map_idx > 0 ? map_idx-1 : -1,
      -1,
      -1
    );
  }

    public void PrettyOpen(Action on_complete = null)
    {
      // is_open is set at once, while completion arrives later from MapRoll.
      roll.GetComponent<Animator>().SetTrigger("open");
      roll_mask.SetTrigger("open");
      UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(unroll_clip, 0.5f);
      if (on_complete != null)
        on_complete_open = on_complete;
      is_open = true;
    }

  public void PrettyClose(Action on_complete = null)
  {
    roll.GetComponent<Animator>().SetTrigger("close");
    roll_mask.SetTrigger("close");
    UnityUtil.GetRoot().GetComponent<AudioPlayer>().Play(roll_clip, 0.5f);
    if (on_complete != null)
      on_complete_close = on_complete;
    is_open = false;
  }

  /// <summary>
  /// Plays no sound and stores no callback.
  /// </summary>
  public void CloseInstantly()
  {
    roll.GetComponent<Animator>().SetTrigger("close_instant");
    roll_mask.SetTrigger("close_instant");
    is_open = false;
  }

  public void OpenInstantly()
  {
    roll.GetComponent<Animator>().SetTrigger("open_instant");
    roll_mask.SetTrigger("open_instant");
    is_open = true;
  }

  public CampaignNodeView GetCampaignNodeView(CampaignNode node_model)
  {
    if (node_model.map_idx != current_map_idx)
      return null;
    // Relies on node_idx matching the node's position in the list that SetMapIdx built the views
    // from.
    return node_views[node_model.node_idx];
  }

  public int GetAbsoluteNodeIndex(CampaignNode node_model)
  {
    // Counts five nodes per map and starts at 1: map 1, node 2 gives 1*5+2+1 = 8.
    return (node_model.map_idx * 5) + node_model.node_idx + 1;
  }

  public void Freeze()
  {
    foreach (CampaignNodeView node_view in node_views)
    {
      // Jumps each node view's tweens back to their start and pauses them; UnFreeze resumes them
      // from there.
      node_view.DOGoto(0.0f);
      node_view.DOPause();
    }
  }

  public void UnFreeze()
  {
    foreach (CampaignNodeView node_view in node_views)
      node_view.DOPlay();
  }

}
