/*
 * Run state of a soldier's state machine. Each frame it asks the soldier to move: toward its
 * target with the NavMeshAgent, or straight ahead when it has none. It then switches to Idle,
 * Attack or Die when the shared "Index" value is 0, 2 or 3. Entry does no setup, so movement
 * starts with the first update.
 */
using GameFramework;
using GameFramework.Fsm;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class RunState : FsmState<SoldierLogic>
    {
        public RunState()
        {

        }

        protected override void OnEnter(IFsm<SoldierLogic> fsm)
        {
            base.OnEnter(fsm);
        }

        protected override void OnUpdate(IFsm<SoldierLogic> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            // SoldierRun is called before the switch, so the frame that leaves Run still sets a
            // movement goal.
            fsm.Owner.SoldierRun();
            //index表示由Animator二维数组状态机而确定
            switch ((int)fsm.GetData<VarInt>("Index"))
            {
                case 0://Idle
                    ChangeState<IdleState>(fsm);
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
