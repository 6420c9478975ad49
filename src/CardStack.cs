/*
 * Abstract base for a pile of card views: subclasses place each card by index, and the base counts
 * the queued pretty additions.
 */
using System.Collections.Generic;
using UnityEngine;

public abstract class CardStack : MonoBehaviour
{
    StackID _stack_id;
    public StackID stack_id { get { return _stack_id; } }


    protected List<CardView> pending_pretty_additions = new List<CardView>();

    public abstract Vector3 GetTargetLocalPosForCardIdx(int idx);

    public int GetNumPendingPrettyAdditions()
    {
        return pending_pretty_additions.Count;
    }
}
