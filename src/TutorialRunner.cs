/*
 * Queues each tutorial whose profile flag is unset and runs at most one at a time as a coroutine.
 * While none is active, each frame tests the start condition of just one queued tutorial, cycling
 * through the list. Once a tutorial starts, each frame tests only its cancel condition.
 */
using System.Collections.Generic;
using UnityEngine;

public class TutorialRunner : MonoBehaviour
{
    private List<Tutorial> incomplete_tutorials = new List<Tutorial>();
    private Tutorial active_tut;
    private Coroutine tut_coroutine;
    private int next_tut_to_test_idx;

    public void Start()
    {
        WarProfileModel profile = WarUtil.GetProfile();
        if (!profile.data.has_completed_gameplay_tut)
        {
            incomplete_tutorials.Add(new FirstGameplayTutorial());
        }
        if (!profile.data.has_completed_pvp_tut)
        {
            incomplete_tutorials.Add(new PVPTutorial());
        }
        if (!profile.data.has_completed_packs_and_powder_tut)
        {
            incomplete_tutorials.Add(new PacksAndPowderTutorial());
        }
        if (!profile.data.has_completed_bf_conditions_tut)
        {
            incomplete_tutorials.Add(new BattlefieldConditionTutorial());
        }
    }

    private void Update()
    {
        if (active_tut == null)
        {
            // Test start condition of all uncompleted tuts
            if (incomplete_tutorials.Count > 0)
            {
                // Wraps to 0 past the end, which also covers the list shrinking after a removal.
                if (next_tut_to_test_idx > incomplete_tutorials.Count - 1)
                {
                    next_tut_to_test_idx = 0;
                }

                var tut = incomplete_tutorials[next_tut_to_test_idx];
                next_tut_to_test_idx++;
                if (tut.TestStartCondition())
                {
                    active_tut = tut;
                    // Completed tutorials leave the list, while cancelled ones stay and may start
                    // again. The tutorial's Reset clears these handlers, so they are added fresh
                    // on each start.
                    active_tut.on_complete += () =>
                    {
                        incomplete_tutorials.Remove(active_tut);
                        active_tut = null;
                    };
                    active_tut.on_cancel += () =>
                    {
                        // Stops the tutorial's coroutine, which would otherwise keep waiting on
                        // its conditions.
                        StopCoroutine(tut_coroutine);
                        active_tut = null;
                    };
                    tut_coroutine = StartCoroutine(tut.Run());
                }
            }
        }
        else
        {
            if (active_tut.TestCancelCondition())
            {
                active_tut.Cancel();
            }
        }
    }
}
