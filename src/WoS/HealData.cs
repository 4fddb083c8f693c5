/*
 * Spawn data for a heal spell. On top of the duration that SpellData reads, the constructor fixes
 * a heal amount of 1, an interval of 0.1 and a radius of 5. The setters are private, so these
 * values cannot be changed afterwards.
 */
using UnityEngine;

namespace WoS
{
    public class HealData : SpellData
    {
        [SerializeField]
        private float m_HealPoint;

        [SerializeField]
        private float m_HealInterval;

        [SerializeField]
        private float m_HealRadius;

        public HealData(int entityId, int typeId)
            : base(entityId, typeId)
        {
            HealPoint = 1f;
            // Interval and radius are written straight to their fields, while HealPoint goes
            // through its setter; both routes end in the same fields.
            m_HealInterval = 0.1f;
            m_HealRadius = 5f;
        }

        public float HealPoint
        {
            get
            {
                return m_HealPoint;
            }
            private set
            {
                m_HealPoint = value;
            }
        }

        public float HealInterval
        {
            get
            {
                return m_HealInterval;
            }
            private set
            {
                m_HealInterval = value;
            }
        }

        public float HealRadius
        {
            get
            {
                return m_HealRadius;
            }
            private set
            {
                m_HealRadius = value;
            }
        }
    }
}
