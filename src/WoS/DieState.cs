/*
 * Final state of a soldier's state machine. It adds no behaviour and has no transitions out, so
 * the soldier stays here until its FSM is destroyed when the entity is hidden.
 */
using GameFramework;
using GameFramework.Fsm;
using UnityEngine;

namespace WoS
{
    public class DieState : FsmState<SoldierLogic>
    {
        public DieState()
        {

        }

        protected override void OnEnter(IFsm<SoldierLogic> fsm)
        {
            base.OnEnter(fsm);
        }

        protected override void OnUpdate(IFsm<SoldierLogic> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
        }

        protected override void OnLeave(IFsm<SoldierLogic> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
