/*
 * Idle state of a soldier's state machine. On entry it stops the soldier's NavMeshAgent. Each
 * frame it moves to Run, Attack or Die when the shared "Index" value, written by
 * SoldierLogic.ChangeState, is 1, 2 or 3. Any other value, including 0 for Idle itself, keeps the
 * machine here.
 */
using GameFramework;
using GameFramework.Fsm;
using UnityEngine;
using UnityEngine.AI;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class IdleState : FsmState<SoldierLogic>
    {
        public IdleState()
        {

        }

        protected override void OnEnter(IFsm<SoldierLogic> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.SoldierIdle();
        }

        protected override void OnUpdate(IFsm<SoldierLogic> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            //index表示由Animator二维数组状态机而确定
            switch ((int)fsm.GetData<VarInt>("Index"))
            {
                case 1://Run
                    ChangeState<RunState>(fsm);
                    break;
                case 2://Attack
                    ChangeState<AttackState>(fsm);
                    break;
                case 3://Die
                    ChangeState<DieState>(fsm);
                    break;
                default:

                    break;
            }
        }

        protected override void OnLeave(IFsm<SoldierLogic> fsm, bool isShutdown)
        {
            base.OnLeave(fsm, isShutdown);
        }
    }
}
