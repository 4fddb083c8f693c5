/*
 * Abstract base for the data handed to an entity when it is shown. The entity id and type id are
 * fixed at construction; the position, rotation and scale can be set. Unity serializes the private
 * fields. EntityExtension uses TypeId to find the entity's asset row, and uses Id as the id of the
 * shown entity.
 */
using System;
using UnityEngine;

namespace WoS
{
    [Serializable]
    public abstract class EntityData
    {
        [SerializeField]
        private int m_Id;

        [SerializeField]
        private int m_TypeId;

        /// <summary>
        /// By default an entity sits at the origin, unrotated and at unit scale, until a caller
        /// sets other values.
        /// </summary>
        [SerializeField]
        private Vector3 m_Position = Vector3.zero;

        [SerializeField]
        private Quaternion m_Rotation = Quaternion.identity;

        [SerializeField]
        private Vector3 m_Scale = Vector3.one;

        public EntityData(int entityId, int typeId)
        {
            m_Id = entityId;
            m_TypeId = typeId;
        }

        public int Id
        {
            get
            {
                return m_Id;
            }
        }

        public int TypeId
        {
            get
            {
                return m_TypeId;
            }
        }

        public Vector3 Position
        {
            get
            {
                return m_Position;
            }
            set
            {
                m_Position = value;
            }
        }

        public Quaternion Rotation
        {
            get
            {
                return m_Rotation;
            }
            set
            {
                m_Rotation = value;
            }
        }

        public Vector3 Scale
        {
            get
            {
                return m_Scale;
            }
            set
            {
                m_Scale = value;
            }
        }
    }
}
