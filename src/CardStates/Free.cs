/*
 * Card state that caches the root object and the parent StateMachine and Blackboard in Start. It
 * overrides PPOnPointerDown with an empty body, so presses are not acted on in this state.
 */
using UnityEngine;

namespace CardStates
{
    public class Free : State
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

        public override void PPOnPointerDown (TKTouch touch)
        {
        }
    }
}
