/*
 * Enables the four compass buttons from CampaignView's connectivity for the current map, and wires
 * each one to TransitionTo. The map index is cached, so Init must run again after each map change,
 * as SetMapIdx does.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using I2.Loc;
using DG.Tweening;


public class Compass : MonoBehaviour {

  public Button n_button;
  public Button s_button;
  public Button e_button;
  public Button w_button;

  private CampaignView campaign_view;
  private int current_map_idx;

  public void Init(CampaignView campaign_view)
  {
    this.campaign_view = campaign_view;
    current_map_idx = campaign_view.GetCurrentMapIdx();

    MapConnectivity connectivity = campaign_view.GetConnectivity(current_map_idx);
    SyncDirectionButton(n_button, connectivity.north);
    SyncDirectionButton(s_button, connectivity.south);
    SyncDirectionButton(e_button, connectivity.east);
    SyncDirectionButton(w_button, connectivity.west);
  }

  private void SyncDirectionButton(Button button, int dest)
  {
    // Init runs on every map change, so the old listeners are removed to keep handlers from
    // stacking.
    button.onClick.RemoveAllListeners();
    List<CampaignNode> map_nodes = campaign_view.campaign_model.GetNodesForMapIdx(current_map_idx);
    bool last_is_mastered = Util.GetLast(map_nodes).mastery_achieved >= 0;

    // Going back is always allowed; going forward needs the last node of the current map to have
    // mastery_achieved of 0 or more; -1 disables the button.
    if (dest >= 0 && ((dest > current_map_idx && last_is_mastered) || dest < current_map_idx))
    {
      button.interactable = true;
      button.onClick.AddListener(() => campaign_view.TransitionTo(dest));
    }
    else
    {
      button.interactable = false;
    }
  }

}
