/*
 * Queues vibration requests, and Update fires one Handheld.Vibrate on any frame with requests
 * pending. Several requests made in one frame produce a single vibration.
 */
using System.Collections.Generic;
using UnityEngine;

class Vibrator : MonoBehaviour
{
    private List<Vibration> queued_vibes = new List<Vibration>();

    void Update()
	{
        if (queued_vibes.Count > 0)
        {
            Handheld.Vibrate();
            queued_vibes.Clear();
        }
    }

    public void Vibrate()
    {
        queued_vibes.Add(new Vibration());
    }
}
