/*
 * Spawn data for a summon spell, which adds a fixed delay of 1.5, set in the constructor, to the
 * durations read by SpellData.
 */
using UnityEngine;

namespace WoS
{
    public class SummonData : SpellData
    {
        [SerializeField]
        private float m_Delay;

        public SummonData(int entityId, int typeId)
            : base(entityId, typeId)
        {
            Delay = 1.5f;
        }

        public float Delay
        {
            get
            {
                return m_Delay;
            }
            private set
            {
                m_Delay = value;
            }
        }
    }
}
