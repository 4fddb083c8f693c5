/*
 * Base data for spell entities. The constructor finds the spell's row in the DRSpell table by type
 * id and copies its Duration into LastTime. Both values are fixed after construction, because the
 * setters are private.
 */
using UnityEngine;

namespace WoS
{
    public class SpellData : EntityData
    {
        [SerializeField]
        protected float m_LastTime;

        [SerializeField]
        protected float m_HideTime;

        public SpellData(int entityId, int typeId)
            : base(entityId, typeId)
        {
            var drSpell = GameEntry.DataTable.GetDataTable<DRSpell>();
            var data = drSpell.GetDataRow(typeId);
            
            LastTime = data.Duration;
            // HideTime is always one second after LastTime; for example, a 5 second duration gives
            // 6.
            HideTime = LastTime + 1f;
        }

        public float LastTime
        {
            get
            {
                return m_LastTime;
            }
            private set
            {
                m_LastTime = value;
            }
        }

        public float HideTime
        {
            get
            {
                return m_HideTime;
            }
            private set
            {
                m_HideTime = value;
            }
        }
    }
}
