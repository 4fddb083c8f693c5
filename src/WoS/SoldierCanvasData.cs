/*
 * Spawn data for a soldier's canvas entity, linking it to the SoldierData it belongs to and to an
 * owner id.
 */
using UnityEngine;

namespace WoS
{
    public class SoldierCanvasData : EntityData
    {
        /// <summary>
        /// SoldierData is a class, so this field holds the caller's own object. Changes made to
        /// that object, such as lost HP, are visible through the canvas data.
        /// </summary>
        [SerializeField]
        private SoldierData m_SoldierData;

        [SerializeField]
        private int m_OwnerId;

        /// <summary>
        /// ownerId is stored as passed and exposed through OwnerId.
        /// </summary>
        public SoldierCanvasData(int entityId, int typeId, SoldierData soldierData, int ownerId)
            : base(entityId, typeId)
        {
            SoldierData = soldierData;
            OwnerId = ownerId;
        }

        public SoldierData SoldierData
        {
            get
            {
                return m_SoldierData;
            }
            private set
            {
                m_SoldierData = value;
            }
        }

        public int OwnerId
        {
            get
            {
                return m_OwnerId;
            }
            private set
            {
                m_OwnerId = value;
            }
        }
    }
}
