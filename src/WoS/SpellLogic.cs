/*
 * Base for timed spell entities. On show it activates every ParticleSystem child, including
 * inactive ones, and restarts its timer. Each frame it adds real elapsed time. Once past LastTime
 * it calls the OnHideParticle hook and deactivates the particles; once past HideTime it hides the
 * whole entity.
 */
using UnityEngine;


namespace WoS
{
    public class SpellLogic:Entity
    {
        [SerializeField]
        protected SpellData m_SpellData = null;

        private float m_Timer;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_SpellData = userData as SpellData;
            ShowParticle();
            m_Timer = 0;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            m_Timer += realElapseSeconds;
            if (m_Timer > m_SpellData.LastTime)
            {
                // This runs again on every frame after LastTime until the entity is hidden, so
                // OnHideParticle overrides are called more than once.
                HideParticle();
            }

            if (m_Timer > m_SpellData.HideTime)
            {
                GameEntry.Entity.HideEntity(this);
            }
        }

        protected virtual void OnHideParticle()
        {

        }

        private void HideParticle()
        {
            OnHideParticle();
            foreach (var item in GetComponentsInChildren<ParticleSystem>())
            {
                item.gameObject.SetActive(false);
            }
        }

        private void ShowParticle()
        {
            foreach (var item in GetComponentsInChildren<ParticleSystem>(true))
            {
                item.gameObject.SetActive(true);
            }
        }
    }
}
