/*
 * A summoning spell that adds to the SpellLogic particle timing. It counts real time from show,
 * and on the first frame the count exceeds the data's Delay it shows one new player stickman. The
 * stickman appears at the spell's position, turned 90 degrees about Y and scaled to 0.3. The
 * m_HasSummoned flag, reset on each show, limits this to one summon per show.
 */
using UnityEngine;

namespace WoS
{
    public class SummonLogic : SpellLogic
    {
        [SerializeField]
        private SummonData m_SummonData;

        private bool m_HasSummoned;

        private float m_DelayTimer;

        protected override void OnShow(object userData)
        {
            base.OnShow(userData);
            m_SummonData = userData as SummonData;
            m_DelayTimer = 0;
            m_HasSummoned = false;
        }

        protected override void OnUpdate(float elapseSeconds, float realElapseSeconds)
        {
            base.OnUpdate(elapseSeconds, realElapseSeconds);
            m_DelayTimer += realElapseSeconds;

            if (!m_HasSummoned)
            {
                Summon();
            }
        }

        private void Summon()
        {
            if (m_DelayTimer > m_SummonData.Delay)
            {
                GameEntry.Entity.ShowStickman(new SoldierData(GameEntry.Entity.GenerateSerialId(), 8, CampType.Player)//传入小人的data
                {
                    Position = transform.position,
                    Rotation = Quaternion.Euler(new Vector3(0, 90, 0)),
                    Scale = new Vector3(0.3f, 0.3f, 0.3f)
                });
                m_HasSummoned = true;
            }
        }
    }

}
