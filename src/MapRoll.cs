/*
 * Forwards open and close completion to replaceable callbacks, which CampaignView fills; both
 * default to no-ops, so calls made before assignment do nothing.
 */
using System;
using UnityEngine;

public class MapRoll : MonoBehaviour
{
  public Action on_complete_close = () => {};
  public Action on_complete_open = () => {};

  public void OnOpenAnimationComplete()
  {
    on_complete_open();
  }

  public void OnCloseAnimationComplete()
  {
    on_complete_close();
  }
}
