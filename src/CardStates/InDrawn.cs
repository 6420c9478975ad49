/*
 * Card state for a drawn card. Start reads the game model from the parent Blackboard under "game",
 * and a click asks that model to play the CardModel stored under "model".
 */
using UnityEngine;

namespace CardStates
{
    public class InDrawn : State
    {
        StateMachine state_machine;
        Blackboard blackboard;

        GameObject root_go;

        IGameModel game;

        void Start ()
        {
            this.root_go = UnityUtil.GetRoot();
            this.state_machine = this.GetComponentInParent<StateMachine>();
            this.blackboard = this.GetComponentInParent<Blackboard>();
            this.game = this.blackboard.Get<IGameModel>("game");
        }

        public override void PPOnPointerClick (TKTouch touch)
        {
            // The result callback discards is_success, so nothing in this state reacts to a failed
            // play.
            this.game.PlayCard(this.blackboard.Get<CardModel>("model"), (bool is_success) => {});
        }
    }
}
