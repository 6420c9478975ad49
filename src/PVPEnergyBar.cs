/*
 * Fills a progress bar with the profile's PVP energy as a fraction of its maximum. It updates
 * through on_change_pvp_energy and unsubscribes on destroy, skipping that when the profile is
 * null.
 */
using UnityEngine;

public class PVPEnergyBar : MonoBehaviour
{
  private ProgressBar progress_bar;

	void Start()
	{
	  progress_bar = GetComponent<ProgressBar>();
	  progress_bar.max_value = WarUtil.GetProfile().GetMaxPVPEnergy();
	  SetProgress(WarUtil.GetProfile().data.pvp_energy);

	  WarUtil.GetProfile().on_change_pvp_energy += OnChangePVPEnergy;
	}

  void OnDestroy()
  {
    WarProfileModel profile = WarUtil.GetProfile();
    if( profile == null )
      return;
    WarUtil.GetProfile().on_change_pvp_energy -= OnChangePVPEnergy;
  }

  void OnChangePVPEnergy(int delta, int nv)
  {
    SetProgress(nv);
  }

  void SetProgress(int value)
  {
    // The maximum is read on each update; 3 of 5 gives 0.6.
    progress_bar.SetProgress((float)value/WarUtil.GetProfile().GetMaxPVPEnergy());
  }
}
