/*
 * Drives a tornado spell entity. On show it records its start point as the center, then wanders
 * toward random points within MoveRange of that center, picking a new point every 1 or 2 seconds.
 * At each attack interval it damages every bot stickman within AttackRange.
 */
using DG.Tweening;
using UnityEngine;
using GameFramework.Event;
using UnityGameFramework.Runtime;
using GameFramework;
using GameFramework.Entity;

namespace WoS
{
    public class TornadoLogic : SpellLogic
    {
        [SerializeField]private TornadoData m_TornadoData = null;

        private float moveDuration; 
        private Vector3 destination;

        private float m_MoveTimer=0f;
        private float m_AttackTimer=0f;

        private IEntityGroup m_EnemyGroup;
        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
            m_EnemyGroup = GameEntry.Entity.GetEntityGroup("BotStickman");
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);

            m_TornadoData = userData as TornadoData;

            // moveDuration is set again right away by SetDestination; attack timing restarts from
            // zero on each show.
            moveDuration = 0;
            m_AttackTimer = 0;
            m_TornadoData.Center = transform.position;

            SetDestination();
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            m_MoveTimer += realElapseSeconds;
            m_AttackTimer += realElapseSeconds;

            if (m_MoveTimer > moveDuration)
            {
                SetDestination();
            }else
            {
                Move();
            }

            if (m_AttackTimer > m_TornadoData.AttackInterval)
            {
                m_AttackTimer = 0;
                Attack();
            }
        }

        protected override void OnHide(object userData)
        {
            base.OnHide(userData);
        }

        private void Move() {
            // Moves MoveSpeed units toward the destination on each update, not scaled by elapsed
            // time.
            transform.Translate((destination - transform.position).normalized*m_TornadoData.MoveSpeed, Space.World);
        }


        private void SetDestination()
        {
            m_MoveTimer = 0;
            // Distance is a float from 0 to MoveRange; the direction's integer parts run from -10
            // to 9, and a zero vector normalizes to zero, leaving the destination at the center.
            float distance = UnityEngine.Random.Range(0, m_TornadoData.MoveRange);

            Vector3 dir = new Vector3(UnityEngine.Random.Range(-10, 10), 0, UnityEngine.Random.Range(-10, 10));

            // Integer Random.Range excludes 3, so a leg lasts 1 or 2 seconds of real time.
            moveDuration = UnityEngine.Random.Range(1, 3);

            destination = m_TornadoData.Center + dir.normalized * distance;
        }


        private void Attack()
        {
            foreach (var e in m_EnemyGroup.GetAllEntities())
            {
                // Distance is measured in full 3D; each bot inside AttackRange takes the tornado's
                // Attack as damage.
                if (((e.Handle as GameObject).transform.position-transform.position).magnitude < m_TornadoData.AttackRange)
                {
                    (e.Handle as GameObject).GetComponent<SoldierLogic>().TakeDamge(m_TornadoData.Attack);
                }
            }
        }
    }
}
