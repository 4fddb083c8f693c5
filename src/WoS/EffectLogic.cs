/*
 * Hides an effect entity three seconds after it is shown, counting realElapseSeconds, whereas
 * ArrowLogic counts elapseSeconds. The timer is reset on every show, so each showing gets the full
 * three seconds again.
 */
using UnityEngine;

namespace WoS
{
    public class EffectLogic : Entity
    {
        private float m_Timer;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_Timer = 0;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);

            m_Timer += realElapseSeconds;
            if (m_Timer > 3.0f)
            {
                GameEntry.Entity.HideEntity(this);
            }
        }
    }
}
