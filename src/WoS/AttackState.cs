/*
 * Attack state of a soldier's state machine. On entry it stops the soldier's NavMeshAgent. Each
 * frame it turns the soldier toward its target and lets EnemyInRange request Run when the target
 * has moved out of reach. It then switches to whichever state the shared "Index" value names;
 * SoldierLogic.ChangeState writes that value.
 */
using GameFramework;
using GameFramework.Fsm;
using UnityEngine;
using UnityGameFramework.Runtime;

namespace WoS
{
    public class AttackState : FsmState<SoldierLogic>
    {
        public AttackState()
        {

        }

        protected override void OnEnter(IFsm<SoldierLogic> fsm)
        {
            base.OnEnter(fsm);
            fsm.Owner.SoldierAttack();
        }

        protected override void OnUpdate(IFsm<SoldierLogic> fsm, float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(fsm, elapseSeconds, realElapseSeconds);
            fsm.Owner.LookAtTarget();
            // EnemyInRange may rewrite Index in this same call, so the switch below already sees
            // Run and leaves Attack in the same frame.
            fsm.Owner.EnemyInRange();
            
            //index表示由Animator二维数组状态机而确定
            switch ((int)fsm.GetData<VarInt>("Index"))
            {
                case 0://Idle
                    ChangeState<IdleState>(fsm);
                    break;
                case 1://Run
                    ChangeState<RunState>(fsm);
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
