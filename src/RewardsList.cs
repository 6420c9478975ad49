/*
 * Shows only the reward containers with a positive amount and writes that amount into their text.
 */
using UnityEngine;

public class RewardsList : MonoBehaviour
{
  public RectTransform gold_container;
  public RectTransform gunpowder_container;
  public RectTransform gems_container;
  public RectTransform card_container;

  public void Init (int gold, int gunpowder = 0, int gems = 0, long card_def_id = -1)
  {
    SyncContainer (gold_container, gold);
    SyncContainer (gunpowder_container, gunpowder);
    SyncContainer (gems_container, gems);
    // A card reward shows as a count of 1 whenever its id is 0 or more.
    SyncContainer (card_container, (card_def_id >= 0) ? 1 : 0);
  }

  private void SyncContainer (RectTransform container, int value)
    {
        // Zero or negative values hide the container.
        if (value > 0) {
            container.gameObject.SetActive (true);
            container.GetComponentInChildren<TMPro.TextMeshProUGUI> ().text = value.ToString ();
        } else {
            container.gameObject.SetActive (false);
        }

    }

}
