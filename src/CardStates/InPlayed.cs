/*
 * Card state for a played card; it only caches the root object, parent StateMachine and Blackboard
 * in Start.
 */
using UnityEngine;

namespace CardStates
{
    public class InPlayed : State
    {
        StateMachine state_machine;
        Blackboard blackboard;

        GameObject root_go;

        void Start ()
        {
            this.root_go = UnityUtil.GetRoot();
            this.state_machine = this.GetComponentInParent<StateMachine>();
            this.blackboard = this.GetComponentInParent<Blackboard>();
        }

        void Update ()
        {
        }
    }
}
