/*
 * A healing spell built on SpellLogic, which shows and later hides its particles. Every
 * HealInterval seconds of real time, it heals by HealPoint each entity of the "PlayerStickman"
 * group standing within HealRadius. While the particles are up, player soldiers staying in its
 * trigger on the Model layer also get 0.3% of their total HP per physics step.
 */
using GameFramework.Entity;
using UnityEngine;

namespace WoS
{
    public class HealLogic : SpellLogic
    {
        [SerializeField]
        private HealData m_HealData = null;

        private float m_HealTimer;

        private bool m_Available;

        private IEntityGroup m_PlayerUnits;

        protected override void OnInit(object userData)
        {
            base.OnInit(userData);
        }

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_HealData = userData as HealData;
            m_HealTimer = 0;
            m_Available = true;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            m_HealTimer += realElapseSeconds;
            // The test is strictly greater, and the timer is reset to zero rather than reduced, so
            // leftover time is dropped. E.g. an interval of 1 with 0.4 s frames heals at 1.2 s,
            // and counting restarts from 0.
            if (m_HealTimer > m_HealData.HealInterval)
            {
                m_HealTimer = 0;
                HealUnits();
            }
        }

        /// <summary>
        /// The Model layer is assumed to hold only objects with a SoldierLogic.
        /// </summary>
        private void OnTriggerStay(Collider other)
        {
            if (other.gameObject.layer == (int)Layer.Model)
            {
                if (other.gameObject.GetComponent<SoldierLogic>().Data.Camp == CampType.Player)
                {
                    if(m_Available)
                        other.gameObject.GetComponent<SoldierLogic>().HealByRatio(0.003f);
                }
            }
        }

        protected override void OnHideParticle()
        {
            base.OnHideParticle();
            m_Available = false;
        }

        private void HealUnits()
        {
            m_PlayerUnits = GameEntry.Entity.GetEntityGroup("PlayerStickman");
            foreach (IEntity item in m_PlayerUnits.GetAllEntities())
            {
                if (((item.Handle as GameObject).transform.position - base.transform.position).magnitude <=
                    m_HealData.HealRadius)
                {
                    (item.Handle as GameObject).GetComponent<SoldierLogic>().Heal(m_HealData.HealPoint);
                }
            }
        }
    }
}
